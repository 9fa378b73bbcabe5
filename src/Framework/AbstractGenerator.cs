/*
 * Base component for level generators: Level collects them from its children, shuffles them and
 * asks each for a GameObject, with a percent generationChance and a flag that forces generation.
 */
using UnityEngine;

namespace Framework
{
    public abstract class AbstractGenerator : MonoBehaviour
    {
        public float generationChance = 50f;
        public bool isRequiredGeneration = false;

        public abstract void Start();
        public abstract GameObject Generate(int progression);
    }
}
