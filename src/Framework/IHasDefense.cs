using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Separates the maximum defense from the current defense.
    /// </summary>
    public interface IHasDefense
    {
        /// <summary>
        /// Devuelve la defensa máxima
        /// </summary>
        float GetDefense();

        /// <summary>
        /// Devuelve la defensa actual
        /// </summary>
        float GetCurrentDefense();

        /// <summary>
        /// Fija la defensa a la cantidad indicada
        /// </summary>
        /// <param name="defense">Valor a establecer</param>
        void SetCurrentDefense(float defense);
    }
}
