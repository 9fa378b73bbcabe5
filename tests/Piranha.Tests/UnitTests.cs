/*
 * Builds small scenes with Scene.Load, advances them with Host.RunFrame or Host.RunSeconds, and
 * checks how units take damage, heal, flip, and carry projectile effects. LoadEnemy fills the
 * shared fields enemy, health, bar and prefabs. Left reads the health fraction from them. Laser
 * builds its prefab under prefabs, so LoadEnemy must run before it. Shoot fires a copy of that
 * prefab at the enemy and waits until the copy is gone.
 */
using System.Collections.Generic;
using System.Linq;
using Framework;
using UnityEngine;
using Xunit;

namespace Piranha.Tests
{
    /// <summary>Units, their health and the effects projectiles carry (jobs 14 and 15).</summary>
    public class UnitTests
    {
        /// <summary>A unit as an enemy prefab would hold one.</summary>
        class Enemy : BaseUnit
        {
            /// <summary>
            /// Exposes the protected currentSpeed so the tests can read the speed after a
            /// SpeedChange effect applies.
            /// </summary>
            public float Speed { get { return currentSpeed; } }
        }

        /// <summary>Something effects can reach that cannot be killed.</summary>
        class Crate : AbstractEffectableUnit
        {
        }

        /// <summary>
        /// Set by LoadEnemy and read by the helpers and assertions of the test that called it.
        /// </summary>
        Enemy enemy;
        Health health;
        SpriteRenderer bar;
        GameObject prefabs;

        /// <summary>
        /// Defaults give defense 4 and max health 10. The damage numbers in the laser tests are
        /// traced against these values.
        /// </summary>
        void LoadEnemy(float defense = 4, float maxHealth = 10)
        {
            Scene.Load(() =>
            {
                Scene.Object("EventsManager", "EventsManager").AddComponent<EventsManager>();
                Scene.Object("Projectiles", "ProjectileContainer");
                prefabs = Scene.Object("Prefabs");
                // Components on the deactivated Prefabs object stay inert, so the laser built
                // under it only acts through the copies that Shoot instantiates.
                prefabs.SetActive(false);
                GameObject unit = Scene.Object("Enemy");
                unit.layer = LayerMask.NameToLayer("Enemies");
                // The enemy sits 5 units from the origin. A laser launched from there at speed 20
                // reaches it after about 0.25 s, inside Shoot's 0.3 s wait.
                unit.transform.position = new Vector3(5, 0);
                enemy = unit.AddComponent<Enemy>();
                enemy.defense = defense;
                health = unit.AddComponent<Health>();
                health.maxHealthPoints = maxHealth;
                bar = Scene.Object("Bar", parent: unit.transform).AddComponent<SpriteRenderer>();
                // The bar's full width is 2. At 70% health its x scale is expected to be 2 × 0.7 =
                // 1.4.
                bar.transform.localScale = new Vector3(2, 1, 1);
                health.healthBar = bar;
                health.healthBarBounds = Scene.Object("Bounds", parent: unit.transform).AddComponent<SpriteRenderer>();
                unit.AddComponent<BoxCollider2D>();
                unit.AddComponent<Rigidbody2D>().isKinematic = true;
            });
            Host.RunFrame();
            // Runs after the first frame. SettersKeepTheirFloorsAndFlipMirrors shows this call
            // also sets current defense, so the enemy starts at full defense.
            enemy.SetMaxDefense(defense);
        }

        /// <summary>
        /// Calls UpdateHealthBar with 0 to get the remaining health fraction, with 1 meaning full.
        /// </summary>
        float Left()
        {
            return health.UpdateHealthBar(0);
        }

        [Fact]
        public void HurtAndHealMoveTheSpriteBar()
        {
            LoadEnemy();
            // At full health, before any hit, both the bar and its bounds are hidden.
            Assert.False(bar.enabled || health.healthBarBounds.enabled);

            // Hurt takes 3 of 10 points with no reduction for defense 4, leaving 0.7. The colour
            // is lerped from green toward red by the 0.3 that was lost.
            enemy.Hurt(3);
            Assert.Equal(0.7f, Left(), 3);
            Assert.True(bar.enabled && health.healthBarBounds.enabled);
            Assert.Equal(1.4f, bar.transform.localScale.x, 3);
            Assert.Equal(Color.Lerp(Color.green, Color.red, 0.3f).r, bar.material.color.r, 3);
            // Heal takes a fraction of max health: 0.25 × 10 = 2.5 points, from 7 up to 9.5.
            // Heal(1f) then stops at full rather than going past it.
            enemy.Heal(0.25f);
            Assert.Equal(0.95f, Left(), 3);
            enemy.Heal(1f);
            Assert.Equal(1f, Left(), 3);
            // The overload with a position also knocks the body back and sets hurting. That state
            // clears within 0.32 s.
            enemy.Hurt(new Vector3(3, 0), 1);
            Assert.True(enemy.hurting);
            Assert.Equal(new Vector2(2, 1), enemy.GetComponent<Rigidbody2D>().velocity);
            Host.RunSeconds(0.32f);
            Assert.False(enemy.hurting);
        }

