using UnityEngine;

/// <summary>
/// Spawns a row of lines at start and fills each child slot of a line with a trap, an orange or a
/// banana.
/// </summary>
public class LineGenerator : MonoBehaviour
{
    public GameObject linePrefab;  // Ligne (vide)
    public GameObject trapPrefab;  // Piège
    public GameObject orangePrefab;  // Orange
    public GameObject bananaPrefab;  // Banane

    public int numberOfLines = 5;  // Nombre de lignes initiales à instancier
    public float lineSpacing = 30f;  // Espacement entre les lignes

    private float x;
    private float y;
    private float z;

    /// <summary>
    /// These are static, so every generator shares them and the last one to start sets them.
    /// </summary>
    public static float trapProbability;  // Probabilité de générer un piège
    public static float orangeProbability;  // Probabilité de générer une orange
    public static float bananaProbability;  // Probabilité de générer une banane

    void Start()
    {
        InitializeProbabilities();  // Initialisation des probabilités
        GenerateLines();  // Génération des lignes
    }

    void InitializeProbabilities()
    {
        // Définition des probabilités pour générer des objets
        trapProbability = 0.9f;
        // The three values add to 1: 90% trap, 5% orange, and the rest banana.
        orangeProbability = 0.05f;
        bananaProbability = 0.05f;
    }

    void GenerateLines()
    {
        // Affichage d'un log pour vérifier que la méthode Start est appelée
        Debug.Log("La méthode Start est appelée.");

        // Génération des lignes à une position fixe
        for (int i = 0; i < numberOfLines; i++)
        {
            // Lines go toward negative X, 30 units apart: with 5 lines, x is 0, -30, -60, -90,
            // -120.
            Vector3 spawnPos = new Vector3(-i * lineSpacing, 50f, 0f); // Position fixe
            Debug.Log("Rangée instanciée à la position : " + spawnPos);

            // Instanciation de la ligne à la position fixe
            GameObject line = Instantiate(linePrefab, spawnPos, Quaternion.identity);

            // Affichage a position spawn
            Debug.Log("Rangée instanciée à la position : " + line.transform.position);

            // Génération des objets (pièges, oranges, bananes) sur la ligne
            GenerateObjectsOnLine(line.transform);
        }
    }

    void GenerateObjectsOnLine(Transform line)
    {
        // Parcourt de chaque sous-élément (ou noeud) de la ligne
        foreach (Transform child in line)
        {
            // Choix aléatoire d'un objet à instancier (piège, orange ou banane)
            float prob = Random.value;

            // One draw, compared with running totals: below 0.9 is a trap, 0.9 to 0.95 an orange,
            // and anything else a banana.
            if (prob < trapProbability)
            {
                InstantiateTrap(child.position);  // Instanciation d'un piège à la position du noeud
            }
            else if (prob < trapProbability + orangeProbability)
            {
                InstantiateOrange(child.position);  // Instanciation d'une orange à la position du noeud
            }
            else
            {
                InstantiateBanana(child.position);  // Instanciation d'une banane à la position du noeud
            }
        }
    }

    void InstantiateTrap(Vector3 position)
    {
        // Instancie un piège à la position spécifiée
        GameObject trap = Instantiate(trapPrefab, position, Quaternion.identity);
        // The scale is hard-set after spawning, replacing the prefab's own scale.
        trap.transform.localScale = new Vector3(1000f, 1000f, 1000f); // Modifier la taille du piège
    }

    void InstantiateOrange(Vector3 position)
    {
        // Instancie une orange à la position spécifiée
        GameObject orange = Instantiate(orangePrefab, position, Quaternion.identity);
        orange.transform.localScale = new Vector3(1000f, 1000f, 1000f); // Modifier la taille de l'orange
    }

    void InstantiateBanana(Vector3 position)
    {
        // Instancie une banane à la position spécifiée
        GameObject banana = Instantiate(bananaPrefab, position, Quaternion.identity);
        banana.transform.localScale = new Vector3(1000f, 1000f, 1000f); // Modifier la taille de la banane
    }
}
