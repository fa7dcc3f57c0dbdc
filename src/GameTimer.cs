/*
 * After StartTimer is called, subtracts each frame's time from maxGameTimeInSeconds itself, with
 * no lower bound.
 */
using UnityEngine;

public class GameTimer : MonoBehaviour {

    public float maxGameTimeInSeconds;
    private float currentSeconds;
    private bool isTimerRunning;

    public void StartTimer() {
        isTimerRunning = true;
    }

    private void Start() {
        
    }

    private void Update() {
        if (isTimerRunning) {
            maxGameTimeInSeconds -= Time.deltaTime;
        }
    }
}
