using UnityEngine;

/// <summary>
/// Placeholder that replaces itself at start with a randomly chosen trap, orange or banana.
/// </summary>
public class Fruit : MonoBehaviour
{
    public float replaceProbability = 1.0f; // Probabilité de remplacement des objets

    public GameObject orangePrefab;
    public GameObject trapPrefab;
    public GameObject bananaPrefab;

    private void Start()
    {
        // Vérification si l'objet est actif et que le comportement est activé
        if (gameObject.activeInHierarchy && enabled && Random.value < replaceProbability)
        {
            ReplaceFruit();
        }
    }

    void ReplaceFruit()
    {
        // Valeur aléatoire pour déterminer l'objet à faire apparaître
        float randomValue = Random.value;

        GameObject objectToSpawn = null; // Objet à instancier
        Vector3 scale = Vector3.one; // Facteur de scaling
        Vector3 rotation = Vector3.zero; // Rotation de l'objet

        float yValue = 20f; // Valeur de y pour l'objet

        float minX = 1950f; // Nouvelle valeur minimale pour la composante x
        float maxX = 445000f; // Nouvelle valeur maximale pour la composante x

        float minZ = -186f; // Nouvelle valeur minimale pour la composante z
        float maxZ = 232f; // Nouvelle valeur maximale pour la composante z

        // The limits are negated, so x falls between -445000 and -1950, the same negative X range
        // as the run.
        float randomX = Random.Range(-minX, -maxX); // Nouvelle valeur de traduction en x
        // z falls between -232 and 186.
        float randomZ = Random.Range(-minZ, -maxZ); // Nouvelle valeur de traduction en z

        // Choix de l'objet selon la valeur aléatoire
        if (randomValue >= 0f && randomValue < 0.01f)
        {
            objectToSpawn = orangePrefab;
            scale = new Vector3(250, 250, 250);
        }
        else if (randomValue >= 0.01f && randomValue < 0.99f)
        {
            objectToSpawn = trapPrefab;
            scale = new Vector3(5f, 5f, 5f);
        }
        else if (randomValue >= 0.99f && randomValue < 1.01f)
        {
            objectToSpawn = bananaPrefab;
            scale = new Vector3(300, 300, 300);
            rotation = new Vector3(-90, -90, 0);
        }

        if (objectToSpawn == orangePrefab)
        {
            // Oranges spawn at ground height and the others at y 20.
            yValue = 0f; // Modifier la valeur de l'axe y pour l'orange
        }

        Vector3 randomPosition = new Vector3(randomX, yValue, randomZ); // Position aléatoire pour l'objet

        // Instancier l'objet avec le facteur de scaling et la rotation
            GameObject spawnedObject = Instantiate(objectToSpawn, randomPosition, Quaternion.Euler(rotation));
            spawnedObject.transform.localScale = scale; // Appliquer le facteur de scaling

        // Détruire l'objet d'origine
        Destroy(gameObject);

    }
}
