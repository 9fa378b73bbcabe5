/*
 * Holds run progression: Start collects every LevelController below this object, inactive ones
 * included, and StartNewGame clears the finished-level list, resets progression to zero and moves
 * to the next level. GameManager asks IsNextLevelAvailable, which forwards to NextLevel.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
    public class LevelManager : MonoBehaviour
    {
        private int levelProgression;
        private LevelController currentLevel;
        private LevelController[] levelControllers;
        private List<LevelController> levelsDone;

        public LevelManager()
        {

        }
        
        void Start()
        {
            // levelsDone is created here, so StartNewGame must not be called before Start.
            levelsDone = new List<LevelController>();
            levelControllers = gameObject.GetComponentsInChildren<LevelController>(true);
            SetLevelsBySize();
        }

        public void OnLevelStart()
        {
        }

        public void StartNewGame()
        {
            levelsDone.Clear();
            levelProgression = 0;
            NextLevel();
            OnLevelStart();
        }

        public bool NextLevel()
        {
            return true;
        }

        public bool IsNextLevelAvailable()
        {
            return NextLevel();
        }

        public void GameOver()
        {
        }

        private void SetLevelsBySize()
        {
        }
    }
}
