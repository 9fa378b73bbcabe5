using UnityEngine;

namespace Framework
{
    /// <summary>
    /// A projectile launched from one point toward another.
    /// </summary>
    public interface IProjectile
    {
        /// <summary>
        /// Lanzar el proyectil
        /// </summary>
        /// <param name="initialPosition">Posición inicial</param>
        /// <param name="targetPosition">Posición de destino</param>
        void Launch(Vector2 initialPosition, Vector2 targetPosition);
    }
}
