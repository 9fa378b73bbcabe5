/*
 * Wires the Button on this object to GameManager.Instance.StartNewLevel, which posts
 * OnNewGameStart and then OnLevelStart.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class StartNewGame : MonoBehaviour
    {

        public StartNewGame()
        {

        }

        public void Start()
        {
            Button button = GetComponent<Button>();
            button.onClick.AddListener(() => { GameManager.Instance.StartNewLevel(); });
        }
    }
}
