/*
 * Its Start and Update hooks are empty, so attaching it changes nothing.
 */
using UnityEngine;

public class InitCameraValues : MonoBehaviour {

    void Start() {
        
    }

    void Update() {
        
    }
}
