/*
 * Base for possessable objects. Subclasses implement the interaction using the player's rigidbody,
 * animator and battery, and share a cached camera transform with its set flag.
 * DisplayPossessedObject swaps between the possessed and normal models.
 */
using cakeslice;
using UnityEngine;

public abstract class InteractableObject : MonoBehaviour {

    [HideInInspector]
    public Transform cameraTrans;
    [HideInInspector]
    public bool isCameraTransSet;
    public GameObject possessedObject;
    public GameObject normalObject;

    public abstract void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery);

    public virtual void DisplayPossessedObject(bool isPossessed, bool isFastTraveling) {
        // The possessed branch requires both models to be assigned. The other branch skips
        // whichever model is null and turns off every outline under the normal model's parent.
        if (isPossessed && !isFastTraveling) {
            possessedObject.SetActive(true);
            normalObject.SetActive(false);
        }
        else {
            if (possessedObject != null) {
                possessedObject.SetActive(false);
            }
            if (normalObject != null) {
                normalObject.SetActive(true);

                foreach (Transform child in normalObject.transform.parent.GetComponentsInChildren<Transform>()) {
                    if (child.GetComponent<Outline>() != null) {
                        child.GetComponent<Outline>().enabled = false;
                    }
                }
            }
        }        
    }
}
