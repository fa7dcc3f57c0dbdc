/*
 * Turns outlines on for each child of a collider tagged accessible when it enters this trigger,
 * and turns them off when it leaves.
 */
using cakeslice;
using UnityEngine;

public class BluetoothRange : MonoBehaviour {

    int highlightObjectsAmount;

    void Update() {
        
    }

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag(Global.TAG_ACCESSABLE)) {
            // GetComponentsInChildren includes the collider's own transform, so an outline on the
            // root object is toggled too.
            foreach(Transform child in other.GetComponentsInChildren<Transform>()) {
                if (child.GetComponent<Outline>() != null) {
                    child.GetComponent<Outline>().enabled = true;
                }
            }
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.CompareTag(Global.TAG_ACCESSABLE)) {
            foreach (Transform child in other.GetComponentsInChildren<Transform>()) {
                if (child.GetComponent<Outline>() != null) {
                    child.GetComponent<Outline>().enabled = false;
                }
            }
        }
    }
}
