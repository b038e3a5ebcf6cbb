using UnityEngine;

/// <summary>
/// Physics-driven runner: constant forward push plus steering force.
/// </summary>
[RequireComponent(typeof(Rigidbody))]
public class CodeRobot : MonoBehaviour
{
    public float forwardSpeed = 5.0f;
    public float lateralSpeed = 2.0f;

    private Rigidbody rb;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        // Frozen rotation keeps transform.forward and transform.right fixed, so the forces keep
        // their direction.
        rb.freezeRotation = true; // Empêche le robot de tourner sur lui-même
    }

    private void FixedUpdate()
    {
        // Avancer automatiquement
        rb.AddForce(transform.forward * forwardSpeed);

        // Déplacement latéral avec les touches fléchées gauche et droite
        float horizontalMovement = Input.GetAxis("Horizontal");
        // Forces accumulate, so speed keeps growing unless drag or collisions hold it back.
        rb.AddForce(transform.right * horizontalMovement * lateralSpeed);
    }
}
