using UnityEngine;

namespace Framework
{
    /// <summary>
    /// A damageable unit that can also die.
    /// </summary>
    public interface IKillable : IDamageable
    {
        /// <summary>
        /// Devuelve true si ha muerto, false en caso contrario
        /// </summary>
        bool IsDead();

        /// <summary>
        /// Realizar un daño y lanza animación en la posición indicada
        /// </summary>
        /// <param name="position">Posición a partir de la cual lanzar la animación</param>
        /// <param name="damage">Daño a realizar</param>
        void Hurt(Vector3 position, float damage);
        /// <summary>
        /// Same damage as above, with no position for the animation.
        /// </summary>
        void Hurt(float damage);

        /// <summary>
        /// Mata a la unidad
        /// </summary>
        void Die();
    }
}
