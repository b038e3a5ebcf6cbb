using UnityEngine;

/// <summary>
/// Heals the player by 2 on contact and then destroys itself.
/// </summary>
public class OrangeScript : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        // Vérifier si l'objet qui entre en collision est le joueur
        if (other.CompareTag("Player"))
        {
            // Récupérer le script du joueur
            move player = other.GetComponent<move>();

            // Vérifier si le script a été trouvé
            if (player != null)
            {
                // Donner de la santé au joueur
                player.GiveHealth(2);

                // Détruire l'orange
                Destroy(gameObject);
            }
        }
    }
}
