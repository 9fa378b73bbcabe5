/*
 * Timed debuff that scales a unit's current speed by a percentage of its base move speed, then
 * restores the base speed after the inherited duration. A second copy on the same unit is
 * destroyed at once, so changes never stack.
 */
using UnityEngine;

namespace Framework {
    public class SpeedChange : AbstractDebuff {
        [SerializeField] protected float speedChangeValue;
        protected float speed;

        protected override void ApplyEffectImpl(IEffectable effectableUnit) {
            // The percentage is applied as base * (1 + value * 0.01), so -30 gives 70% speed and
            // 50 gives 150%.
            if (effectableUnit is AbstractEffectableUnit && effectableUnit is IMoves) {
                AbstractEffectableUnit myEffectableUnit = (AbstractEffectableUnit) effectableUnit;
                //if effect is already applied don't do anything, unless DoT (damage over time)
                if (!IsSameEffectAppliedMultipleTimes(effectableUnit.GetEffects())) {
                    ((IMoves) myEffectableUnit).SetCurrentSpeed(((IMoves)myEffectableUnit).GetMoveSpeed() * (1 + speedChangeValue*0.01f));
                    StartCoroutine(RemoveEffectAfterTime(myEffectableUnit));
                }
                else {
                    RemoveEffectNow(effectableUnit);
                }
            }
        }

        protected override void SetValuesImpl(IEffect effect) {
            speedChangeValue = ((SpeedChange) effect).GetSpeedChangePercentage();
        }

        public float GetSpeedChangePercentage() {
            return speedChangeValue;
        }

        public void SetSpeedChangePercentage(float speedChangePercentage) {
            this.speedChangeValue = speedChangePercentage;
        }

        /// <summary>
        /// Resets to the base move speed rather than undoing the percentage, then detaches and
        /// destroys this effect. A unit lacking the interfaces only gets an error logged before
        /// removal.
        /// </summary>
        public override void ResetStatus(IEffectable effectableUnit) {
            if (effectableUnit is AbstractEffectableUnit && effectableUnit is IMoves) {
                AbstractEffectableUnit myEffectableUnit = (AbstractEffectableUnit) effectableUnit;
                ((IMoves)myEffectableUnit).SetCurrentSpeed(((IMoves)myEffectableUnit).GetMoveSpeed());
            }
            else {
                Util.LogError("effectableUnit is not AbstractEffectableUnit or implements IMoves: " + effectableUnit);
            }
            RemoveEffectNow(effectableUnit);
        }
    }
}
