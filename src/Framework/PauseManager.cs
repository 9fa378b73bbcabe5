/*
 * Pause canvas opened and closed with Escape: each Pause call flips its own visibility and
 * switches timeScale between 0 and 1, limiting input to GUI while paused and allowing all input on
 * resume.
 */
using UnityEngine;

namespace Framework
{
    public class PauseManager : ToggleCanvas
    {

        public PauseManager()
        {

        }

        void Update()
        {
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                Pause();
            }
        }

        public void Pause()
        {
            ToggleEnabled();
            // Any timeScale other than 0 counts as running and becomes 0, so resuming always sets
            // exactly 1.
            Time.timeScale = Time.timeScale == 0 ? 1 : 0;

            if (Time.timeScale == 0)
            {
                GameManager.InputAllowed = GameManager.InputAllowedEnum.GUI_ONLY;
            }
            else
            {
                GameManager.InputAllowed = GameManager.InputAllowedEnum.ALL;
            }
        }

    }
}
