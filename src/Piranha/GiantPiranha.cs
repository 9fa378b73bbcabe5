using System.Collections;
using UnityEngine;

namespace Piranha
{
    /// <summary>
    /// Regula la distancia respecto del player.
    /// </summary>
    public class GiantPiranha : MonoBehaviour, ICanEatGuppy
    {
        public ParticleSystem bleed;
        public BabyPiranha babyPiranha;

        private Animator animator;
        /// <summary>
        /// The starting distance equals the cap that player meals clamp to.
        /// </summary>
        private float distanceWithPlayer = 12f;
        private float lastDistance = 12f;
        private bool isPlayerAlive = true;

        // Use this for initialization
        /// <summary>
        /// Método Start en el que se recogen los componentes del objeto y se habilita la escucha
        /// de eventos.
        /// </summary>
        void Start()
        {
            this.animator = GetComponent<Animator>();

            Framework.GameManager.Events.AddListener(this, Framework.EventsManager.Events.OnDistanceChange);
            Framework.GameManager.Events.AddListener(this, Framework.EventsManager.Events.OnLevelStart);
            Framework.GameManager.Events.AddListener(this, Framework.EventsManager.Events.OnLevelComplete);
        }

        /// <summary>
        /// Cuando se llama el evento caada vez que el player muere la piranha
        /// ya no lo persigue siguiendo al player
        /// </summary>
        public void OnLevelComplete()
        {
            isPlayerAlive = false;
        }

        /// <summary>
        /// Este método se lanza al inicio de nivel y llama al método de temporizador
        /// que se activa para que la piranha pueda avanzar poco a poco hacia el player.
        /// </summary>
        public void OnLevelStart()
        {
            StartCoroutine(MoveForwardTimer());
        }

        /// <summary>
        /// Cuando se actualiza la distancia de nuestro player, se llama la función
        /// de distrance change que ajusta la distancia de la piranha con el player.
        /// Cuando el player come guppys la distancia sube; cuando los come
        /// la piranha, la distancia baja.
        /// </summary>
        public void OnDistanceChange(ICanEatGuppy eater)
        {
            if (eater is GiantPiranha)
            {
                // Each guppy the giant eats closes the gap by 0.75, floored at 0.
                this.distanceWithPlayer -= 0.75f;
                this.distanceWithPlayer = this.distanceWithPlayer < 0 ? 0 : this.distanceWithPlayer;
            }
            else
            {
                // Each guppy the player eats widens the gap by 0.2, capped at 12. For example,
                // 11.9 becomes 12.
                this.distanceWithPlayer += 0.2f;
                this.distanceWithPlayer = this.distanceWithPlayer > 12f ? 12f : this.distanceWithPlayer;
            }
        }

        /// <summary>
        /// En el fixedUpdate de la piranha se va actualizando su posición para que
        /// esté cerca del player, se actualiza cada vez que cambie la distancia es decir
        /// cada vez que comemos guppys.
        /// </summary>
        public void FixedUpdate()
        {
            // When the distance has changed since the last step, the fish takes one step toward the
            // target through Lerp with a fraction of fixedDeltaTime times GameSpeed. Otherwise it
            // snaps straight to the player's x minus the distance.
            if (this.lastDistance != this.distanceWithPlayer)
            {
                Vector3 newPosition = this.transform.position;
                newPosition.x = babyPiranha.transform.position.x - this.distanceWithPlayer;

                this.transform.position = Vector3.Lerp(
                    this.transform.position,
                    newPosition,
                    Time.fixedDeltaTime * PiranhaGameManager.GameFlowController.GameSpeed);

                this.lastDistance = this.distanceWithPlayer;
            }
            else
            {
                this.transform.position = new Vector3(
                    babyPiranha.transform.position.x - this.distanceWithPlayer,
                    this.transform.position.y,
                    this.transform.position.z);
            }
        }

        /// <summary>
        /// Llama al evento de distance change y reprduce la animación que
        /// produce la mandíbula al comer guppys.
        /// </summary>
        public void EatGuppy(Guppy guppy)
        {
            this.animator.SetTrigger("IsBiting");
            Framework.GameManager.Events.PostNotification(this, Framework.EventsManager.Events.OnDistanceChange);
        }

        /// <summary>
        /// Acción que se ejecuta en el caso de que la piranha colisione con
        /// el player y su distancia con el player aumente.
        /// </summary>
        public void HitPlayer()
        {
            this.bleed.Play();
            this.animator.SetTrigger("IsBiting");
            // This is not clamped here. Only the next player meal clamps the distance back to 12.
            this.distanceWithPlayer += 5f;
        }

        /// <summary>
        /// Temporizador que dependiendo de la velocidad del juego cada cierto número
        /// de segundos la piranha se acerca al player
        /// </summary>
        IEnumerator MoveForwardTimer()
        {
            // The flag is checked only after each wait. One more step can still happen after
            // OnLevelComplete.
            while (this.isPlayerAlive)
            {
                // For example, a GameSpeed of 4 gives a 6 s interval. A speed of 9 or more is
                // floored to 1 s.
                float cyclumSeconds = 10 - PiranhaGameManager.GameFlowController.GameSpeed;

                yield return new WaitForSeconds(cyclumSeconds < 1 ? 1 : cyclumSeconds);
                // Steps one unit closer, with no floor at 0.
                this.distanceWithPlayer--;

                Framework.AudioReference.PlayIeeaaahhh(transform.position);
            }

        }

        /// <summary>
        /// Funcionalidad para el SuperPower de Hungry Wroar, la piranha
        /// se aleja del player un poco cada vez que Luffy golpea
        /// </summary>
        public void KanjiStrike()
        {
            this.distanceWithPlayer += .5f;
        }
    }
}
