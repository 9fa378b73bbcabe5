/*
 * Tracks a unit's hit points and shows them in one of two ways. A Player-tagged object uses a UI
 * Slider found by the "PlayerHealth" tag. Any other object uses a sprite bar that stays hidden
 * until its first update. Awake also finds the IKillable on the same object. UpdateHealthBar
 * subtracts damage, clamps the result to between zero and max, calls Die at zero, and returns the
 * remaining fraction.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Framework
{
	public class Health : MonoBehaviour
	{
		private IKillable unitReference;

		private Vector3 healthScale;

		public SpriteRenderer healthBar;
		public SpriteRenderer healthBarBounds;

		public float maxHealthPoints;
		private float currentHealthPoints;

		Slider slider;

		#region Initialisation

		private void Awake()
		{
			// Current health is filled from max here, so max must be set before Awake; a later
			// SetMaxHealth does not refill it.
			this.currentHealthPoints = this.maxHealthPoints;

			if (gameObject.tag == "Player")
			{
				slider = GameObject.FindGameObjectWithTag("PlayerHealth").GetComponent<Slider>();
				slider.minValue = 0;
				slider.maxValue = maxHealthPoints;
			}
			else
			{
				healthScale = healthBar.transform.localScale;

				healthBar.enabled = false;

				if (healthBarBounds != null)
				{
					healthBarBounds.enabled = false;
				}
			}

			var components = gameObject.GetComponents(typeof(IKillable));
			// If several IKillable components exist, the last one found is kept.
			foreach (var component in components)
			{
				if (component is IKillable)
				{
					unitReference = component as IKillable;
				}
			}

		}

		#endregion

		public float UpdateHealthBar(float damage)
		{
			if (!unitReference.IsDead())
			{
				currentHealthPoints -= damage;

				if (currentHealthPoints <= 0)
				{

					unitReference.Die();
					currentHealthPoints = 0;
				}
				else if (currentHealthPoints > maxHealthPoints)
				{
					currentHealthPoints = maxHealthPoints;
				}

				if (slider != null)
				{
					slider.value = currentHealthPoints;
				}
				else
				{
					healthBar.enabled = true;

					if (healthBarBounds != null)
					{
						healthBarBounds.enabled = true;
					}

					// Colour fades from green to red as health drops; 25 of 100 left gives t =
					// 0.75, mostly red.
					healthBar.material.color = Color.Lerp(Color.green, Color.red, 1 - (currentHealthPoints / maxHealthPoints));

					// Bar width scales with the remaining fraction, e.g. 0.25 of the original x
					// scale.
					healthBar.transform.localScale = new Vector3(healthScale.x * (currentHealthPoints / maxHealthPoints), 1f, 1f);
				}
			}

			// Returned even when the unit is already dead, in which case health is left unchanged.
			return currentHealthPoints / maxHealthPoints;
		}

		public void SetMaxHealth(float maxHealth)
		{
			this.maxHealthPoints = maxHealth;
			// Touches the slider, which Awake assigns only on the Player-tagged object.
			slider.maxValue = maxHealthPoints;
		}
	}
}