        [Fact]
        public void ThePlayersSliderFollowsHealthAndEmptyKillsIt()
        {
            Player player = null;
            UnityEngine.UI.Slider slider = null;
            Scene.Load(() =>
            {
                Scene.Object("EventsManager", "EventsManager").AddComponent<EventsManager>();
                slider = Scene.Object("PlayerHealth", "PlayerHealth").AddComponent<UnityEngine.UI.Slider>();
                GameObject unit = Scene.Object("Player", "Player");
                player = unit.AddComponent<Player>();
                unit.AddComponent<Health>().maxHealthPoints = 10;
                unit.AddComponent<PlayerController>();
                unit.AddComponent<SpriteRenderer>();
                unit.AddComponent<BoxCollider2D>();
                unit.AddComponent<Rigidbody2D>();
            });
            Host.RunFrame();

            // The slider's maximum comes from the player's max health of 10.
            Assert.Equal(10, slider.maxValue);
            player.Hurt(4);
            Assert.Equal(6, slider.value);
            // A 7-point hit on 6 remaining clamps the slider at 0, not −1. It kills the player,
            // leaves the sprite visible and limits input to GUI_ONLY.
            player.Hurt(7);
            Assert.Equal(0, slider.value);
            Assert.True(player.IsDead());
            Assert.True(player.GetComponent<SpriteRenderer>().enabled);
            Assert.Equal(GameManager.InputAllowedEnum.GUI_ONLY, GameManager.InputAllowed);
            // Healing after death leaves the slider at 0.
            player.Heal(1f);
            Assert.Equal(0, slider.value);
        }

        [Fact]
        public void SettersKeepTheirFloorsAndFlipMirrors()
        {
            LoadEnemy();
            // With a floor of 1, asking for a max defense of 0.5 sets both max and current defense
            // to 1.
            enemy.MIN_MAX_DEFENSE = 1;
            enemy.SetMaxDefense(0.5f);
            Assert.Equal(1, enemy.GetDefense());
            Assert.Equal(1, enemy.GetCurrentDefense());
            // Max speed has a floor of 0.5. Setting 8, above the floor, also sets the move speed.
            enemy.SetMaxSpeed(0.2f);
            Assert.Equal(0.5f, enemy.GetMaxSpeed());
            enemy.SetMaxSpeed(8);
            Assert.Equal(8, enemy.GetMoveSpeed());

            // Flip negates the x scale, so two flips restore it.
            enemy.Flip();
            Assert.Equal(-1, enemy.transform.localScale.x);
            enemy.Flip();
            Assert.Equal(1, enemy.transform.localScale.x);
        }

        /// <summary>
        /// Builds the laser prefab, setting private fields by name through Scene.Set. Damage is 10.
        /// DefenseDown lowers defense by 3 for 1 s and spawns Sparks. SpeedChange slows by 50% for
        /// 2 s. Poison is added after these. The laser moves at speed 20 and is destroyed on
        /// contact.
        /// </summary>
        LaserProjectile Laser()
        {
            GameObject laser = Scene.Object("Laser", parent: prefabs.transform);
            laser.AddComponent<Rigidbody2D>();
            laser.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
            Scene.Set(laser.AddComponent<Damage>(), "damage", 10f);
            DefenseDown defenseDown = laser.AddComponent<DefenseDown>();
            Scene.Set(defenseDown, "defenseDown", 3f);
            Scene.Set(defenseDown, "duration", 1f);
            Scene.Set(defenseDown, "defenseDownEffect", Scene.Object("Sparks", parent: prefabs.transform));
            SpeedChange slow = laser.AddComponent<SpeedChange>();
            slow.SetSpeedChangePercentage(-50);
            Scene.Set(slow, "duration", 2f);
            laser.AddComponent<Poison>();
            LaserProjectile projectile = laser.AddComponent<LaserProjectile>();
            Scene.Set(projectile, "projectileSpeed", 20f);
            Scene.Set(projectile, "destroyOnContact", true);
            return projectile;
        }

