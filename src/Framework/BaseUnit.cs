/*
 * Combat unit base that adds health, defense, knockback and speed limits to an effect-holding
 * unit. Hurt and Heal both go through UpdateHealthBar to the Health component fetched in Start.
 * That component subtracts the amount, with heals passed as negative damage, and calls Die when
 * health reaches zero. Hurt sets the hurting flag, and a coroutine clears it 0.3 seconds later.
 * The max speed and defense setters clamp their values to the MIN_MAX floors.
 */
using System.Collections;
using UnityEngine;

namespace Framework
{
    public abstract class BaseUnit : AbstractEffectableUnit, IDamageable, IHasDefense, IKillable, IMoves
    {
        public bool facingRight;

        /// <summary>
        /// The max speed at which the unit can travel
        /// </summary>
        public float maxSpeed = 5;
        protected float currentSpeed;

        /// <summary>
        /// The minimum rotation for when the unit dies
        /// </summary>
        public float deathSpinMin = -100;

        /// <summary>
        /// The maximum rotation for when the unit dies
        /// </summary>
        public float deathSpinMax = 100;

        /// <summary>
        /// The amount of vertical force to be applied to the unit when it dies
        /// </summary>
        public float verticalDeathKnockBack = 300;

        public bool isDead;

        public bool hurting;
        public float hurtForce = 50;

        protected float currentDefense;
        public float defense;
        public AudioClip hurt;
        public AudioClip die;

        #region Constants

        public float MIN_MAX_SPEED = 0.5f;

        public float MIN_MAX_DEFENSE;

        #endregion

        protected Animator animator;
        protected Health healthBar;



        protected virtual void Start()
        {
            animator = GetComponent<Animator>();
            healthBar = GetComponent<Health>();
        }

        /// <summary>
        /// Marks the unit as dead when the application quits.
        /// </summary>
        protected virtual void OnApplicationQuit()
        {
            isDead = true;
        }

        #region Killable

        /// <summary>
        /// The base version does no death handling and does not set isDead; overrides must do so,
        /// or Hurt and Heal keep acting on the unit.
        /// </summary>
        public virtual void Die()
        {
            if (isDead)
                return;
        }

        public bool IsDead()
        {
            return isDead;
        }

        #endregion

        #region Hurt

        public virtual void Hurt(float damageReceived)
        {
            Hurt(Vector3.zero, damageReceived);
        }

        public virtual void Hurt(Vector3 hurtPosition, float damageReceived)
        {
            if (isDead)
                return;
            UpdateHealthBar(damageReceived);
            hurting = true;

            // A zero position means no knockback, which is what the one-argument Hurt passes.
            if (hurtPosition != Vector3.zero)
            {
                // Pushes away from the source and upward by the damage; e.g. unit at (2,0,0),
                // source at origin, damage 1 gives (2,1,0), times hurtForce 50 gives (100,50,0).
                // Needs a Rigidbody2D on the object.
                Vector3 hitForce = transform.position - hurtPosition + (Vector3.up * damageReceived);
                rigidbody2D.AddForce(hitForce * hurtForce);
            }

            StartCoroutine(ResetHurtVariable());
        }

        #endregion

        #region Heal

        public virtual void Heal(float healPercentage)
        {
            if (isDead)
                return;

            // The percentage is a fraction of max health; 0.25 with 100 max sends -25 damage, i.e.
            // +25 health, and Health caps the result at max.
            UpdateHealthBar(healthBar.maxHealthPoints * healPercentage * -1);
        }

        #endregion

        #region HealthBar

        public void UpdateHealthBar(float damage)
        {
            // Forwarded only while the application is playing; in edit mode health stays
            // unchanged.
            if (Application.isPlaying)
                healthBar.UpdateHealthBar(damage);
        }

        #endregion

        #region Defense

        public float GetDefense()
        {
            return defense;
        }

        public void SetCurrentDefense(float defense)
        {
            this.currentDefense = defense;
        }

        public float GetCurrentDefense()
        {
            return this.currentDefense;
        }

        public void SetMaxDefense(float maxDefense)
        {
            // Clamped to the floor, e.g. -3 with MIN_MAX_DEFENSE at its default 0 becomes 0;
            // current defense is also reset to the new max.
            this.defense = maxDefense > MIN_MAX_DEFENSE ? maxDefense : MIN_MAX_DEFENSE;
            this.SetCurrentDefense(defense);
        }
        #endregion
        #region Sound

        public virtual void PlayHurtSound()
        {
        }

        public virtual void PlayDieSound()
        {
        }

        public virtual void PlayNoDamageSound()
        {
        }

        #endregion

        #region Misc

        private IEnumerator ResetHurtVariable()
        {
            // Every Hurt starts its own timer, so with overlapping hits the earliest timer clears
            // the flag 0.3 s after the first hit, even if a later hit came in.
            yield return new WaitForSeconds(0.3f);
            hurting = false;
        }

        #endregion

        public float GetMaxSpeed()
        {
            return this.maxSpeed;
        }

        public void SetMaxSpeed(float maxSpeed)
        {
            // Clamped to the floor, e.g. 0.2 becomes 0.5 with the default MIN_MAX_SPEED.
            this.maxSpeed = maxSpeed > MIN_MAX_SPEED ? maxSpeed : MIN_MAX_SPEED;
        }

        public float GetMoveSpeed()
        {
            // Reports the max speed; currentSpeed is not consulted.
            return GetMaxSpeed();
        }

        public void SetCurrentSpeed(float speed)
        {
            this.currentSpeed = speed;
        }
    }
}
