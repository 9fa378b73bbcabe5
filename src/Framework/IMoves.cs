using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Movement speed for units that effects can slow or stop.
    /// </summary>
    public interface IMoves
    {
        /// <summary>
        /// Fija la velocidad a la unidad a la especificada.
        /// El uso óptimo de esta función es para paradas repentinas, ya que
        /// la velocidad no se acumula, la sustituye. Útil para efectos como
        /// congelaciones y similares
        /// </summary>
        /// <param name="speed">Velocidad a establecer</param>
        void SetCurrentSpeed(float speed);

        /// <summary>
        /// Devuelve la velocidad máxima de movimiento
        /// </summary>
        float GetMoveSpeed();
    }
}
