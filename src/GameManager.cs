/*
 * Counts infected routers reported by two static events and passes the count to HUD listeners.
 * Each frame it loads scene 2 once the count reaches three, or quits the application once the game
 * state is set false. The object persists across scene loads, and each counted router has its
 * RouterInfected component destroyed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static event UnityAction<int, int> UpdateRouterHUD;

    private int routerInfectedAmount;
    private int maxRouter = 3;
    private bool isGameRunning = true;

    private void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void Update() {
        if (isGameRunning) {
            // Build index 2 is loaded once three routers are infected; the count then starts over,
            // so it is loaded only once.
            if (routerInfectedAmount == maxRouter) {
                SceneManager.LoadScene(2);
                routerInfectedAmount = 0;
            }
        }
        else {
            // Battery sets the state false when its charge runs out. Application.Quit has no
            // effect inside the editor.
            Application.Quit();
        }
    }

    private void AddInfectedRouter(GameObject infectedRouter) {
        routerInfectedAmount++;
        Destroy(infectedRouter.GetComponent<RouterInfected>());
        
        if(UpdateRouterHUD != null) {
            UpdateRouterHUD(routerInfectedAmount, maxRouter);
        }
    }

    public void SetGameState(bool state) {
        isGameRunning = state;
    }

    private void OnEnable() {
        RouterInfected.RouterInfect += AddInfectedRouter;
        PlayerRouter.RouterInfect += AddInfectedRouter;
    }

    private void OnDisable() {
        RouterInfected.RouterInfect -= AddInfectedRouter;
        PlayerRouter.RouterInfect -= AddInfectedRouter;
    }
}
