/*
 * On level complete, activates every child and writes the player's guppy count into the first Text
 * found.
 */
using UnityEngine;
using UnityEngine.UI;
using Framework;

namespace Piranha
{
    public class PiranhaCount : MonoBehaviour
    {
        public void Start()
        {
            GameManager.Events.AddListener(this, EventsManager.Events.OnLevelComplete);
        }

        public void OnLevelComplete()
        {
            // true includes inactive children, which this method is what turns on.
            RectTransform[] rectTransforms = GetComponentsInChildren<RectTransform>(true);
            foreach (RectTransform rectTransform in rectTransforms)
            {
                rectTransform.gameObject.SetActive(true);
            }

            Text text = GetComponentInChildren<Text>();
            // A count of 12 shows " X 12".
            text.text = " X " + PiranhaGameManager.GameFlowController.GetGuppyEatenCount();
        }
    }
}
