using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Frame-based score: +1 per frame, so the score depends on frame rate.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public Text scoreText;
    public Text recordText;
    private int score;
    private int record;
    private bool isGameOver;

    void Start()
    {
        score = 0; // Initialisation du score à 0
        // Uses the same "Record" key as move, so both scripts write the same saved best score.
        record = PlayerPrefs.GetInt("Record", 0); // Chargement du record sauvegardé
        UpdateScoreUI();
    }

    void Update()
    {
        // GameOver stops counting, and nothing in this class resumes it.
        if (!isGameOver)
        {
            // Incrémentez le score à chaque frame
            score++;

            // Mettez à jour le texte du score
            UpdateScoreUI();
        }
    }

    // Méthode pour mettre à jour l'interface utilisateur du score
    void UpdateScoreUI()
    {
        scoreText.text = "Score: " + score;
        if (score > record)
        {
            record = score;
            PlayerPrefs.SetInt("Record", record);
            recordText.text = "Record: " + record;
        }

    }

    public void GameOver()
    {
        isGameOver = true;
        Debug.Log("Game Over. Final Score: " + score);
    }
}
