/*
 * Moves an NPC around a looping list of patrol points, or toward the player, following flags that
 * the child LineOfSight sets each frame. Patrol uses movementSpeed; chasing uses a fixed 4.5 units
 * per second and quits the application within one unit of the player.
 */
using UnityEngine;

public class WaypointPath : MonoBehaviour
{
    LineOfSight lineOfSight;

    public Transform[] points;
    private int destPoint = 0;

    public float movementSpeed;

    private void Start()
    {
        lineOfSight = GetComponentInChildren<LineOfSight>();
    }
    
    // Update is called once per frame
    private void Update()
    {
        if (lineOfSight.patroling)
        {
            //NPC moves to patrol point
            transform.position = Vector3.MoveTowards(transform.position, points[destPoint].position, movementSpeed * Time.deltaTime);
            transform.LookAt(points[destPoint].position);

            // Switches to the next point once within 0.5 units, before the NPC exactly reaches it.
            if (Vector3.Distance(points[destPoint].position, transform.position) < 0.5f)
            {
                GotoNextPoint();
            }
        }
        else if(lineOfSight.chasing)
        {
            transform.position = Vector3.MoveTowards(transform.position, lineOfSight.playerOB.transform.position, 4.5f * Time.deltaTime);
            transform.LookAt(lineOfSight.playerOB.transform.position);
            if(Vector3.Distance(transform.position, lineOfSight.playerOB.transform.position) < 1)
            {
                Application.Quit();
            }
        }
    }
    void GotoNextPoint()
    {
        // With three points the index runs 0, 1, 2, then reaches 3, which equals Length and wraps
        // to 0.
        destPoint++;

        //If referencing the last patrol point then return NPC to first patrol point
        if (destPoint == points.Length)
        {
            destPoint = 0;
        }
    }
}
