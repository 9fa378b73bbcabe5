/*
 * Generator that Level tells apart from enemy generators by type; its Generate returns null for
 * every progression value.
 */
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode]
    public class CollectibleGenerator : AbstractGenerator
    {
        public CollectibleGenerator()
        {

        }

        public override void Start()
        {
            
        }

        public override GameObject Generate(int progression)
        {
            return null;
        }
    }
}
