/*
 * Switches between UI screens made of ToggleCanvas components found under this object. Each public
 * method toggles the canvases of one subclass (MainMenu, GameOver, LevelComplete, GameComplete)
 * and disables every other canvas in the list. The list is filled once in Awake, so the switch
 * methods need Awake to have run, and canvases added later are not included. The matching screen
 * is toggled rather than enabled, so calling the same method twice hides that screen again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
    public class GUIManager : MonoBehaviour
    {
        private List<ToggleCanvas> guiCanvas;

        public GUIManager()
        {

        }
        
        public void Awake()
        {
            guiCanvas = new List<ToggleCanvas>();
            // GetComponentsInChildren without includeInactive skips inactive children, so only
            // canvases on active objects at Awake are collected; components on this object itself
            // are included too.
            foreach(ToggleCanvas canvas in GetComponentsInChildren<ToggleCanvas>())
            {
                guiCanvas.Add(canvas);
            }
        }

        public void OpenMainMenu()
        {
            foreach(ToggleCanvas canvas in guiCanvas)
            {
                if (canvas is MainMenu)
                {
                    canvas.ToggleEnabled();
                }
                else
                {
                    canvas.Disable();
                }
            }
        }

        public void GameOver()
        {
            foreach (ToggleCanvas canvas in guiCanvas)
            {
                if (canvas is GameOver)
                {
                    canvas.ToggleEnabled();
                }
                else
                {
                    canvas.Disable();
                }
            }
        }

        public void LevelComplete()
        {
            foreach (ToggleCanvas canvas in guiCanvas)
            {
                if (canvas is LevelComplete)
                {
                    canvas.ToggleEnabled();
                }
                else
                {
                    canvas.Disable();
                }
            }
        }

        public void GameComplete()
        {
            foreach (ToggleCanvas canvas in guiCanvas)
            {
                if (canvas is GameComplete)
                {
                    canvas.ToggleEnabled();
                }
                else
                {
                    canvas.Disable();
                }
            }
        }
    }
}
