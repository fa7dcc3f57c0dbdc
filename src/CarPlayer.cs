/*
 * On each interaction outside a 0.05-second cooldown, pushes the rigidbody along the camera's
 * forward vector and drains 0.5 charge while playing "Rccar". Repeated calls can therefore fire at
 * most about twenty times a second.
 */
using System.Collections;
using UnityEngine;

public class CarPlayer : InteractableObject {

    private bool isVibrationRoutineRunning;
    private float forwardForce = 8;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        if (!isVibrationRoutineRunning) {
            // With no up term, the impulse of 8 follows the camera's forward vector only.
            rb.AddForce((cameraTrans.forward) * forwardForce, ForceMode.Impulse);
            battery.UpdateBatteryStatus(0.5f);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) {
        isVibrationRoutineRunning = true;
        
        AudioManager.instance.Play("Rccar");
        
        yield return new WaitForSeconds(0.05f);
        isVibrationRoutineRunning = false;
    }
}
