/*
 * Search node for the grid path finder: a cell position, a step cost, its step depth from the
 * start in markedPosition, and a parent link so the path can be followed back from the goal.
 */
using UnityEngine;
using System;

namespace Framework
{
    [Serializable]
    public class Node
    {
        public int x;
        public int y;
        public int cost;
        public int markedPosition;
        public Node parent;
        public float unityPosX;
        public float unityPosY;

        public Node(int x, int y, int cost, int markedPosition, Node parentNode)
        {
            this.x = x;
            this.y = y;
            this.cost = cost;
            this.markedPosition = markedPosition;
            this.parent = parentNode;
        }
    }
}
