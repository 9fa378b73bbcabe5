/*
 * Switches one child Level on or off outside play mode. Each Update that runs while the
 * application is not playing checks activateLevel. When it is set, the level is rebuilt if
 * SizeChanged reports a tile count mismatch, this object is moved under the folder named after the
 * level's size, and the level is activated; otherwise an active level is deactivated. The Level
 * property finds the first Level below this object, inactive ones included, the first time it is
 * read.
 */
using UnityEngine;

namespace Framework
{
    //Used to activate levels in editor
    public class LevelController : MonoBehaviour
    {
        public bool activateLevel = false;
        private Level level;
        public Level Level
        {
            get
            {
                // The search runs again whenever the reference is missing, including after the
                // Level is destroyed, since Unity's null check is true for destroyed objects.
                if (level == null)
                {
                    SetLevel();
                }
                return level;
            }
        }
        
        public LevelController()
        {
            
        }

        public void Update()
        {
            if (!Application.isPlaying)
            {
                if (activateLevel)
                {
                    if (Level != null)
                    {
                        // Rebuilds only when the child tile count no longer matches mapWidth *
                        // mapHeight, so unchanged levels are not recreated on every Update.
                        if (Level.SizeChanged())
                        {
                            Level.LoadNewLevel();
                        }

                        MoveLevelToCorrectFolder();

                        Level.gameObject.SetActive(true);
                    }
                    else
                    {
                        Util.LogError("Must have a level in child transform. Drag and drop the DefaultLevel and modify it to create the desired level.");
                    }
                }
                else if (Level != null && Level.gameObject.activeSelf)
                {
                    Level.gameObject.SetActive(false);
                }
            }
        }

        private void SetLevel()
        {
            // Takes the first Level in hierarchy order and ignores any others. With no Level
            // present the array is empty rather than null, so only the error is logged and level
            // stays null.
            Level[] levelHolder = gameObject.GetComponentsInChildren<Level>(true);
            if (levelHolder != null && levelHolder.Length > 0)
            {
                level = levelHolder[0];
            }
            else
            {
                Util.LogError(gameObject.name + " contains no Level children. Please add a Level or remove this gameObject");
            }
        }

        /// <summary>
        /// Compares the size name with the parent's name ignoring case, so MEDIUM matches a parent
        /// called Medium. Otherwise it reparents this object under the sibling of its parent with
        /// the matching name. A parent and a grandparent must exist, and when no folder matches the
        /// object stays where it is.
        /// </summary>
        private void MoveLevelToCorrectFolder()
        {
            if (Level.GetLevelSize().ToString().ToUpper().Equals(transform.parent.name.ToUpper()))
            {
                return;
            }

            foreach(Transform child in transform.parent.parent)
            {
                if(child.name.ToUpper().Equals(Level.GetLevelSize().ToString().ToUpper()))
                {
                    gameObject.transform.parent = child;
                }
            }
        }
    }
}
