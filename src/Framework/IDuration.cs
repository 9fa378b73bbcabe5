using UnityEngine;

namespace Framework
{
    /// <summary>
    /// An effect that lasts a set time.
    /// </summary>
    public interface IDuration
    {
        /// <summary>
        /// Seconds the effect lasts.
        /// </summary>
        float GetDuration();
    }
}
