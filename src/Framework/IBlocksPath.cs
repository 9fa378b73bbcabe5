using UnityEngine;

namespace Framework
{
    /// <summary>
    /// Marks a tile that paths cannot go through.
    /// </summary>
    public interface IBlocksPath
    {
    }
}
