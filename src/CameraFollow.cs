/*
 * Moves the rig to the target's position after each frame's updates. ResetPosition copies a given
 * transform's local pose onto the first child.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    public Transform target;
    private Quaternion initRotation;

    private void LateUpdate() {
        transform.position = target.position;
    }

    public void ResetPosition(Transform initTransform) {
        transform.GetChild(0).localPosition = initTransform.localPosition;
        transform.GetChild(0).localRotation = initTransform.localRotation;
    }
}
