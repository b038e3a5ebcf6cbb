using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trap trigger: deals 1 damage and swaps the robot's materials to red for a short time.
/// </summary>
public class TrapScript : MonoBehaviour
{
    public float colorResetDelay = 2.5f;
    public Material redTransparentMaterial; // Matériau rouge translucide

    private Renderer[] robotRenderers; // Les renderers du robot
    private Material[] originalMaterials; // Les matériaux originaux des renderers du robot

    private void Start()
    {
        // Trouver le GameObject du robot
        GameObject robot = GameObject.FindGameObjectWithTag("Player");

        if (robot != null)
        {
            // Stocker les renderers du robot
            robotRenderers = robot.GetComponentsInChildren<Renderer>();

            // Stocker les matériaux originaux des renderers du robot
            originalMaterials = new Material[robotRenderers.Length];
            for (int i = 0; i < robotRenderers.Length; i++)
            {
                // .material gives each renderer its own instance, and every trap stores its own
                // copy of the originals.
                originalMaterials[i] = robotRenderers[i].material;
            }
        }
        else
        {
            Debug.LogWarning("Player GameObject not found.");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Player touched the trap.");
            move player = other.GetComponent<move>();
            if (player != null)
            {
                // Damage is applied on each entry into the trigger.
                player.ApplyDamage(1);
            }

            if (robotRenderers != null && robotRenderers.Length > 0)
            {
                // Changer la couleur du robot en rouge translucide
                foreach (Renderer renderer in robotRenderers)
                {
                    // Without a red material assigned, this sets the materials to null.
                    renderer.material = redTransparentMaterial;
                }

                // Réinitialiser la couleur au bout d'un certain délai
               StartCoroutine(ResetColorAfterDelay(colorResetDelay));
            }
        }
    }

    private IEnumerator ResetColorAfterDelay(float delay)
    {
        // Attendre le délai
        yield return new WaitForSeconds(delay);

        // Réinitialiser la couleur à ses valeurs par défaut
        if (robotRenderers != null && robotRenderers.Length > 0)
        {
            for (int i = 0; i < robotRenderers.Length; i++)
            {
                // Renderers that had no material at start are left as they are.
                if (originalMaterials[i] != null)
                {
                    robotRenderers[i].material = originalMaterials[i];
                }
            }
        }
    }
}
