/*
 * Spins its object 0.7 degrees about its local up axis every frame, so higher frame rates spin
 * faster.
 */
using UnityEngine;

public class RotationEnemy : MonoBehaviour
{
    
    private float rotationSpeed;
    private Transform enemy;

    void Start()
    {
        rotationSpeed = 0.1f;
        enemy = GetComponent<Transform>();
    }

    void Update()
    {
        enemy.transform.Rotate(Vector3.up, 0.7f);
    }
}
