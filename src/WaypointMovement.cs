/*
 * Moves the object through the points in order at 10 units per second, advancing once within one
 * unit of the current point. After the last point it stops and destroys both models of its
 * InteractableObject.
 */
using UnityEngine;
public class WaypointMovement : MonoBehaviour {

    public Transform[] points;
    public MeshRenderer refObject;
    private int destPoint = 0;
    private InteractableObject interactableObject;
    private float travelSpeed = 10;
    private bool isMoving = true;

    void Start() {
        interactableObject = GetComponent<InteractableObject>();
        refObject.enabled = true;
    }
    void Update() {
        if (isMoving) {
            transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, travelSpeed * Time.deltaTime);
            if(Vector3.Distance(points[destPoint].position, transform.position) < 1) {
                GotoNextPoint();
            }
        }
    }
    void GotoNextPoint() {
        destPoint++;
        // With three points, destPoint reaches 3 after the last arrival, which stops movement
        // before Update can index past the array.
        if (destPoint == points.Length) {
            isMoving = false;
            Destroy(interactableObject.possessedObject);
            Destroy(interactableObject.normalObject);
        }
    }
}
