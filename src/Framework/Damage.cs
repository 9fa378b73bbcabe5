/*
 * Instant damage effect. It subtracts the target's current defense when the target has one, hurts
 * the unit only if the result is positive, and then removes itself from the unit.
 */
using UnityEngine;

namespace Framework {
    public class Damage : AbstractEffect {
        [SerializeField]
        protected float damage;

        public override void ApplyEffect(IEffectable effectableUnit) {
            if (effectableUnit is IKillable) {
                IKillable killableUnit = (IKillable)effectableUnit;
                if (!killableUnit.IsDead()) {
                    float damageValue = damage;
                    if (killableUnit is IHasDefense) {
                        // Example: damage 10 against defense 4 hurts for 6. Against defense 10 or
                        // more, the no-damage sound plays instead.
                        damageValue = damage - ((IHasDefense)killableUnit).GetCurrentDefense();
                    }
                    if (damageValue > 0) {
                        killableUnit.PlayHurtSound();
                        killableUnit.Hurt(damageValue);
                    }
                    else {
                        killableUnit.PlayNoDamageSound();
                    }
                    
                }

                // This also runs for units that are already dead, so the effect is detached and
                // destroyed after a single use.
                RemoveEffectNow(effectableUnit);
            }
            else {
                Util.LogError("Trying to apply effect on NotKillable unit..." + effectableUnit);
            }
        }

        public float GetDamage() {
            return damage;
        }

        public override void SetValues(IEffect effect) {
            damage = ((Damage)effect).GetDamage();
        }
    }
}
