using UnityEngine;

namespace Framework {
    /// <summary>
    /// Debuff whose apply, copy and reset steps are all empty, so it carries only the inherited
    /// duration.
    /// </summary>
    public class Poison : AbstractDebuff {
        protected override void SetValuesImpl(IEffect effect) {
        }

        protected override void ApplyEffectImpl(IEffectable effectableUnit) {
        }

        public override void ResetStatus(IEffectable effectableUnit) {
        }
    }
}
