/*
 * On each interaction outside a one-second cooldown, pushes the rigidbody along camera forward
 * plus up with impulse 5, drains 20 charge and plays "Laptop". A coroutine flag enforces the
 * cooldown.
 */
using System.Collections;
using UnityEngine;

public class LaptopPlayer : InteractableObject {

    private bool isVibrationRoutineRunning;
    private float forwardForce = 5;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        // StartCoroutine runs up to the first yield immediately, so the flag is already set and a
        // second call in the same frame is blocked.
        if (!isVibrationRoutineRunning) {
            rb.AddForce((cameraTrans.forward + cameraTrans.up) * forwardForce, ForceMode.Impulse);
            battery.UpdateBatteryStatus(20f);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) {
        isVibrationRoutineRunning = true;
        
        AudioManager.instance.Play("Laptop");

        yield return new WaitForSeconds(1);
        isVibrationRoutineRunning = false;
    }
}
