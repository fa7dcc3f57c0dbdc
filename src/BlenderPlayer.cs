/*
 * On each interaction outside a one-second cooldown, pushes the rigidbody along the camera's
 * forward plus up with impulse 5 and drains 20 charge. A coroutine plays "Mixer" and holds the
 * cooldown flag.
 */
using System.Collections;
using UnityEngine;
public class BlenderPlayer : InteractableObject {
    
    private bool isVibrationRoutineRunning;
    private float forwardForce = 5;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
            // The camera lookup runs once and is cached in the base fields.
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        if (!isVibrationRoutineRunning) {
            rb.AddForce((cameraTrans.forward + cameraTrans.up) * forwardForce, ForceMode.Impulse);
            battery.UpdateBatteryStatus(20f);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) {
        isVibrationRoutineRunning = true;
        
        AudioManager.instance.Play("Mixer");

        yield return new WaitForSeconds(1);
        isVibrationRoutineRunning = false;
    }
}
