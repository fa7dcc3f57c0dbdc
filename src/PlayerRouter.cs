/*
 * Router body whose interaction only caches the rig camera; UpdateQuest raises the static
 * RouterInfect event with this object and does nothing when no handler is subscribed.
 */
using UnityEngine.Events;
using UnityEngine;

public class PlayerRouter : InteractableObject
{
    public static event UnityAction<GameObject> RouterInfect;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery)
    {
        if(!isCameraTransSet)
        {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }
    }

    public void UpdateQuest() 
    {
        if(RouterInfect != null) 
        {
            RouterInfect(this.gameObject);
        }
    }
}
