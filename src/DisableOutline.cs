/*
 * Flips the outline's enabled state once, at start.
 */
using cakeslice;
using UnityEngine;

public class DisableOutline : MonoBehaviour {

    void Start() {
        GetComponent<Outline>().enabled = !GetComponent<Outline>().enabled;
    }

    void Update() {
        
    }
}
