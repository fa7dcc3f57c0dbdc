/*
 * Drains a charge that starts full. After each drain it either stops the game through GameManager
 * at zero or below, or broadcasts the current and maximum charge to HUD listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public class Battery : MonoBehaviour {

    public static event UnityAction<float, float> UpdateBatteryHUD;

    public float maxBatteryCharge;
    private float currentBatteryCharge;
    private GameManager gameManager;

    void Start() {
        currentBatteryCharge = maxBatteryCharge;
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
    }

    public void UpdateBatteryStatus(float decreaseAmount) {
        currentBatteryCharge -= decreaseAmount;
        // Once the charge is empty the HUD event is not raised, so the bar keeps its last positive
        // value.
        if (currentBatteryCharge <= 0) {
            gameManager.SetGameState(false);
            return;
        }
        if (UpdateBatteryHUD != null) {
            UpdateBatteryHUD(currentBatteryCharge, maxBatteryCharge);
        }
    }
}
