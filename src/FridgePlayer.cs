/*
 * On each interaction outside a one-second cooldown, pushes the rigidbody along camera forward
 * plus up with impulse 3, drains 30 charge and plays "Fridge". A coroutine flag enforces the
 * cooldown.
 */
using System.Collections;
using UnityEngine;

public class FridgePlayer : InteractableObject {

    private bool isVibrationRoutineRunning;
    private float forwardForce = 3;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        // Calls made during the cooldown do nothing: there is no push and no drain.
        if (!isVibrationRoutineRunning) {
            rb.AddForce((cameraTrans.forward + cameraTrans.up) * forwardForce, ForceMode.Impulse);
            battery.UpdateBatteryStatus(30f);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) {
        isVibrationRoutineRunning = true;
        
        AudioManager.instance.Play("Fridge");

        yield return new WaitForSeconds(1);
        isVibrationRoutineRunning = false;
    }
}
