using UnityEngine;

/// <summary>
/// Swings both feet around their local Y axis in opposite directions to fake walking.
/// </summary>
public class FootMovement : MonoBehaviour
{
    public float rotationSpeed = 120f; // Vitesse de rotation en degrés/seconde
    public float rotationRange = 25f; // Amplitude de rotation maximale

    public Transform leftFoot; // Référence au pied gauche
    public Transform rightFoot; // Référence au pied droit

    private Quaternion leftFootInitialRotation; // Rotation initiale du pied gauche
    private Quaternion rightFootInitialRotation; // Rotation initiale du pied droit

    private void Start()
    {
        // Both feet must be assigned before Start, or these lines throw.
        leftFootInitialRotation = leftFoot.localRotation;
        rightFootInitialRotation = rightFoot.localRotation;
    }

    private void Update()
    {
        RotateFoot(leftFoot, false); // Rotation du pied gauche
        RotateFoot(rightFoot, true); // Rotation du pied droit en sens inverse
    }

    private void RotateFoot(Transform foot, bool reverseRotation)
    {
        // Calcul de l'angle de rotation
        float rotation = Mathf.PingPong(Time.time * rotationSpeed, rotationRange * 2) - rotationRange;

        // Inverser la rotation pour le pied droit si nécessaire
        if (reverseRotation)
        {
            // Mirrors the left foot so the feet are always in opposite phase.
            rotation *= -1;
        }

        // Rotation initiale du pied concerné
        Quaternion initialRotation = reverseRotation ? rightFootInitialRotation : leftFootInitialRotation;

        // Application de la nouvelle rotation
        foot.localRotation = initialRotation * Quaternion.Euler(0, rotation, 0);
    }
}
