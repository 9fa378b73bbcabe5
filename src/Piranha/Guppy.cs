/*
 * Guppy that becomes a rainbow guppy about one time in ten and then flashes through colors on each
 * physics step. On any trigger contact it hands itself to every ICanEatGuppy component on the
 * other object, reports each eater to the parent's GuppyGroupController, and then destroys itself.
 */
using UnityEngine;

namespace Piranha
{
    public class Guppy : MonoBehaviour
    {
        public bool RainbowGuppy { get; set; }
        SpriteRenderer sprite;
        int randomColorCounter = 0;

        // Use this for initialization
        void Start()
        {            
            // Values above 0.9 give roughly a 10% chance. The sprite is fetched only for rainbow
            // guppies, and FixedUpdate relies on that.
            if (UnityEngine.Random.Range(0f, 1f) > 0.9f) {
                RainbowGuppy = true;
                sprite = GetComponent<SpriteRenderer>();
            }
        }

        void FixedUpdate()
        {
            
            if (RainbowGuppy)
            {
                // Steps 0 to 7 each set a color. At 8 the default resets the counter to 0 without
                // setting a color, and the increment makes the next cycle start at 1 (blue).
                switch (randomColorCounter)
                {
                    case 0: sprite.color = Color.black; break;
                    case 1: sprite.color = Color.blue; break;
                    case 2: sprite.color = Color.cyan; break;
                    case 3: sprite.color = Color.green; break;
                    case 4: sprite.color = Color.yellow; break;
                    case 5: sprite.color = Color.magenta; break;
                    case 6: sprite.color = Color.grey; break;
                    case 7: sprite.color = Color.white; break;
                    default: randomColorCounter = 0; break;
                }
                randomColorCounter++;
            }
        }

        public void OnTriggerEnter2D(Collider2D col)
        {
            foreach (Component c in col.gameObject.GetComponents(typeof(ICanEatGuppy)))
            {
                if (c is ICanEatGuppy)
                {
                    ((ICanEatGuppy)c).EatGuppy(this);

                    // Requires the guppy to sit under a parent that carries a
                    // GuppyGroupController.
                    gameObject.transform.parent.GetComponent<GuppyGroupController>().OnGuppyEaten(c);
                }
            }

            // Runs on any trigger contact, whether or not an eater was found.
            Destroy(gameObject);
        }
    }
}
