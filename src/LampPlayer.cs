/*
 * On each interaction outside a one-second cooldown, pushes the rigidbody along camera forward
 * plus up with impulse 7 and drains 20 charge. Unlike the other launch variants, it plays no
 * sound.
 */
using System.Collections;
using UnityEngine;

public class LampPlayer : InteractableObject {

    private bool isVibrationRoutineRunning;
    private float forwardForce = 7;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        if (!isVibrationRoutineRunning) {
            // Forward and up are orthogonal unit axes, so impulse 7 gives a push of length about
            // 9.9.
            rb.AddForce((cameraTrans.forward + cameraTrans.up) * forwardForce, ForceMode.Impulse);
            battery.UpdateBatteryStatus(20f);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) {
        isVibrationRoutineRunning = true;
        yield return new WaitForSeconds(1);
        isVibrationRoutineRunning = false;
    }
}
