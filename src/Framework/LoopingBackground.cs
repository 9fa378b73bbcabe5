/*
 * Tiles two background sprites horizontally without end. Start places the second sprite directly
 * right of the first. Each frame, a sprite that has scrolled fully past the camera's left edge is
 * moved to just right of the other.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework {
    public class LoopingBackground : MonoBehaviour {
        private GameObject background1;
        private GameObject background2;

        public void Start() {
            List<SpriteRenderer> backgrounds = new List<SpriteRenderer>(GetComponentsInChildren<SpriteRenderer>(true));

            // At least two SpriteRenderers must exist on this object and its children, or the
            // indexing throws. Only the first two are used.
            background1 = backgrounds[0].gameObject;
            background2 = backgrounds[1].gameObject;

            background2.transform.localPosition = new Vector3(
                background1.GetComponent<SpriteRenderer>().bounds.size.x + background1.transform.localPosition.x, 
                background2.transform.localPosition.y, 
                background2.transform.localPosition.z);
        }
	
	    // Update is called once per frame
	    public void Update () {
	        // The test treats position.x as the sprite's left edge, so position plus width is its
	        // right edge. Example: at x -12 with width 10 and camera xMin -5, the right edge is
	        // -2, which is still visible, so nothing moves.
	        Rect camWorldPosition = Util.GetCameraRectWorldPosition(Camera.main);
            //Background 1 should be always on the left at start
	        if(background1.GetComponent<SpriteRenderer>().bounds.size.x + background1.transform.position.x < camWorldPosition.xMin) {
                background1.transform.localPosition = new Vector3(
                    background2.GetComponent<SpriteRenderer>().bounds.size.x + background2.transform.localPosition.x, 
                    background1.transform.localPosition.y, 
                    background1.transform.localPosition.z);
	        }
            else if(background2.GetComponent<SpriteRenderer>().bounds.size.x + background2.transform.position.x < camWorldPosition.xMin) {
                background2.transform.localPosition = new Vector3(
                    background1.GetComponent<SpriteRenderer>().bounds.size.x + background1.transform.localPosition.x, 
                    background2.transform.localPosition.y, 
                    background2.transform.localPosition.z);
            }
	    }
    }
}
