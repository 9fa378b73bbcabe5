/*
 * Moving projectile that delivers its own IEffect components to whatever it hits. Awake gathers
 * those components and sets a default layer. Launch aims the projectile and sets its Rigidbody2D
 * velocity. The trigger callback hands the effect list to a matching AbstractEffectableUnit and
 * destroys the projectile on contact when destroyOnContact is set.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Framework {
    public abstract class AbstractProjectile : MonoBehaviour, IProjectile {
        [SerializeField]
        protected float projectileSpeed;

        [SerializeField]
        protected bool destroyOnContact;

        protected List<IEffect> effects;
        protected LayerMask layerToCollide;

        protected virtual void Awake() {
            // The field holds a layer index from NameToLayer, not a bit mask. OnTriggerEnter2D
            // compares it directly against the hit object's gameObject.layer.
            layerToCollide = LayerMask.NameToLayer("Enemies");

            // A scene object tagged ProjectileContainer is required. Without one,
            // FindGameObjectWithTag returns null and this line throws.
            transform.parent = GameObject.FindGameObjectWithTag("ProjectileContainer").transform;

            effects = new List<IEffect>();
            foreach (Object cloneEffects in gameObject.GetComponents(typeof(IEffect))) {
                if (cloneEffects is IEffect) {
                    effects.Add((IEffect) cloneEffects);
                }
            }
        }

        protected virtual void OnTriggerEnter2D(Collider2D col) {
            // Only units on the chosen layer that carry an AbstractEffectableUnit receive the
            // effects, with the projectile's position passed as the source point.
            if (col.gameObject.layer == (int)layerToCollide && col.gameObject.GetComponent<AbstractEffectableUnit>()) {
                col.gameObject.GetComponent<AbstractEffectableUnit>().ApplyEffect((Vector2)transform.position, effects);
                if (destroyOnContact) { 
                    Destroy(gameObject); 
                }
            }
            // Walls destroy the projectile only when destroyOnContact is set. Otherwise it passes
            // through and is destroyed once it leaves every camera's view.
            if (col.gameObject.tag == "Wall" && destroyOnContact) {
                Destroy(gameObject);
            }
        }

        public virtual void Launch(Vector2 initialPosition, Vector2 targetPosition) {
            Launch(initialPosition, targetPosition, layerToCollide);
        }

        public virtual void Launch(Vector2 initialPosition, Vector2 targetPosition, LayerMask layerToHit) {
            layerToCollide = layerToHit;
            transform.rotation = Util.FaceObject(initialPosition, targetPosition);
            GetComponent<Rigidbody2D>().velocity = Util.MoveTowards(initialPosition, targetPosition, projectileSpeed);
        }

        private void OnBecameInvisible() {
            DestroyObject(gameObject);
        }
    }
}
