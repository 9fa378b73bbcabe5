using UnityEngine;

namespace Framework
{
    /// <summary>
    /// An effect that a unit implementing IEffectable can receive and lose.
    /// </summary>
    public interface IEffect
    {
        /// <summary>
        /// Aplica el efecto a la unidad especificada
        /// </summary>
        /// <param name="unit">Unidad</param>
        void ApplyEffect(IEffectable unit);

        /// <summary>
        /// Elimina el efecto de la unidad especificada
        /// </summary>
        /// <param name="effectableUnit">Unidad</param>
        void RemoveEffectNow(IEffectable effectableUnit);

        /// <summary>
        /// Settea los valores del efecto
        /// </summary>
        /// <param name="effect">Efecto</param>
        void SetValues(IEffect effect);

        /// <summary>
        /// Devuelve bool indicando si se ha terminado o no el efecto
        /// </summary>
        bool IsFinished();

        /// <summary>
        /// Devuelve gameObject con el efecto instanciado
        /// </summary>
        GameObject GetInstantiableEffect();
    }
}
