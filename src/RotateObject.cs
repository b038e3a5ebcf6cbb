using UnityEngine;

/// <summary>
/// Spins the object around Y, but only when it is tagged Respawn or Finish.
/// </summary>
public class RotateObject : MonoBehaviour
{
    public float rotationSpeed = 50f; // Vitesse de rotation

    void Update()
    {
        // Vérifier si l'objet a le tag "Respawn" ou "Finish"
        if (gameObject.CompareTag("Respawn") || gameObject.CompareTag("Finish"))
        {
            // Effectuer la rotation autour de l'axe y (axe vertical)
            transform.Rotate(Vector3.up, rotationSpeed * Time.deltaTime);
        }
    }
}
