/*
 * Base MonoBehaviour for effects that live as components. Subclasses supply SetValues and
 * ApplyEffect, and RemoveEffectNow detaches the effect from its unit and destroys the effect's
 * GameObject. The two counting helpers compare exact runtime types only, so two instances of one
 * effect class count as the same effect whatever their values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework {
    public abstract class AbstractEffect : MonoBehaviour, IEffect {
        protected bool isEffectFinished;

        public abstract void SetValues(IEffect effect);
        public abstract void ApplyEffect(IEffectable effectable);

        public virtual bool IsFinished() {
            return isEffectFinished;
        }

        public void RemoveEffectNow(IEffectable effectableUnit) {
            effectableUnit.RemoveEffect(this);
            Destroy(gameObject);
        }

        public GameObject GetInstantiableEffect() {
            return gameObject;
        }

        /// <summary>
        /// Only exact type matches are counted, not subclasses. More than one match, such as this
        /// effect plus an earlier copy on the same unit, returns true.
        /// </summary>
        protected bool IsSameEffectAppliedMultipleTimes(List<IEffect> effects) {
            int effectCount = 0;
            foreach (IEffect effect in effects) {
                if(effect.GetType() == GetType()) {
                    effectCount++;
                }
            }

            if(effectCount > 1) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any effect in the list has exactly effectToCheck's runtime type. An
        /// empty list gives false.
        /// </summary>
        public static bool IsEffectPresent(List<IEffect> effects, IEffect effectToCheck) {
            int effectCount = 0;
            foreach (IEffect effect in effects) {
                if (effect.GetType() == effectToCheck.GetType()) {
                    effectCount++;
                }
            }

            if (effectCount > 0) {
                return true;
            }
            return false;
        }

    }
}
