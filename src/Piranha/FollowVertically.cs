using UnityEngine;

namespace Piranha
{
/// <summary>
/// Copies only the followed transform's height and leaves its own horizontal position unchanged.
/// </summary>
public class FollowVertically : MonoBehaviour {

    public Transform transformToFollow;

    // Use this for initialization
    /// <summary>
    /// Método Start en el que se habilita la escuha de eventos.
    /// </summary>
    void Start()
    {
        Framework.GameManager.Events.AddListener(this, Framework.EventsManager.Events.OnLevelStart);
        Framework.GameManager.Events.AddListener(this, Framework.EventsManager.Events.OnLevelComplete);
    }

	void FixedUpdate () 
    {
        transform.position = new Vector2(transform.position.x, transformToFollow.position.y);
	}


    /// <summary>
    /// Registered as a listener in Start. Both handlers are left empty.
    /// </summary>
    public void OnLevelStart()
    {
    }

    public void OnLevelComplete()
    {
    }
}
}
