/*
 * Searches a tile grid from a start cell to a goal cell, moving up, down, right and left and never
 * entering tiles that implement IBlocksPath. Cells are explored in first-in, first-out order, so
 * the goal is reached by a route with the fewest steps. All search state lives in static fields
 * that are reset at the start of each call, so two searches must not run at the same time. The
 * result is the goal Node, whose parent chain leads back to the start, or null when the goal
 * cannot be reached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework
{
    public static class PathToNextObjective
    {
        private static AbstractTile[,] level;

        private static Node bestPath;
        private static List<Node> workInProgressPaths;
        private static List<Node> nodesMarked;

        private static int levelWidth;
        private static int levelHeight;
        private static int goalX;
        private static int goalY;
        private static int startX;
        private static int startY;

        public static Node FindPathToNextObjective(AbstractTile[,] levelToCheck, int startx, int starty, int goalx, int goaly)
        {
            // GetLength(0) is the width (x) and GetLength(1) the height (y), matching Level's [x,
            // y] indexing.
            levelWidth = levelToCheck.GetLength(0);
            levelHeight = levelToCheck.GetLength(1);
            level = levelToCheck;
            startX = startx;
            startY = starty;
            goalX = goalx;
            goalY = goaly;
            bestPath = null;
            workInProgressPaths = new List<Node>();
            nodesMarked = new List<Node>();

            // The start node is marked before the loop, so no neighbour ever steps back onto it;
            // when start equals goal, this node is returned at once.
            Node searchNode = new Node(startX, startY, 1, 0, null);
            nodesMarked.Add(searchNode);
            workInProgressPaths.Add(searchNode);
            // Always works on the head of the queue. Search either adds the head's open unmarked
            // neighbours and leaves it in place, or adds none and removes it. Each node is
            // therefore handled at most twice, and the queue empties once every reachable cell is
            // marked.
            while (workInProgressPaths.Count > 0)
            {
                Search(workInProgressPaths[0]);
            }
            return bestPath;
        }

        static void Search(Node node)
        {
            // Clearing the queue ends the loop in FindPathToNextObjective.
            if (node.x == goalX && node.y == goalY)
            {
                bestPath = node;
                workInProgressPaths.Clear();
            }
            else
            {
                bool up = false, right = false, down = false, left = false;
                // Linear scan over all marked nodes to learn which of the four neighbours are
                // already taken, so each step costs time in proportion to the cells marked so far;
                // it stops early once all four are found.
                for (int i = 0; i < nodesMarked.Count; i++)
                {
                    Node tempNode = nodesMarked[i];
                    if (tempNode.x == node.x && tempNode.y == node.y + 1)
                    {
                        up = true;
                    }
                    else if (tempNode.x == node.x && tempNode.y == node.y - 1)
                    {
                        down = true;
                    }
                    else if (tempNode.x == node.x + 1 && tempNode.y == node.y)
                    {
                        right = true;
                    }
                    else if (tempNode.x == node.x - 1 && tempNode.y == node.y)
                    {
                        left = true;
                    }

                    if (up && right && down && left)
                    {
                        break;
                    }
                }

                Node tempLastNode = null;

                // A neighbour is added only if it lies inside the grid, is not an IBlocksPath tile
                // and is not yet marked. It is marked at once, so no other node can add the same
                // cell. A null grid cell fails the IBlocksPath test and counts as open.
                if (IsHeightPositionLegal(node.y + 1) && !(level[node.x, node.y + 1] is IBlocksPath) && !up)
                {
                    tempLastNode = new Node(node.x, node.y + 1, 1, node.markedPosition + 1, node);
                    nodesMarked.Add(tempLastNode);
                    workInProgressPaths.Add(tempLastNode);
                }
                if (IsHeightPositionLegal(node.y - 1) && !(level[node.x, node.y - 1] is IBlocksPath) && !down)
                {
                    tempLastNode = new Node(node.x, node.y - 1, 1, node.markedPosition + 1, node);
                    nodesMarked.Add(tempLastNode);
                    workInProgressPaths.Add(tempLastNode);
                }
                if (IsWidthPositionLegal(node.x + 1) && !(level[node.x + 1, node.y] is IBlocksPath) && !right)
                {
                    tempLastNode = new Node(node.x + 1, node.y, 1, node.markedPosition + 1, node);
                    nodesMarked.Add(tempLastNode);
                    workInProgressPaths.Add(tempLastNode);
                }
                if (IsWidthPositionLegal(node.x - 1) && !(level[node.x - 1, node.y] is IBlocksPath) && !left)
                {
                    tempLastNode = new Node(node.x - 1, node.y, 1, node.markedPosition + 1, node);
                    nodesMarked.Add(tempLastNode);
                    workInProgressPaths.Add(tempLastNode);
                }

                // tempLastNode stays null only when no neighbour was added, which is the signal to
                // drop this node from the queue.
                if (tempLastNode == null)
                {
                    workInProgressPaths.Remove(node);
                }
            }
        }

        /// <summary>
        /// With a width of 10, values 0 through 9 are legal and -1 and 10 are not.
        /// </summary>
        private static bool IsWidthPositionLegal(int width)
        {
            if (width >= 0 && width < levelWidth)
            {
                return true;
            }

            return false;
        }

        private static bool IsHeightPositionLegal(int height)
        {
            if (height >= 0 && height < levelHeight)
            {
                return true;
            }

            return false;
        }
    }
}
