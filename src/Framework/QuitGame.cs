/*
 * Wires the Button on this object to GameManager.Instance.OnQuit, which calls Application.Quit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
    public class QuitGame : MonoBehaviour
    {

        public QuitGame()
        {

        }

        public void Start()
        {
            Button button = GetComponent<Button>();
            button.onClick.AddListener(() => { GameManager.Instance.OnQuit(); });
        }
    }
}
