/*
 * Base for timed debuffs. SetValues copies the duration from another debuff and then lets the
 * subclass copy its own fields through SetValuesImpl. ApplyEffect hands straight to
 * ApplyEffectImpl. RemoveEffectAfterTime waits duration seconds and then calls ResetStatus.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Framework {
    public abstract class AbstractDebuff : AbstractEffect, IDebuff, IDuration {
        [SerializeField] protected float duration;

        public override void ApplyEffect(IEffectable effectableUnit) {
            ApplyEffectImpl(effectableUnit);
        }

        public override void SetValues(IEffect effect) {
            duration = ((AbstractDebuff)effect).GetDuration();

            SetValuesImpl(effect);
        }

        public virtual IEnumerator RemoveEffectAfterTime(IEffectable effectableUnit) {
            // This only runs when started with StartCoroutine. If this object is destroyed or
            // deactivated before the wait ends, ResetStatus is never reached.
            yield return new WaitForSeconds(duration);
            ResetStatus(effectableUnit);
        }

        public abstract void ResetStatus(IEffectable effectableUnit);

        /**
         * Here we need to make sure that the effect takes the values from the prefab instead of the instances
         **/
        protected abstract void SetValuesImpl(IEffect effect);
 
        protected abstract void ApplyEffectImpl(IEffectable effectableUnit);

        public float GetDuration() {
            return duration;
        }
    }
}
