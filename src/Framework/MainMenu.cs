/*
 * Canvas type that GUIManager.OpenMainMenu toggles while disabling the other screens.
 */
using UnityEngine;

namespace Framework
{
    public class MainMenu : ToggleCanvas
    {
        public MainMenu()
        {

        }
    }
}
