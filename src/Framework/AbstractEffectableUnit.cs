/*
 * Keeps a per-unit list of live effects, where each incoming effect acts as a template: a fresh
 * component of the same runtime type is added to a new child GameObject, copies the template's
 * values through SetValues, is recorded, and is then applied to this unit. The list is created in
 * Awake, so ApplyEffect, GetEffects and RemoveEffect all need Awake to have run first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Framework
{
	public abstract class AbstractEffectableUnit : AbstractUnit, IEffectable
	{
		protected List<IEffect> currentEffects;

		protected virtual void Awake()
		{
			currentEffects = new List<IEffect>();
		}

		/// <summary>
		/// Apply effects to unit, the value of the damageSource is not used in this base class.
		/// </summary>
		/// <param name="damageSource"></param>
		/// <param name="effects"></param>
		public virtual void ApplyEffect(Vector2 damageSource, List<IEffect> effects)
		{
            // A null or empty list applies nothing.
            if (effects != null)
            {
                if (effects.Count > 0)
                {
                    for (int i = 0; i < effects.Count; ++i)
                    {
                        IEffect effect = effects[i];
                        GameObject effectGameObject = new GameObject(effect.GetType().Name);
                        effectGameObject.transform.parent = transform;
                        effectGameObject.transform.position = transform.position;
                        // AddComponent with the template's runtime type means the passed-in effect
                        // object is never attached itself; only the new copy lives on the unit.
                        IEffect currentEffect = effectGameObject.AddComponent(effect.GetType()) as IEffect;
                        currentEffect.SetValues(effect);
                        // The copy is recorded before its ApplyEffect runs, so it already appears
                        // in GetEffects while it applies.
                        currentEffects.Add(currentEffect);
                        currentEffect.ApplyEffect(this);
                    }
                }
            }
        }


        public List<IEffect> GetEffects()
		{
			return currentEffects;
		}

		public void RemoveEffect(IEffect effectToRemove)
		{
			currentEffects.Remove(effectToRemove);
		}

	}
}
