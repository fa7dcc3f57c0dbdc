using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Announces a router that starts infected, so the quest counts it at scene start.
/// </summary>
public class RouterInfected : MonoBehaviour
{
    public static event UnityAction<GameObject> RouterInfect;

    // Start is called before the first frame update
    void Start()
    {
        // Listeners subscribed after Start miss this event.
        if(RouterInfect != null) 
        {
            RouterInfect(this.gameObject);
        }
    }
}
