/*
 * On each interaction outside a 0.1-second cooldown, pushes the rigidbody along camera forward
 * plus up with impulse 5 and drains 20 charge. A coroutine plays "Cleaner" and holds the cooldown
 * flag.
 */
using System.Collections;
using UnityEngine;

public class CleanerPlayer : InteractableObject {

    private bool isVibrationRoutineRunning;
    private float forwardForce = 5;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        if (!isVibrationRoutineRunning) {
            // Forward and up are orthogonal unit axes, so the impulse has length 5·√2 ≈ 7.07,
            // pointing 45 degrees above the view.
            rb.AddForce((cameraTrans.forward + cameraTrans.up) * forwardForce, ForceMode.Impulse);
            battery.UpdateBatteryStatus(20f);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) {
        isVibrationRoutineRunning = true;
        
        AudioManager.instance.Play("Cleaner");

        yield return new WaitForSeconds(0.1f);
        isVibrationRoutineRunning = false;
    }
}
