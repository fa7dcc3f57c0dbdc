/*
 * Shows the battery level as an image fill, listening to Battery's static event only while
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BatteryHUD : MonoBehaviour {
    [SerializeField]
    private Image batteryContent;

    public void setBatteryBarValues(float currentBattery, float maxBattery) {
        // With 40 of 100 charge the bar is 0.4 full.
        batteryContent.fillAmount = currentBattery / maxBattery;
    }

    private void OnEnable() {
        Battery.UpdateBatteryHUD += setBatteryBarValues;
    }

    private void OnDisable() {
        Battery.UpdateBatteryHUD -= setBatteryBarValues;
    }
}
