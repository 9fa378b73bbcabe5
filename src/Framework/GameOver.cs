/*
 * Canvas type that GUIManager.GameOver toggles while disabling the other screens.
 */
using UnityEngine;

namespace Framework
{
    public class GameOver : ToggleCanvas
    {
        public GameOver()
        {

        }
    }
}