        void Shoot(LaserProjectile prefab)
        {
            // Each shot is a fresh copy, so the same prefab can be fired again.
            LaserProjectile laser = (LaserProjectile)Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
            laser.Launch(Vector2.zero, new Vector2(5, 0));
            Host.RunSeconds(0.3f);
            // Unity's overloaded equality makes a destroyed object compare equal to null, which
            // proves the laser hit and was removed.
            Assert.True(laser == null);
        }

        [Fact]
        public void ALaserAppliesItsEffectsOnceAndTheDebuffsWearOff()
        {
            LoadEnemy(maxHealth: 20);
            LaserProjectile laser = Laser();

            // First hit: damage 10 minus defense 4 takes 6 of 20 points, leaving 0.7. Defense then
            // drops 4 − 3 = 1, and speed halves from 5 to 2.5.
            Shoot(laser);
            Assert.Equal(0.7f, Left(), 3);
            Assert.Equal(1f, enemy.GetCurrentDefense());
            Assert.Equal(2.5f, enemy.Speed);
            Assert.Equal(new[] { "DefenseDown", "SpeedChange", "Poison" }, enemy.GetEffects().Select(e => e.GetType().Name));
            Assert.Single(enemy.GetComponentsInChildren<Transform>(), t => t.name == "Sparks(Clone)");

            // Second hit: 10 minus the lowered defense 1 takes 9 points, from 0.7 down to 0.25.
            // DefenseDown and SpeedChange do not stack: one of each stays and defense remains 1.
            // Poison is added a second time.
            Shoot(laser);
            Assert.Equal(0.25f, Left(), 3);
            Assert.Equal(1f, enemy.GetCurrentDefense());
            Assert.Equal(new[] { "DefenseDown", "SpeedChange", "Poison", "Poison" }, enemy.GetEffects().Select(e => e.GetType().Name));

            // Over 1 s has now passed since the first hit, so defense is back to 4. The 2 s slow
            // still holds.
            Host.RunSeconds(0.8f);
            Assert.Equal(4f, enemy.GetCurrentDefense());
            Assert.Equal(2.5f, enemy.Speed);
            // Past 2 s the slow ends and speed returns to 5. Only the two Poison effects remain.
            Host.RunSeconds(1f);
            Assert.Equal(5f, enemy.Speed);
            Assert.Equal(new[] { "Poison", "Poison" }, enemy.GetEffects().Select(e => e.GetType().Name));
        }

        [Fact]
        public void DamageAtOrBelowDefenseDoesNothingAndNeedsAKillableTarget()
        {
            LoadEnemy(defense: 10);
            // Defense 10 equals the laser's damage 10, so health stays full.
            Shoot(Laser());
            Assert.Equal(1f, Left());

            Crate crate = Scene.Object("Crate").AddComponent<Crate>();
            Damage damage = Scene.Object("Hit").AddComponent<Damage>();
            // A unit that cannot be killed makes Damage log an error instead of applying. The
            // Damage object is still alive after the next frame.
            string log = Scene.Output(() => damage.ApplyEffect(crate));
            Assert.Contains("Error: Trying to apply effect on NotKillable unit", log);
            Host.RunFrame();
            Assert.True(damage != null);
        }

        [Fact]
        public void SplashCollectsTheOtherEffectsAndExplosionRemovesItself()
        {
            LoadEnemy();
            GameObject bomb = Scene.Object("Bomb");
            bomb.AddComponent<Damage>();
            bomb.AddComponent<Poison>();
            Splash splash = bomb.AddComponent<Splash>();
            // Splash gathers the other two effects on its object, Damage and Poison, and targets
            // the Enemies layer.
            Assert.Equal(2, ((List<IEffect>)Scene.Get(splash, "attackEffectsOnSplash")).Count);
            Assert.Equal(1 << LayerMask.NameToLayer("Enemies"), ((LayerMask)Scene.Get(splash, "whatIsEnemy")).value);

            Explosion explosion = Scene.Object("Boom").AddComponent<Explosion>();
            // AnimationDone destroys the explosion, but the object only disappears once the frame
            // ends.
            explosion.AnimationDone();
            Assert.True(explosion != null);
            Host.RunFrame();
            Assert.True(explosion == null);
        }
    }
}
