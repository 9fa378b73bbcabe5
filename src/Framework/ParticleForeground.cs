/*
 * Puts the renderer of every particle system on this object and its children, inactive ones
 * included, on the Foregrounds sorting layer at Start.
 */
using UnityEngine;

namespace Framework {
    [ExecuteInEditMode]
    public class ParticleForeground : MonoBehaviour {
        void Start() {
            foreach (ParticleSystem sr in GetComponentsInChildren<ParticleSystem>(true)) {
                sr.renderer.sortingLayerName = "Foregrounds";
            }   
        }
    }
}
