using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player controller. It handles the automatic run, steering, jumping, health, score, record,
/// deaths and restart.
/// </summary>
public class move : MonoBehaviour
{
    // Définition des variables
    public float speedOnXAxis;
    public float speedOnZAxis = 800f;
    public float forwardSpeedOnZAxis;
    public float forwardSpeedOnXAxis;
    public float gravity = 12f;

    private bool isMoving = true;
    private Vector3 newPosition;
    private int deathCount;
    private int health = 5;
    public Text healthText; 
    public Text scoreText;
    public Text recordText;
    public Text deadText;
    private float scorePerUnitDistance = 10f;
    public float stopPositionX = -445000f;
    private float previousPositionX;
    private int score;
    private int record;
    private Vector3 velocity;
    private CharacterController Cac;
    private bool gameStarted;
    private bool isGameOver;
    public AudioClip trapCollisionSound; // Son de collision avec le piège
    private AudioSource audioSource; // Composant AudioSource


    public int Health
    {
        get { return health; }

        set
        {
            // Health stays within 0..5.
            health = Mathf.Clamp(value, 0, 5);
        }
    }

    private void Start()
    {
        Cac = GetComponent<CharacterController>();
        audioSource = GetComponent<AudioSource>();
        score = 0; // Initialisation du score à 0
        // The best score persists across sessions under the "Record" key.
        record = PlayerPrefs.GetInt("Record", 0); // Chargement du record sauvegardé
        previousPositionX = transform.position.x;
        // Runs before the null checks below, so a missing scoreText throws here.
        UpdateScoreUI();
        Debug.Log("Start method called.");

        if (healthText != null)
        {
            healthText.lineSpacing = 1.3f; // Réglage de l'espacement entre les lignes
            Debug.Log("Health text line spacing set to 1.3.");
        }

        if (scoreText != null)
        {
            scoreText.lineSpacing = 23f; // Réglage de l'espacement entre les lignes
            Debug.Log("Score text line spacing set to 23.");
        }

        if (recordText != null)
        {
            recordText.lineSpacing = -2.2f; // Réglage de l'espacement entre les lignes
            Debug.Log("Record text line spacing set to -2.2.");
        }
    }

    public void SetMovementActive(bool isActive)
    {
        isMoving = isActive;
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && !gameStarted)
        {
            StartMovement();
        }

        // A click restarts the game only after death or after passing the stop line.
        if (health <= 0 || transform.position.x <= stopPositionX)
        {
            if (Input.GetMouseButtonDown(0))
            {
                RestartGame();
            }
        }

        if ((isMoving || Input.GetAxis("Horizontal") != 0) && health > 0)
        {
            // The translate uses speedOnXAxis, which has no default and is 0 unless set in the
            // Inspector.
            transform.Translate(Vector3.right * Time.deltaTime * speedOnXAxis);

            if (transform.position.x <= stopPositionX)
            {
                isMoving = false;
                // The robot stays on the stop line, where a click restarts it.
                transform.position = new Vector3(stopPositionX, transform.position.y, transform.position.z);
                speedOnZAxis = 0;
                forwardSpeedOnXAxis = 0;

                Debug.Log("Le robot a atteint la position d'arrêt.");
                // The death counter is reset when the stop line is reached.
                deathCount = 0;
            }
        }
        else
        {
            isMoving = false;
        }

        // These three movement steps run every frame, whatever the state of isMoving.
        MoveAutomatically();
        HandleJump();
        HandleMovement();

        if (!isGameOver)
        {
            UpdateScoreUI();
        }
        // The score counts distance in either X direction, at 10 points per unit: moving 2.5 units
        // in a frame gives 25 points.
        float distanceTraveledThisFrame = Mathf.Abs(transform.position.x - previousPositionX);
        // Fractions are rounded every frame, so with small steps the score can stay at zero.
        if (!isGameOver)
        {
            score += Mathf.RoundToInt(distanceTraveledThisFrame * scorePerUnitDistance);
        }

        previousPositionX = transform.position.x;

