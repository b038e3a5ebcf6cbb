using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed world offset from the target and aims it at the target.
/// </summary>
public class CameraFollow : MonoBehaviour
{
    public Transform target;
    /// <summary>
    /// The offset is in world space, so the camera does not turn with the target.
    /// </summary>
    public Vector3 offset = new Vector3(217.5f, 67f, 0f); // Aligner la caméra sur l'axe des X

    private void Update()
    {
        if (target != null)
        {
            // Positionner la caméra par rapport au joueur
            transform.position = target.position + offset;

            // Regarder dans la même direction que le joueur
            transform.LookAt(target);
        }
    }
}
