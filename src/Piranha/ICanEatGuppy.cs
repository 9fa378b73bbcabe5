namespace Piranha
{
        /// <summary>
        /// Interfaz para que el objeto que come realice acciones al comer un guppy
        /// </summary>
        public interface ICanEatGuppy
        {
            /// <summary>
            /// Called by Guppy for each eater that touches it, before the guppy is destroyed.
            /// </summary>
            void EatGuppy(Guppy guppy);
        }
}
