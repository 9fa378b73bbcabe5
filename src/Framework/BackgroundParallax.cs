/*
 * Shifts each background layer horizontally against this object's own movement, scaled by game
 * speed. Later layers move further, and every move is eased by Lerp.
 */
using UnityEngine;
using static Piranha.PiranhaGameManager;

namespace Framework {
    public class BackgroundParallax : MonoBehaviour {
        public Transform[] backgrounds;
        public float parallaxScale;
        public float parallaxReductionFactor;
        public float smoothing;

        private Vector3 lastPosition;
     
	    // Use this for initialization
	    public void Start () {
            lastPosition = transform.position;
	    }
	
	    // Update is called once per frame
	    public void Update () {
            float parallax = (lastPosition.x - transform.position.x) *parallaxScale * GameFlowController.GameSpeed;

            for(int i = 0; i < backgrounds.Length; i++) {
                // Layer i moves by parallax times (1 + parallaxReductionFactor * i). With a factor
                // of 0.5, layer 0 moves by the base offset and layer 2 by twice it.
                float backgroundTargetPosX = backgrounds[i].position.x + parallax * (1 + parallaxReductionFactor * i);
                backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, new Vector3(backgroundTargetPosX, backgrounds[i].position.y, backgrounds[i].position.z), smoothing * Time.deltaTime);
            }

            lastPosition = transform.position;
        }
    }
}
