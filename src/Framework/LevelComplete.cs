/*
 * Canvas type that GUIManager.LevelComplete toggles while disabling the other screens.
 */
using UnityEngine;

namespace Framework
{
    public class LevelComplete : ToggleCanvas
    {
        public LevelComplete()
        {

        }
    }
}
