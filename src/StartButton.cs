using UnityEngine;

/// <summary>
/// Forwards a UI button click to the robot's move script.
/// </summary>
public class StartButton : MonoBehaviour
{
    public GameObject robotGameObject; // Le GameObject du robot
    public move move; // Référence au script du robot

    public void OnButtonClick()
    {
        if (move != null)
        {
            // move ignores the call once the game has started, so repeated clicks do nothing.
            move.OnStartButtonClicked(); // Appel de la nouvelle méthode pour démarrer le mouvement du robot
        }
        else
        {
            Debug.LogWarning("Le script du robot n'est pas attaché au bouton de démarrage.");
        }
    }

    private void Start()
    {
        if (robotGameObject != null)
        {
            // This replaces any move reference set in the Inspector whenever a robot object is
            // assigned.
            move = robotGameObject.GetComponent<move>(); // Récupération du script de mouvement du robot depuis le GameObject spécifié
            if (move == null)
            {
                Debug.LogWarning("Le GameObject du robot ne possède pas de script de mouvement attaché.");
            }
        }
        else
        {
            Debug.LogWarning("Aucun GameObject de robot n'est défini pour le bouton de démarrage.");
        }
    }
}