        // Mise à jour du score
        UpdateScoreUI();
    }
    public void StartMovement()
    {
        gameStarted = true;
        speedOnZAxis = 800f;
        forwardSpeedOnXAxis = 800f;
    }
    public void OnStartButtonClicked()
    {
        // Appelez la méthode StartMovement() uniquement si le jeu n'a pas encore commencé
        if (!gameStarted)
        {
            StartMovement();
        }
    }
    private void RestartGame()
    {
        Debug.Log("Restarting the game...");

        // Réinitialiser la santé
        health = 2;

        // Réinitialiser le score
        score = 0;

        // Mettre à jour la position du robot à la position souhaitée
        Vector3 newPosition = new Vector3(63f, 53f, 83);
        transform.position = newPosition;
        // The jump back is not distance run.
        previousPositionX = newPosition.x;

        // Réinitialiser d'autres variables si nécessaire
        isGameOver = false;

        // Mettre à jour l'interface utilisateur avec les valeurs réinitialisées
        UpdateScoreUI();

        // Redémarrer le jeu
        isMoving = true;
        speedOnZAxis = 800f;
        forwardSpeedOnXAxis = 800f;

        Debug.Log("Game restarted.");
    }

    private void MoveAutomatically()
    {
        Debug.Log("Moving automatically on X axis.");

        // Déplacement automatique sur l'axe X
        Vector3 moveX = transform.forward * forwardSpeedOnXAxis * Time.deltaTime;
        Cac.Move(moveX);

        // Déplacement latéral avec les touches fléchées
        float horizontalInput = Input.GetAxis("Horizontal");
        Vector3 horizontalMove = transform.right * horizontalInput * speedOnZAxis * Time.deltaTime;
        Cac.Move(horizontalMove);
    }
    private void HandleJump()
    {
        if (Cac.isGrounded)
        {
            velocity.y = 0;

            if (Input.GetButtonDown("Jump"))
            {
                // sqrt(2g*h) with h = 1, so the jump peaks one unit up.
                velocity.y = Mathf.Sqrt(2 * gravity);
            }
        }
        else
        {
            // Gravity only builds velocity.y while the robot is in the air.
            velocity.y -= gravity * Time.deltaTime;
        }
        Cac.Move(velocity * Time.deltaTime);
    }
    private void HandleMovement()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");

        Vector3 movement = new Vector3(horizontalInput, 0f, verticalInput).normalized;
        // normalized keeps diagonal input at the same speed as straight input.
        Vector3 displacement = transform.TransformDirection(movement) * forwardSpeedOnZAxis;

        Cac.Move(displacement * Time.deltaTime);
    }
    private void CollectFruit(GameObject fruit)
    {
        // collect le fruit
        Debug.Log("Collected a fruit!");
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (!collision.gameObject.CompareTag("Ground"))
        {
            // Réinitialiser la vélocité horizontale du robot lorsqu'il entre en collision avec un objet non identifié
            // Jouer le son de collision, once: a trap plays it in TriggerTrap
            if (collision.gameObject.CompareTag("trap"))
            {
                TriggerTrap(collision.gameObject);
            }
            else if (trapCollisionSound != null && audioSource != null)
            {
                audioSource.PlayOneShot(trapCollisionSound);
            }
            velocity.x = 0;
            velocity.z = 0;
        }
    }

  

    private void OnTriggerEnter(Collider other)
    {
        // Vérifier la collision avec un objet Collecte
        if (other.CompareTag("Fruit"))
        {
            CollectFruit(other.gameObject);
        }
        else if (other.CompareTag("trap"))
        {
            TriggerTrap(other.gameObject);
        }
    }
    private void TriggerTrap(GameObject trap)
        {
        // Jouer le son de collision avec le piège
        if (trapCollisionSound != null && audioSource != null)
        {
            audioSource.PlayOneShot(trapCollisionSound);

        }
        }   
    






    // Méthode pour ajouter de la santé
    public void AddHealth(int amount)
    {
        Debug.Log("Adding health: " + amount);
        Health += amount;
        Debug.Log("Current health: " + health);
    }

    // Coroutine pour augmenter la vitesse du joueur pendant une durée spécifiée
    public IEnumerator IncreaseSpeedForDuration(float multiplier, float duration)
    {
        Debug.Log("Increasing speed by " + ((multiplier - 1) * 100) + "% for " + duration + " seconds.");

        // Augmenter la vitesse
        forwardSpeedOnXAxis *= multiplier;

        // Attendre la durée spécifiée
        yield return new WaitForSeconds(duration);

        // Réinitialiser la vitesse à sa valeur initiale
        forwardSpeedOnXAxis /= multiplier;

        Debug.Log("Speed back to normal.");
    }


    private void Die()
    {
        Debug.Log("Robot is defeated!");
        deathCount++;
        Debug.Log("Number of deaths: " + deathCount);
        isMoving = false;
        speedOnZAxis = 0;
        forwardSpeedOnXAxis = 0;
    }
    public void ApplyDamage(int damage)
    {
        Debug.Log("Applying damage: " + damage);
        health -= damage;
        // Health never goes below 0, so the check below also catches overkill.
        health = Mathf.Max(health, 0); // Assurer que la santé ne devienne pas négative
        Debug.Log("Current health: " + health);

        // Changer la couleur du Cube en rouge translucide
        GetComponent<Renderer>().material.color = new Color(1f, 0f, 0f, 0.6f);

        // Every hit starts its own timer, so the first timer ends the red tint even if more hits
        // came later.
        StartCoroutine(ResetColorAfterDelay(3f));
        

        // Si la santé est inférieure ou égale à zéro, gestion de la défaite du robot
        if (health <= 0)
        {
            Die();
        }
    }

    private IEnumerator ResetColorAfterDelay(float delay)
    {
        // Attendre le délai
        yield return new WaitForSeconds(delay);

        // Réinitialiser la couleur à sa valeur par défaut
        GetComponent<Renderer>().material.color = Color.white;
    }
   

    private void OnTriggerStay(Collider other)
    {
        Debug.Log("Trigger Stay with: " + other.gameObject.name);
    }
    private void LateUpdate()
    {
        // The labels are only refreshed when all four are assigned.
        if (healthText != null && scoreText != null && recordText != null && deadText != null)
        {
            healthText.text = "Health: " + health;
            scoreText.text = "Score: " + score;
            recordText.text = "Record: " + record;
            deadText.text = "Morts: " + deathCount;
        }

    }
 
    public void GiveHealth(int amount)
    {
        Health += amount;
    }
   
    // Méthode pour mettre à jour l'interface utilisateur du score
    private void UpdateScoreUI()
    {
        scoreText.text = "Score: " + score;
        // The record is written to PlayerPrefs the moment the score passes it, not only when the
        // game ends.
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
