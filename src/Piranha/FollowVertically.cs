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
        Framework.GameManager.Events.AddListener(this, Framework.EventsManager.Events.OnLevelComplete);
    }

	void FixedUpdate () 
    {
        transform.position = new Vector2(transform.position.x, transformToFollow.position.y);
	}


    /// <summary>
    /// Both handlers are left empty. OnLevelStart is not registered: an event reaches every
    /// component of the object, so it would start the giant's timer a second time.
    /// </summary>
    public void OnLevelStart()
    {
    }

    public void OnLevelComplete()
    {
    }
}
}
