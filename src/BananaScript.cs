using UnityEngine;

/// <summary>
/// Pickup that heals the player and speeds it up for a while, then hides itself.
/// </summary>
public class BananaScript : MonoBehaviour
{
    public int healthToAdd = 1; // La quantité de santé à ajouter au joueur
    public float speedMultiplier = 1.4f; // Le multiplicateur de vitesse
    public float duration = 5f; // La durée de l'augmentation de vitesse

    private void OnTriggerEnter(Collider other)
    {
        // Vérifie si le joueur est entré en collision avec la banane
        if (other.CompareTag("Player"))
        {
            // Obtient le composant du joueur
            move player = other.GetComponent<move>();
            // The banana stays active when the player has no move script, so it can be touched
            // again.
            if (player != null)
            {
                // Affiche un message de débogage
                Debug.Log("Player touched banana. Adding health and increasing speed.");

                // Ajoute la santé au joueur
                player.AddHealth(healthToAdd);

                // Augmente la vitesse du joueur pendant une durée spécifiée
                player.StartCoroutine(player.IncreaseSpeedForDuration(speedMultiplier, duration));

                // Désactive la banane
                gameObject.SetActive(false);
            }
            else
            {
                Debug.LogWarning("Player's move script not found.");
            }
        }
    }
}
