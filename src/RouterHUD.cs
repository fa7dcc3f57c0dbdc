/*
 * Displays an infected-router count out of three. It counts every RouterInfect event from both
 * sources itself instead of reading GameManager's count.
 */
using UnityEngine;
using UnityEngine.UI;

public class RouterHUD : MonoBehaviour {

    private Text text;
    private int infectedRouters;

    private void Awake() {
        text = GetComponent<Text>();
        // Shows "0 / 3" at start because the counter begins at zero.
        text.text = "Router Infected: " + infectedRouters + " / " + 3;
    }

    private void SetRouterHUD(GameObject infectedRouterGO) {
        infectedRouters++;
        text.text = "Router Infected: " + infectedRouters + " / " + 3;
    }

    private void OnEnable() {
        PlayerRouter.RouterInfect += SetRouterHUD;
        RouterInfected.RouterInfect += SetRouterHUD;
    }

    private void OnDisable() {
        PlayerRouter.RouterInfect -= SetRouterHUD;
        RouterInfected.RouterInfect -= SetRouterHUD;
    }
}
