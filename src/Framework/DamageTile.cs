/*
 * Tile carrying a damage amount, default 1, read through GetHurtAmount.
 */
using UnityEngine;

namespace Framework
{
    public class DamageTile : AbstractTile
    {

        public float hurtAmount = 1;

        public float GetHurtAmount()
        {
            return hurtAmount;
        }

    }
}
