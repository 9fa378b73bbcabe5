/*
 * Player keeps its sprites, collider and physics switched off until a level-start notification
 * arrives. It then moves to the object tagged "Spawn" and enables its PlayerController. On death
 * or level completion, controls and visuals are turned off again. Death then re-shows only the
 * root sprite and asks the game manager to end the game, while completion posts the level-complete
 * notification on to other listeners.
 */
using UnityEngine;

namespace Framework
{
    public class Player : BaseUnit
    {
        public float repeatDamagePeriod = 1f;
        public float physicalCollisionDamage = 1f;
        float lastHitTime;

        PlayerController playerController;


        protected override void Start()
        {
            base.Start();

            GameManager.Events.AddListener(this, EventsManager.Events.OnLevelStart);
            GameManager.Events.AddListener(this, EventsManager.Events.OnNewGameStart);

            playerController = gameObject.GetComponent<PlayerController>();
            // Start hidden and non-colliding; nothing of the player shows until InitializePlayer
            // runs on level start.
            EnableSpritesAndCollider(false);
        }

        public void OnNewGameStart()
        {
        }

        public void OnHealthPickup(float healPercentage)
        {
            Heal(healPercentage);
        }

        public void OnLevelStart()
        {
            InitializePlayer();
        }

        void InitializePlayer()
        {
            EnableSpritesAndCollider(true);

            isDead = false;
            // Needs an active object tagged "Spawn" in the scene, otherwise the next line fails on
            // a null result.
            GameObject playerStart = GameObject.FindGameObjectWithTag("Spawn");
            transform.position = playerStart.transform.position;
            EnableControls(true);
        }

        void ReplenishLife()
        {
            Heal(1.0f);                   
        }

        void EnableSpritesAndCollider(bool enabled)
        {
            SpriteRenderer[] spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer spriteRenderer in spriteRenderers)
            {
                spriteRenderer.enabled = enabled;
            }

            Collider2D collider2D = GetComponent<Collider2D>();
            collider2D.enabled = enabled;

            Rigidbody2D rigidbody2D = GetComponent<Rigidbody2D>();
            // A hidden player is made kinematic so physics no longer moves it; showing it makes
            // the body dynamic again.
            rigidbody2D.isKinematic = !enabled;
        }

        void EnableControls(bool enabled)
        {
            playerController.enabled = enabled;
        }

        public void OnLevelComplete()
        {
            EnableControls(false);
            EnableSpritesAndCollider(false);
            // PiranhaCount listens for this notification to show the final guppy count.
            GameManager.Events.PostNotification(this, EventsManager.Events.OnLevelComplete);
        }

        public override void Die()
        {
            base.Die();

            // PlayerController checks IsDead before applying movement.
            isDead = true;

            EnableControls(false);
            EnableSpritesAndCollider(false);

            // Enable Die sprite
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
            // EnableSpritesAndCollider turned off every renderer including this root one, so only
            // the death sprite on the root comes back.
            spriteRenderer.enabled = true;

            GameManager.Instance.GameOver();
        }
    }
}
