/*
 * Splash canvas that waits waitTime seconds of scaled time, then asks GUIManager to open the main
 * menu and disable the other screens it manages.
 */
using UnityEngine;
using System.Collections;

namespace Framework
{
    public class SplashScreen : ToggleCanvas
    {
        public float waitTime = 0.1f;

        public SplashScreen()
        {

        }

        protected override void Start()
        {
            // base.Start must run first so the canvas is fetched and set from enabledCanvas.
            base.Start();
            StartCoroutine(OpenMenu(waitTime));
        }

        IEnumerator OpenMenu(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            GameManager.GUIManager.OpenMainMenu();
        }
    }
}
