/*
 * Projectile that adds nothing to AbstractProjectile's behaviour.
 */
using UnityEngine;

namespace Framework {
    public class RadiusAroundTowerProjectile : AbstractProjectile {
    }
}
