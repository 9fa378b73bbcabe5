/*
 * Holds splash settings for an attack. In Awake it collects the IEffect components on the same
 * object into attackEffectsOnSplash.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework {
    public class Splash : MonoBehaviour {
        [SerializeField]
        protected float splashRadius;

        [SerializeField]
        protected bool playSound = true;

        [SerializeField]
        protected LayerMask whatIsEnemy;

        [SerializeField] 
        protected Explosion explosion;
        protected List<IEffect> attackEffectsOnSplash;

        public void Awake() {
            // Unlike the layer index stored in AbstractProjectile, this is a bit mask: 1 shifted
            // left by the layer index. The serialized value is always overwritten here.
            whatIsEnemy = 1 << LayerMask.NameToLayer("Enemies");
            attackEffectsOnSplash = new List<IEffect>();
            foreach (Object attackEffect in gameObject.GetComponents(typeof(IEffect))) {
                if (attackEffect is IEffect && !(attackEffect is Splash)) {
                    attackEffectsOnSplash.Add((IEffect) attackEffect);
                }
            }
        }

        public float GetSplashRadius() {
            return splashRadius;
        }
    }
}
