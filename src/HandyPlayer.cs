/*
 * On each interaction outside a one-second cooldown, pushes the rigidbody along camera forward
 * plus up with impulse 3, drains 20 charge and plays "Phone". The coroutine also holds the
 * animator's action flag true for that second.
 */
using System.Collections;
using UnityEngine;

public class HandyPlayer : InteractableObject {

    private bool isVibrationRoutineRunning;
    private float forwardForce = 3;

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery) {
        if (!isCameraTransSet) {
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
        // The animator passed in by the caller is set here and cleared after the wait, so its
        // state follows the cooldown.
        anim.SetBool(Global.ANIM_IS_DOING_ACTION, true);
        
        AudioManager.instance.Play("Phone");

        yield return new WaitForSeconds(1);
        anim.SetBool(Global.ANIM_IS_DOING_ACTION, false);
        isVibrationRoutineRunning = false;
    }
}
