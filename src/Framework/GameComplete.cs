/*
 * Canvas type that GUIManager.GameComplete toggles while disabling the other screens.
 */
using UnityEngine;

namespace Framework
{
    public class GameComplete : ToggleCanvas
    {
        public GameComplete()
        {

        }

    }
}
