/*
 * Serializable data describing level progression by size. A LevelProgression takes its name from a
 * LevelSizeEnum value. The nested LevelsPerSize records, for a named band, the range of
 * progression values it covers and how many levels of each size it holds. The constants give
 * ordinal band names and fixed enemy and resource count bounds of 1 to 20.
 */
using System;
using UnityEngine;

namespace Framework
{
    [Serializable]
    public class LevelProgression
    {
        public const string FIRST = "FIRST";
        public const string SECOND = "SECOND";
        public const string THIRD = "THIRD";
        public const string FOURTH = "FOURTH";
        public const string FIFTH = "FIFTH";
        public const int ENEMY_MINIMUM = 1;
        public const int ENEMY_MAXIMUM = 20;
        public const int RESOURCES_MINIMUM = 1;
        public const int RESOURCES_MAXIMUM = 20;
        public string name;
        /// <summary>
        /// Unity serializes the enum as its underlying int, so reordering LevelSizeEnum changes
        /// which size stored data refers to.
        /// </summary>
        public Level.LevelSizeEnum levelSize;

        /// <summary>
        /// Holder for one band; each getter returns its public field unchanged, so inspector edits
        /// and constructor values are read the same way.
        /// </summary>
        [Serializable]
        public class LevelsPerSize
        {
            public string name;

            public int minimumLevelProgression;
            public int maximumLevelProgression;

            public int tinyLevelAmount;
            public int smallLevelAmount;
            public int mediumLevelAmount;
            public int largeLevelAmount;
            public int hugeLevelAmount;

            /// <summary>
            /// Copies the arguments in order without checks; a minimum above the maximum or
            /// negative amounts are kept as given.
            /// </summary>
            public LevelsPerSize(string name, int minimumLevelProgression, int maximumLevelProgression, int tinyLevelAmount, int smallLevelAmount, int mediumLevelAmount, int largeLevelAmount, int hugeLevelAmount)
            {
                this.name = name;
                this.minimumLevelProgression = minimumLevelProgression;
                this.maximumLevelProgression = maximumLevelProgression;
                this.tinyLevelAmount = tinyLevelAmount;
                this.smallLevelAmount = smallLevelAmount;
                this.mediumLevelAmount = mediumLevelAmount;
                this.largeLevelAmount = largeLevelAmount;
                this.hugeLevelAmount = hugeLevelAmount;
            }

            public int GetMinimumLevelProgression()
            {
                return minimumLevelProgression;
            }

            public int GetMaximumLevelProgression()
            {
                return maximumLevelProgression;
            }

            public int GetTinyLevelAmount()
            {
                return tinyLevelAmount;
            }

            public int GetSmallLevelAmount()
            {
                return smallLevelAmount;
            }

            public int GetMediumLevelAmount()
            {
                return mediumLevelAmount;
            }

            public int GetLargeLevelAmount()
            {
                return largeLevelAmount;
            }

            public int GetHugeLevelAmount()
            {
                return hugeLevelAmount;
            }
        }

        public LevelProgression(Level.LevelSizeEnum levelSize)
        {
            // The name is the enum's identifier, so LevelSizeEnum.LARGE gives the name "LARGE".
            name = levelSize.ToString();
            this.levelSize = levelSize;
        }

        public Level.LevelSizeEnum GetLevelSize()
        {
            return levelSize;
        }
    }
}
