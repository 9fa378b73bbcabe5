using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    /// <summary>
    /// A unit that holds a list of active effects.
    /// </summary>
    public interface IEffectable
    {
        /// <summary>
        /// Aplica el efecto a la unidad con el origen proporcionado
        /// </summary>
        /// <param name="damageSource">Origen del daño</param>
        /// <param name="effects">Efecto a aplicar</param>
        void ApplyEffect(Vector2 damageSource, List<IEffect> effects);

        /// <summary>
        /// Elimina el efecto especificado de la unidad
        /// </summary>
        void RemoveEffect(IEffect effectToRemove);

        /// <summary>
        /// Devuelve lista de efectos existentes en esa unidad
        /// </summary>
        List<IEffect> GetEffects();
    }
}
