using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene with the real scripts and their Inspector values, as Unity would load it.
/// Art is a blank placeholder: a box.
/// </summary>
public class GameScene
{
    public GameObject robot;
    public move move;
    public StartButton startButton;
    public ScoreManager scoreManager;

    // A new scene, as when the program starts.
    public static GameScene Build()
    {
        Engine.Reset();
        GameScene scene = new GameScene();

        // Ahead of the robot, so that the robot's record is the last one saved in a frame.
        scene.scoreManager = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        scene.scoreManager.scoreText = Label("FrameScore");
        scene.scoreManager.recordText = Label("FrameRecord");

        GameObject trap = Pickup("Trap", "trap");
        trap.AddComponent<TrapScript>().redTransparentMaterial = new Material { color = new Color(1f, 0f, 0f, 0.5f) };
        GameObject orange = Pickup("Orange", "Respawn");
        orange.AddComponent<OrangeScript>();
        orange.AddComponent<RotateObject>();
        GameObject banana = Pickup("Banana", "Finish");
        banana.AddComponent<BananaScript>();
        banana.AddComponent<RotateObject>();

        // A row of slots across the track.
        GameObject line = new GameObject("Line");
        for (int i = -2; i <= 2; i++)
        {
            Child(line, "Slot", new Vector3(0f, 0f, i * 75f));
        }
        Engine.Prefab(line);

        Fruit fruit = new GameObject("Fruit").AddComponent<Fruit>();
        fruit.trapPrefab = trap;
        fruit.orangePrefab = orange;
        fruit.bananaPrefab = banana;
        LineGenerator generator = new GameObject("LineGenerator").AddComponent<LineGenerator>();
        generator.linePrefab = line;
        generator.trapPrefab = trap;
        generator.orangePrefab = orange;
        generator.bananaPrefab = banana;

        // The robot faces -X and waits for the start.
        scene.robot = new GameObject("Robot") { tag = "Player" };
        scene.robot.transform.position = new Vector3(63f, 53f, 83f);
        scene.robot.transform.localRotation = Quaternion.Euler(0f, -90f, 0f);
        scene.robot.transform.localScale = new Vector3(5f, 5f, 5f);
        scene.robot.AddComponent<CharacterController>();
        scene.robot.AddComponent<AudioSource>();
        scene.robot.AddComponent<Renderer>().material = new Material();
        scene.move = scene.robot.AddComponent<move>();
        scene.move.healthText = Label("Health");
        scene.move.scoreText = Label("Score");
        scene.move.recordText = Label("Record");
        scene.move.deadText = Label("Deaths");
        scene.move.trapCollisionSound = new AudioClip { name = "trap" };
        scene.move.forwardSpeedOnZAxis = 300f;
        FootMovement feet = scene.robot.AddComponent<FootMovement>();
        feet.leftFoot = Child(scene.robot, "LeftFoot", new Vector3(-0.3f, -1f, 0f));
        feet.rightFoot = Child(scene.robot, "RightFoot", new Vector3(0.3f, -1f, 0f));

        new GameObject("Main Camera").AddComponent<CameraFollow>().target = scene.robot.transform;
        scene.startButton = new GameObject("StartButton").AddComponent<StartButton>();
        scene.startButton.robotGameObject = scene.robot;
        new GameObject("Music").AddComponent<AudioManager>().backgroundMusic = new AudioClip { name = "music" };

        // Two more robots, off the track.
        new GameObject("CodeRobot").AddComponent<CodeRobot>().transform.position = new Vector3(0f, 0f, 1000f);
        GameObject tank = new GameObject("TankRobot");
        tank.transform.position = new Vector3(0f, 0f, -1000f);
        tank.AddComponent<CharacterController>();
        tank.AddComponent<déplacement>();
        return scene;
    }

    // A trigger box, tagged, that the scene holds only to copy.
    static GameObject Pickup(string name, string tag)
    {
        GameObject pickup = new GameObject(name) { tag = tag };
        BoxCollider box = pickup.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(0.02f, 0.1f, 0.02f);
        Engine.Prefab(pickup);
        return pickup;
    }

    static Transform Child(GameObject parent, string name, Vector3 localPosition)
    {
        Transform child = new GameObject(name).transform;
        child.parent = parent.transform;
        child.localPosition = localPosition;
        return child;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();
}
