/*
 * Provides an interaction that does nothing, along with empty Start and Update hooks.
 */
using UnityEngine;
public class LampFastTravel : InteractableObject {

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        
    }

    void Start() {
        
    }

    void Update() {
        
    }
}
