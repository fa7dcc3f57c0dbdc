/*
 * Toothbrush body's interaction: it launches the body steeply along the rig camera's view, passes
 * 20 to the battery and holds the isDoingAction animation flag for one second, ignoring presses
 * meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToothbrushPlayer : InteractableObject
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

        // The coroutine runs up to its first yield inside StartCoroutine, so the flag is already
        // set before this method returns.
        if (!isVibrationRoutineRunning)
        {
            // Forward plus full up, times 5: a level camera gives 5 forward and 5 up, a 45-degree
            // launch.
            rb.AddForce((cameraTrans.forward + cameraTrans.up) * forwardForce, ForceMode.VelocityChange);
            battery.UpdateBatteryStatus(20);
            StartCoroutine(StartVibration(anim));
        }
    }

    private IEnumerator StartVibration(Animator anim) 
    {
        isVibrationRoutineRunning =  true;
        anim.SetBool(Global.ANIM_IS_DOING_ACTION, true);
        yield return new WaitForSeconds(1f);
        anim.SetBool(Global.ANIM_IS_DOING_ACTION, false); 
        isVibrationRoutineRunning = false;
    }
}
