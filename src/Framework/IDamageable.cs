using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Implemented by units that can take damage and give audio feedback for it.
    /// </summary>
    public interface IDamageable
    {
        /// <summary>
        /// Actualiza la barra de vida
        /// </summary>
        /// <param name="damage">Daño</param>
        void UpdateHealthBar(float damage);
        void PlayHurtSound();
        void PlayNoDamageSound();
    }
}
