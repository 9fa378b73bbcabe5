/*
 * Timed debuff that lowers a unit's current defense below its base value and attaches a visual to
 * itself. It restores the base value when the duration from AbstractDebuff ends. A second copy of
 * the same type on one unit is destroyed at once instead of stacking.
 */
using UnityEngine;

namespace Framework {
    public class DefenseDown : AbstractDebuff {
        [SerializeField] protected float defenseDown;
        [SerializeField] protected GameObject defenseDownEffect;

        protected override void ApplyEffectImpl(IEffectable effectableUnit) {
            // Units that are not both AbstractEffectableUnit and IHasDefense get no change, and
            // this component is not removed for them either.
            if (effectableUnit is AbstractEffectableUnit && effectableUnit is IHasDefense) {
                AbstractEffectableUnit myEffectableUnit = (AbstractEffectableUnit) effectableUnit;
                //if effect is already applied don't do anything, unless DoT (damage over time)
                if (!IsSameEffectAppliedMultipleTimes(effectableUnit.GetEffects())) {
                    ((IHasDefense) myEffectableUnit).SetCurrentDefense(((IHasDefense) myEffectableUnit).GetDefense() - defenseDown);
                    
                    // The visual is parented to this effect's own object, so RemoveEffectNow
                    // destroys it together with the effect.
                    GameObject defenseDownEffectInstance = (GameObject) Instantiate(defenseDownEffect, transform.position, transform.rotation);
                    defenseDownEffectInstance.transform.parent = transform;
                    defenseDownEffectInstance.transform.position = transform.position;

                    StartCoroutine(RemoveEffectAfterTime(myEffectableUnit));
                }
                else {
                    RemoveEffectNow(effectableUnit);
                }
            }
        }

        public GameObject GetDefenseDownEffect() {
            return defenseDownEffect;
        }

        protected override void SetValuesImpl(IEffect effect) {
            defenseDown = ((DefenseDown) effect).GetDefenseDown();
            defenseDownEffect = ((DefenseDown) effect).GetDefenseDownEffect();
        }

        /// <summary>
        /// Sets current defense back to the base value rather than adding defenseDown back. It then
        /// detaches and destroys this effect in every case.
        /// </summary>
        public override void ResetStatus(IEffectable effectableUnit) {
            if (effectableUnit is AbstractEffectableUnit && effectableUnit is IHasDefense) {
                AbstractEffectableUnit myEffectableUnit = (AbstractEffectableUnit) effectableUnit;
                ((IHasDefense)myEffectableUnit).SetCurrentDefense(((IHasDefense)myEffectableUnit).GetDefense());
            }
            else {
                Util.Log("effectableUnit is not AbstractEffectableUnit or implements IHasDefense. Investigate : " + effectableUnit);
            }

            RemoveEffectNow(effectableUnit);
        }

        public float GetDefenseDown() {
            return defenseDown;
        }
    }
}
