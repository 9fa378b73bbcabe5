/*
 * Registers for speed-change notifications and copies each posted value into Animator.speed, so
 * animation rate follows game speed.
 */
using UnityEngine;
using Framework;

namespace Piranha
{
    [RequireComponent(typeof(Animator))]
    public class AnimationSpeed : MonoBehaviour
    {
        private Animator animator;

        // Use this for initialization
        void Start()
        {
            GameManager.Events.AddListener(this, EventsManager.Events.OnSpeedChange);

            animator = GetComponent<Animator>();
        }

        public void OnSpeedChange(float speed)
        {
            // During a rainbow boost this receives GameSpeed × 1.5.
            animator.speed = speed;
        }
    }
}
