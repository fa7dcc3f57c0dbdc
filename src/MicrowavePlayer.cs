/*
 * Microwave body's interaction: it launches the body along the rig camera's view, tilted slightly
 * upward, passes 25 to the battery and plays a sound, ignoring further presses for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MicrowavePlayer : InteractableObject
{
    private bool isVibrationRoutineRunning;

    private float forwardForce = 4.5f;

    

    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery)
    {
        if(!isCameraTransSet)
        {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        if (!isVibrationRoutineRunning)
        {
            // VelocityChange ignores mass; with a level camera the change is 4.5 forward and 0.9
            // up.
            rb.AddForce((cameraTrans.forward + (cameraTrans.up * .2f)) * forwardForce, ForceMode.VelocityChange);
            battery.UpdateBatteryStatus(25);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) 
    {
        isVibrationRoutineRunning = true;
        AudioManager.instance.Play("Microwave");
        yield return new WaitForSeconds(1f);
        isVibrationRoutineRunning = false;
    }
}
