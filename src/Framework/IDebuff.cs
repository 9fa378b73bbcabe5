/*
 * Timed effect contract that adds delayed removal and a status reset for an affected unit.
 */
using UnityEngine;
using System.Collections;

namespace Framework
{
    public interface IDebuff : IDuration, IEffect
    {
        IEnumerator RemoveEffectAfterTime(IEffectable effectableUnit);
        void ResetStatus(IEffectable effectableUnit);
    }
}
