/*
 * Toaster body's interaction: it launches the body along the rig camera's view with a stronger
 * upward tilt than the microwave, passes 20 to the battery and plays a sound, ignoring presses for
 * one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToasterPlayer : InteractableObject
{
    private bool isVibrationRoutineRunning;

    private float forwardForce = 5f;

    
    public override void DoObjectInteraction(Rigidbody rb, Animator anim, Battery battery)
    {
        if(!isCameraTransSet)
        {
            cameraTrans = transform.parent.GetComponentInChildren<Camera>().transform;
            isCameraTransSet = true;
        }

        if (!isVibrationRoutineRunning)
        {
            // With a level camera the velocity change is 5 forward and 2.5 up, regardless of mass.
            rb.AddForce((cameraTrans.forward + (cameraTrans.up * .5f)) * forwardForce, ForceMode.VelocityChange);
            battery.UpdateBatteryStatus(20);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) 
    {
        isVibrationRoutineRunning = true;
        AudioManager.instance.Play("Toaster");
        yield return new WaitForSeconds(1f);
        isVibrationRoutineRunning = false;
    }
}
