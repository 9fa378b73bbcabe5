/*
 * Runs the game flow as a singleton. It looks up the scene's EventsManager, GUIManager and
 * LevelManager by tag on first use, holds the global input mode and posts OnInputChanged whenever
 * that mode is set. On Start it destroys duplicate instances, sets input to GUI_ONLY, spawns the
 * asset loader, subscribes to OnLevelComplete and OnLevelStart and posts OnGameStart. A level
 * start waits four seconds before allowing all input. A completed level waits one second, then
 * either starts the next level or shows the game complete screen, and game over shows its screen
 * after five seconds.
 */
using UnityEngine;
using System.Collections;

namespace Framework
{
    public class GameManager : MonoBehaviour
    {
        public enum InputAllowedEnum
        {
            ALL, GUI_ONLY, NONE
        }

        private static GameManager instance = null;
        /// <summary>
        /// Creates a new GameObject carrying a GameManager when no instance is registered yet;
        /// Start then decides whether that object stays or is destroyed as a duplicate.
        /// </summary>
        public static GameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("GameManager").AddComponent<GameManager>();
                }
                return instance;
            }
        }

        [SerializeField]
        private GameObject assetLoader;

        private static EventsManager events;
        /// <summary>
        /// Found once by the EventsManager tag and cached in a static. If nothing has the tag,
        /// FindGameObjectWithTag returns null and the GetComponent call throws.
        /// </summary>
        public static EventsManager Events 
        {
            get
            {
                if (events == null)
                {
                    events = GameObject.FindGameObjectWithTag("EventsManager").GetComponent<EventsManager>();
                }
                return events;
            }
        }

        private static GUIManager guiManager;
        public static GUIManager GUIManager
        {
            get
            {
                if (guiManager == null)
                {
                    guiManager = GameObject.FindGameObjectWithTag("GUIManager").GetComponent<GUIManager>();
                }
                return guiManager;
            }
        }

        private static LevelManager levelManager;
        public static LevelManager LevelManager
        {
            get
            {
                if (levelManager == null)
                {
                    levelManager = GameObject.FindGameObjectWithTag("LevelManager").GetComponent<LevelManager>();
                }
                return levelManager;
            }
        }

        private static InputAllowedEnum inputAllowed;
        /// <summary>
        /// Every assignment posts OnInputChanged with the new enum value as the first argument,
        /// even when the value did not change.
        /// </summary>
        public static InputAllowedEnum InputAllowed
        {
            get
            {
                return inputAllowed;
            }
            set
            {
                inputAllowed = value;
                Events.PostNotification(inputAllowed, EventsManager.Events.OnInputChanged);
            }
        }

        /// <summary>
        /// Integer entry point for callers that can only pass an int: 0 means ALL, 1 GUI_ONLY, 2
        /// NONE, and any other value logs and falls back to ALL.
        /// </summary>
        public void SetInputAllowedFromInt(int input)
        {
            InputAllowed = GetInputAllowed(input);
        }

        // Use this for initialization
        void Start()
        {
            // A second GameManager destroys its whole GameObject at once and returns before
            // subscribing, so only the registered instance listens for events.
            if (instance && instance.GetInstanceID() != this.GetInstanceID())
            {
                DestroyImmediate(this.gameObject);
                return;
            }
            else
            {
                instance = this;
            }

            // Gameplay input stays locked to GUI until a level start's countdown releases it.
            InputAllowed = GameManager.InputAllowedEnum.GUI_ONLY;

            LoadAssets();

            #region subscribe_to_events
            // The subscriptions are made before OnGameStart is posted.
            Events.AddListener(this, EventsManager.Events.OnLevelComplete);
            Events.AddListener(this, EventsManager.Events.OnLevelStart);
            Events.PostNotification(this, EventsManager.Events.OnGameStart);
            #endregion
        }

        public void OnToggleMusic()
        {
            AudioReference.ToggleCombatMusic();
        }

        private void LoadAssets()
        {
            // Creates a clone of the assetLoader object assigned in the inspector.
            GameObject.Instantiate(assetLoader);
        }

        public void OnQuit()
        {
            OnApplicationQuit();
        }

        /// <summary>
        /// Ends the game in LevelManager and shows the game complete screen at once, without the
        /// delay that GameOver uses.
        /// </summary>
        public void GameComplete()
        {
            LevelManager.GameOver();
            GUIManager.GameComplete();
        }

        /// <summary>
        /// Posts OnNewGameStart before OnLevelStart, so handlers of the first event run before the
        /// level start handlers.
        /// </summary>
        public void StartNewLevel()
        {
            Events.PostNotification(this, EventsManager.Events.OnNewGameStart);
            // OnLevelStart, which this manager listens to, starts the countdown.
            Events.PostNotification(this, EventsManager.Events.OnLevelStart);
        }
        
        IEnumerator ReadySetStart()
        {
            // WaitForSeconds uses scaled time, so a pause that sets timeScale to 0 stretches this
            // four second countdown.
            yield return new WaitForSeconds(4f);
            InputAllowed = InputAllowedEnum.ALL;
        }
        
        /// <summary>
        /// Each call starts its own coroutine, so two level starts close together release input
        /// twice.
        /// </summary>
        public void OnLevelStart()
        {
            StartCoroutine(ReadySetStart());
        }
        
        /// <summary>
        /// Input drops to GUI_ONLY at once; CompleteLevel decides one second later what comes next.
        /// </summary>
        public void OnLevelComplete()
        {
            InputAllowed = InputAllowedEnum.GUI_ONLY;
            StartCoroutine(CompleteLevel());
        }
        
        /// <summary>
        /// Locks gameplay input immediately, then shows the game over screen after five seconds.
        /// </summary>
        public void GameOver()
        {
            InputAllowed = InputAllowedEnum.GUI_ONLY;
            StartCoroutine(GameOverScreen());
        }

        /// <summary>
        /// Only opens the main menu through GUIManager; no level or input state is reset here.
        /// </summary>
        public void RestartGame()
        {
            GUIManager.OpenMainMenu();
        }

        private IEnumerator GameOverScreen()
        {
            yield return new WaitForSeconds(5f);
            LevelManager.GameOver();
            GUIManager.GameOver();
        }

        private IEnumerator CompleteLevel()
        {
            yield return new WaitForSeconds(1f);
            if (LevelManager.IsNextLevelAvailable())
            {
                LevelManager.OnLevelStart();
            }
            else
            {
                GUIManager.GameComplete();
            }
        }

        void OnApplicationQuit()
        {
            // Application.Quit has no effect in the editor and only ends a built player.
            Application.Quit();
        }

        private InputAllowedEnum GetInputAllowed(int inputAllowed)
        {
            switch(inputAllowed)
            {
                case 0:
                return InputAllowedEnum.ALL;
                case 1:
                return InputAllowedEnum.GUI_ONLY;
                case 2:
                return InputAllowedEnum.NONE;
                default:
                Util.Log("Input Allowed received does not correspond to enum! Setting to ALL : " + inputAllowed);
                return InputAllowedEnum.ALL; 
            }
        }
    }
}
