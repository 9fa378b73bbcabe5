/*
 * Each physics step, while the unit is alive and all input is allowed, sets the rigidbody velocity
 * to a constant forward speed plus a vertical speed from the input axis, both raised by game
 * speed.
 */
using UnityEngine;
using Piranha;

namespace Framework
{
    public class PlayerController : MonoBehaviour
    {

        private BaseUnit baseUnit;
        private Animator animator;
        public float speed = 5f;

        private void Start()
        {
            baseUnit = GetComponent<BaseUnit>();
        }

        void Update()
        {
            if (GameManager.InputAllowed == GameManager.InputAllowedEnum.ALL && Input.GetKeyUp(KeyCode.R))
            {
            }

        }

        void FixedUpdate()
        {
            if (!baseUnit.IsDead() && GameManager.InputAllowed == GameManager.InputAllowedEnum.ALL)
            {

                Vector2 newPos = new Vector2(transform.position.x, transform.position.y);

                float y = Input.GetAxis("Vertical");
                // Example with speed 5 and GameSpeed 2: x = 5 + 0.5 = 5.5, and full vertical input
                // gives y = 5 × 1.2 = 6.
                rigidbody2D.velocity = new Vector2(speed + ( PiranhaGameManager.GameFlowController.GameSpeed * .25f ), y * (speed*(1 + (PiranhaGameManager.GameFlowController.GameSpeed * .1f))));
            }
        }
    }
}
