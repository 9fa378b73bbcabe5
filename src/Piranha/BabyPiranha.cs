/*
 * Player fish that reacts to trigger contacts and to eaten guppies. Touching a checkpoint
 * completes the level and spawns a winner banner. Each bite from the giant piranha costs one of
 * three lives, pushes the giant back through HitPlayer and makes the bleeding worse, and the third
 * bite kills the player. Eating a guppy posts OnDistanceChange, which the giant answers by
 * widening the gap.
 */
using UnityEngine;

namespace Piranha
{
    /// <summary>
    /// Player
    /// </summary>
    public class BabyPiranha : Framework.Player, ICanEatGuppy
    {
        public ParticleSystem bleedExplosion;
        public ParticleSystem smallBleed;
        public ParticleSystem bigBleed;
        public GameObject rainbow;
        public AbstractScreenInvader[] winners;
        public AbstractScreenInvader[] losers;
        public AbstractScreenInvader[] rainbowScreenInvaders;
        private ParticleSystem[] rainbows;
        private Animator luffyAnimator;
        private int life = 3;

        protected override void Start()
        {
            base.Start();

            // Caches every particle system under the rainbow object so that a rainbow guppy can
            // play them all at once.
            this.rainbows = rainbow.GetComponentsInChildren<ParticleSystem>();
            // Index 1 is the second Animator found, because the search also returns this object's
            // own Animator, so the object needs at least two Animators.
            this.luffyAnimator = GetComponentsInChildren<Animator>()[1];
        }

        /// <summary>
        /// Se activa al entrar en contacto con otro objeto.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D col)
        {
            if (col.gameObject.GetComponent<CheckPoint>())
            {
                OnLevelComplete();
                // Random.Range with int bounds excludes the upper bound, so only winners[0] or
                // winners[1] is spawned.
                Instantiate(winners[UnityEngine.Random.Range(0, 2)]);
            }


            if (col.gameObject.GetComponent<GiantPiranha>())
            {
                // HitPlayer moves the giant 5 units farther back, so each bite buys the player
                // some distance.
                col.gameObject.GetComponent<GiantPiranha>().HitPlayer();
                // Life starts at 3: the first bite leaves 2 (small bleed), the second leaves 1
                // (big bleed), and the third leaves 0 (death).
                life--;
                luffyAnimator.SetTrigger("IsBitten");
                bleedExplosion.Play();

                Framework.AudioReference.PlayNomNomNom(transform.position);

                if (life == 2)
                {
                    smallBleed.Play();
                    Framework.AudioReference.PlayAhYaa(transform.position);
                }
                else if (life == 1)
                {
                    bigBleed.Play();
                    Framework.AudioReference.PlayAhYaa(transform.position);
                }
                else if (life <= 0)
                {
                    Die();
                    OnLevelComplete();
                    // Picks losers[0], [1] or [2], because the upper bound 3 is excluded.
                    Instantiate(losers[UnityEngine.Random.Range(0, 3)]);
                }
            }
        }

        /// <summary>
        /// Acciones cuando el personaje ha comido un guppy
        /// </summary>
        public void EatGuppy(Guppy guppy)
        {
            animator.SetTrigger("IsBiting");

            if (guppy.RainbowGuppy)
            {
                foreach (ParticleSystem r in this.rainbows)
                {
                    r.Play();
                }

                // Any rainbow invader can be picked, because the upper bound is the array length.
                Instantiate(this.rainbowScreenInvaders[Random.Range(0, this.rainbowScreenInvaders.Length)]);

                PiranhaGameManager.GameFlowController.RainbowPickUp();
            }

            // Values run from 0 to 4. Values 0, 1 and 2 each select their own chomp, while 3 and 4
            // both fall through to the fourth, so that one plays twice as often.
            int sound = Random.Range(0, 5);
            if (sound == 0)
            {
                Framework.AudioReference.PlayChomp_1(this.transform.position);
            }
            else if (sound == 1)
            {
                Framework.AudioReference.PlayChomp_2(this.transform.position);
            }
            else if (sound == 2)
            {
                Framework.AudioReference.PlayChomp_3(this.transform.position);
            }
            else
            {
                Framework.AudioReference.PlayChomp_4(this.transform.position);
            }

            // GiantPiranha's OnDistanceChange adds 0.2 to the gap for any eater that is not a
            // GiantPiranha, capped at 12.
            Framework.GameManager.Events.PostNotification(this, Framework.EventsManager.Events.OnDistanceChange);
        }
    }
}
