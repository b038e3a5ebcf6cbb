/*
 * Tests play a game scene one frame at a time through Engine.Step, pressing keys for a frame and
 * then reading positions, the text of the HUD labels and captured console lines. The constructor
 * resets state before each test: it deletes the PlayerPrefs file, captures standard output, seeds
 * Random, builds the scene and steps its first frame. Engine.Objects, Random, the console and the
 * prefs file are shared, which is why tests run one after another. Tests that call Start again
 * within a test check what outlives a rebuild, such as the saved record.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, each played through the scene that the example builds.
public class GameTests
{
    /// <summary>
    /// Holds everything written to standard output, so tests can search it for "[sound]" lines such
    /// as the trap hit and the looping music.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    GameScene scene;

    public GameTests()
    {
        // Points PlayerPrefs at one temp file and deletes it, so a record saved by an earlier test
        // never shows up in this one.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.Delete(PlayerPrefs.path);
        System.Console.SetOut(output);
        System.Console.SetError(TextWriter.Null);
        // A fixed seed makes fruit choice and placement the same on every run; the fruit-choice
        // test reseeds for each of its own runs.
        Random.InitState(3);
        scene = Start();
    }

    // As the example starts: the scene, then its first frame.
    static GameScene Start()
    {
        GameScene started = GameScene.Build();
        // The first frame runs before any test reads state, which is why the music line is already
        // in the output.
        Engine.Step(1);
        return started;
    }

    Vector3 Robot => scene.robot.transform.position;

    /// <summary>
    /// Joins the four labels, for example "Health: 5 | Score: 0 | Record: 0 | Morts: 0", so one
    /// assertion can check them all.
    /// </summary>
    string Hud => string.Join(" | ", scene.move.healthText.text, scene.move.scoreText.text, scene.move.recordText.text, scene.move.deadText.text);

    /// <summary>
    /// First throws when no object has the name, which fails the test.
    /// </summary>
    static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);

    static float Distance(Vector3 a, Vector3 b) => ((System.Numerics.Vector3)(a - b)).Length();

    // The robot is put on the target for a frame, then back where it was for another.
    void Touch(GameObject target, GameObject toucher = null)
    {
        // The toucher defaults to the robot; other objects are passed to check that only the
        // player triggers pickups and traps.
        Transform body = (toucher ?? scene.robot).transform;
        Vector3 away = body.position;
        body.position = target.transform.position;
        // One frame on the target creates the contact, and the frame back at the old place ends
        // it, so each call is a separate touch, as the four touches in the trap test need.
        Engine.Step(1);
        body.position = away;
        Engine.Step(1);
    }

    // Off the rows of traps and fruit, a little before the stop line.
    void NearStopLine()
    {
        // At 800 units a second and 60 frames a second the robot covers 50 units in about 3.75
        // frames, so ten frames are enough to reach the line.
        scene.robot.transform.position = new Vector3(scene.move.stopPositionX + 50f, 53f, 500f);
    }

    [Fact]
    public void RobotWaitsForTheStartThenRunsAndLaterPressesChangeNothing()
    {
        Engine.Step(30);
        Assert.Equal(63f, Robot.x);
        scene.startButton.OnButtonClick();
        Engine.Step(1);
        // One frame at 60 frames a second moves 800/60, about 13.33 units, toward negative x.
        Assert.Equal(63f - 800f / 60f, Robot.x, 2);
        NearStopLine();
        Engine.Step(10);
        float stopped = Robot.x;
        scene.startButton.OnButtonClick();
        // After the stop, a click and ten frames of Space leave x unchanged.
        Engine.Step(10, KeyCode.Space);
        Assert.Equal(stopped, Robot.x);
    }

    [Fact]
    public void RobotRunsSteersAndStopsOnTheLineWhereDeathsGoBackToZero()
    {
        // Five damage empties the starting health. The click restarts with health 2 (the restart
        // test shows this), so two more damage kill again and the count reaches 2.
        scene.move.ApplyDamage(5);
        Engine.Step(1, KeyCode.Mouse0);
        scene.move.ApplyDamage(2);
        Engine.Step(1, KeyCode.Mouse0);
        Assert.EndsWith("Morts: 2", Hud);
        NearStopLine();
        Engine.Step(1, KeyCode.RightArrow);
        // The right arrow moves z by 1100/60 in one frame while x still moves by 800/60.
        Assert.Equal(500f + 1100f / 60f, Robot.z, 2);
        Assert.Equal(scene.move.stopPositionX + 50f - 800f / 60f, Robot.x, 1);
        Engine.Step(1, KeyCode.UpArrow);
        // The two frames add up to 1900/60 on x: 800/60 on the first and 1100/60 on the frame with
        // the up arrow.
        Assert.Equal(scene.move.stopPositionX + 50f - 1900f / 60f, Robot.x, 1);
        Engine.Step(20);
        // Reaching the line puts x exactly on stopPositionX and sets the death count back to zero.
        Assert.Equal(scene.move.stopPositionX, Robot.x);
        Assert.EndsWith("Morts: 0", Hud);
    }

    [Fact]
    public void JumpLiftsTheRobotAndGravityBringsItBack()
    {
        Engine.Step(200);
        Assert.Equal(0f, Robot.y);
        Engine.Step(1, KeyCode.Space);
        float top = 0f;
        for (int i = 0; i < 30; i++)
        {
            top = System.Math.Max(top, Robot.y);
            Engine.Step(1);
        }
        // The highest point over the thirty frames after the jump must be close to one unit.
        Assert.InRange(top, 0.9f, 1.1f);
        Engine.Step(30);
        Assert.Equal(0f, Robot.y);
    }

    [Fact]
    public void ScoreIsTenPointsAUnitAndTheRecordOutlivesTheProgram()
    {
        scene.robot.transform.position = new Vector3(63f, 53f, 500f);
        // Here Space starts the run instead of the start button.
        Engine.Step(60, KeyCode.Space);
        int score = int.Parse(scene.move.scoreText.text.Split(' ')[1]);
        // Ten points a unit: sixty frames at 800 a second cover about 800 units, so the score is
        // near 8000, within 30 points.
        Assert.InRange(score, 10f * (63f - Robot.x) - 30f, 10f * (63f - Robot.x) + 30f);
        Assert.Equal("Record: " + score, scene.move.recordText.text);
        scene = Start();
        // After the rebuild, health, score and deaths start over while the record is read back
        // from the prefs file.
        Assert.Equal("Health: 5 | Score: 0 | Record: " + score + " | Morts: 0", Hud);
    }

    [Fact]
    public void HudShowsFourLabels()
    {
        Assert.Equal("Health: 5 | Score: 0 | Record: 0 | Morts: 0", Hud);
    }

    [Fact]
    public void TrapsHurtTintAndSoundUntilTheRobotDiesAndStops()
    {
        GameObject trap = Engine.Objects.First(o => o.CompareTag("trap"));
        // Kept so the test can check that the same material returns to white once the tint is over
        // (181 frames, about three seconds).
        Material skin = scene.robot.GetComponent<Renderer>().material;
        Touch(trap);
        Assert.StartsWith("Health: 4", Hud);
        // The hit tints the robot with a colour whose green is zero.
        Assert.Equal(0f, scene.robot.GetComponent<Renderer>().material.color.g);
        Assert.Contains("[sound] trap", output.ToString());
        Engine.Step(181);
        Assert.Same(skin, scene.robot.GetComponent<Renderer>().material);
        Assert.Equal(Color.white, skin.color);

        scene.robot.transform.position = new Vector3(63f, 53f, 500f);
        Engine.Step(1, KeyCode.Space);
        // Health 4 goes to 0 after four more hits.
        for (int i = 0; i < 4; i++)
        {
            Touch(trap);
        }
        Assert.Equal("Health: 0", scene.move.healthText.text);
        Assert.Equal("Morts: 1", scene.move.deadText.text);
        float x = Robot.x;
        Engine.Step(10);
        // A dead robot no longer moves forward.
        Assert.Equal(x, Robot.x);
    }

    [Fact]
    public void OrangeGivesTwoHealthAndIsGone()
    {
        GameObject orange = Find("Orange(Clone)");
        scene.move.ApplyDamage(3);
        Touch(orange);
        // Health 5 minus 3 leaves 2, and the orange adds 2.
        Assert.StartsWith("Health: 4", Hud);
        Assert.DoesNotContain(orange, Engine.Objects);
    }

    [Fact]
    public void BananaGivesHealthAndSpeedForFiveSecondsThenHides()
    {
        GameObject banana = Find("Banana(Clone)");
        scene.robot.transform.position = new Vector3(63f, 53f, 500f);
        Engine.Step(1, KeyCode.Space);
        scene.move.ApplyDamage(2);
        Touch(banana);
        Assert.StartsWith("Health: 4", Hud);
        // Health 5 minus 2 leaves 3, plus 1 gives 4; the speed goes from 800 to 1120, a factor of
        // 1.4.
        Assert.Equal(1120f, scene.move.forwardSpeedOnXAxis, 2);
        Assert.False(banana.activeSelf);
        Engine.Step(300);
        // 300 frames are five seconds, after which the speed is back to 800.
        Assert.Equal(800f, scene.move.forwardSpeedOnXAxis, 2);
    }

    [Fact]
    public void ClickRestartsOnlyAfterTheStopLine()
    {
        NearStopLine();
        Engine.Step(1, KeyCode.Space);
        Engine.Step(1, KeyCode.Mouse0);
        // A click while the robot is still running before the line does not restart it.
        Assert.True(Robot.x < scene.move.stopPositionX + 30f);
        Engine.Step(10);
        Engine.Step(1, KeyCode.Mouse0);
        Assert.StartsWith("Health: 2 | Score: 133 |", Hud);
        Assert.Equal(63f - 800f / 60f, Robot.x, 2);
        // The restart gives health 2 and puts the robot back at x 63, moved one frame, and z 83.
        Assert.Equal(83f, Robot.z);
    }

    [Fact]
    public void LinesAreThirtyApartWithOnePickupOnEachSlot()
    {
        GameObject[] lines = Engine.Objects.Where(o => o.name == "Line(Clone)").ToArray();
        // Five lines, 30 units apart, going from 0 toward negative x.
        Assert.Equal(new[] { 0f, -30f, -60f, -90f, -120f }, lines.Select(l => l.transform.position.x));
        foreach (Transform slot in lines.SelectMany(l => l.transform.Cast<Transform>()))
        {
            // Each child slot of a line holds exactly one box-collider object, scaled to 1000.
            GameObject pickup = Assert.Single(Engine.Objects, o => o.GetComponent<BoxCollider>() != null && Distance(o.transform.position, slot.position) < 0.01f);
            Assert.Equal(1000f, pickup.transform.localScale.x);
        }
    }

    [Fact]
    public void FruitPlaceholderIsReplacedSomewhereOnTheTrack()
    {
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Fruit");
        // The spawned fruit is the only box-collider object smaller than the 1000 scale of the
        // line pickups.
        Vector3 spot = Engine.Objects.Single(o => o.transform.localScale.x < 1000f && o.GetComponent<Collider>() is BoxCollider).transform.position;
        Assert.InRange(spot.x, -445000f, -1950f);
        Assert.InRange(spot.z, -232f, 186f);
    }

    [Fact]
    public void CameraKeepsItsOffsetAndLooksAtTheRobot()
    {
        Engine.Step(20, KeyCode.Space, KeyCode.LeftArrow);
        Transform view = Find("Main Camera").transform;
        // The camera sits at the robot plus (217.5, 67, 0), and its forward axis points at the
        // robot in x and y.
        Assert.Equal(Robot + new Vector3(217.5f, 67f, 0f), view.position);
        Vector3 toRobot = (Robot - view.position).normalized;
        Assert.Equal(toRobot.x, view.forward.x, 3);
        Assert.Equal(toRobot.y, view.forward.y, 3);
    }

    [Fact]
    public void MusicLoopsFromTheFirstFrameOnAnAddedSource()
    {
        Assert.Contains("[sound] music (loop)", output.ToString());
        Assert.True(Find("Music").GetComponent<AudioSource>().loop);
    }

    [Fact]
    public void FeetSwingInOppositePhase()
    {
        FootMovement feet = scene.robot.GetComponent<FootMovement>();
        Engine.Step(10);
        float left = feet.leftFoot.localRotation.eulerAngles.y;
        // The yaw angles add up to 360, so each foot is turned the same amount the opposite way,
        // for example 20 and 340.
        Assert.Equal(360f, left + feet.rightFoot.localRotation.eulerAngles.y, 2);
        Engine.Step(10);
        Assert.NotEqual(left, feet.leftFoot.localRotation.eulerAngles.y, 1);
    }

    [Fact]
    public void OnlyRespawnAndFinishObjectsSpin()
    {
        GameObject orange = Find("Orange(Clone)");
        GameObject banana = Find("Banana(Clone)");
        GameObject trap = Find("Trap(Clone)");
        float orangeTurn = orange.transform.eulerAngles.y;
        float bananaTurn = banana.transform.eulerAngles.y;
        Engine.Step(60);
        // 60 frames add 50 degrees, a turn of 50 degrees a second, while the trap stays still.
        Assert.Equal(orangeTurn + 50f, orange.transform.eulerAngles.y, 1);
        Assert.Equal(bananaTurn + 50f, banana.transform.eulerAngles.y, 1);
        Assert.Equal(0f, trap.transform.eulerAngles.y);
        orange.tag = "Untagged";
        Engine.Step(60);
        // Once its tag is changed, the orange stops turning.
        Assert.Equal(orangeTurn + 50f, orange.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void PhysicsRunnerIsPushedForwardAndSteered()
    {
        GameObject runner = Find("CodeRobot");
        Engine.Step(60);
        // After 60 frames the body has a forward velocity of 61/12 and its z lies between 1002 and
        // 1003.
        Assert.Equal(61f / 12f, runner.GetComponent<Rigidbody>().velocity.z, 2);
        Assert.InRange(runner.transform.position.z, 1002f, 1003f);
        Engine.Step(60, KeyCode.RightArrow);
        Assert.Equal(2f, runner.GetComponent<Rigidbody>().velocity.x, 2);
    }

    [Fact]
    public void TankMovesAlongItsFacingTurnsAndJumps()
    {
        Transform tank = Find("TankRobot").transform;
        Engine.Step(30, KeyCode.UpArrow);
        Assert.InRange(tank.position.z, -997.2f, -996.8f);
        Engine.Step(30, KeyCode.LeftArrow);
        // Thirty frames of left arrow turn the tank from 0 to 330, so 60 degrees a second.
        Assert.Equal(330f, tank.eulerAngles.y, 1);
        Engine.Step(10, KeyCode.Space);
        Assert.True(tank.position.y > 0.5f);
        Engine.Step(60);
        Assert.Equal(0f, tank.position.y);
    }

    [Fact]
    public void FrameScoreCountsSavesItsRecordAndStopsAfterGameOver()
    {
        Engine.Step(59);
        // One point a frame: 60 frames give 60, and the record follows.
        Assert.Equal("Score: 60", scene.scoreManager.scoreText.text);
        Assert.Equal("Record: 60", scene.scoreManager.recordText.text);
        scene = Start();
        Engine.Step(59);
        Assert.Equal("Score: 60", scene.scoreManager.scoreText.text);
        // The second run equals the saved 60 without beating it, and the record label stays empty.
        Assert.Equal("", scene.scoreManager.recordText.text);
        scene.scoreManager.GameOver();
        Engine.Step(10);
        // After GameOver the score stops counting.
        Assert.Equal("Score: 60", scene.scoreManager.scoreText.text);
    }

    [Fact]
    public void PickupsAndTrapsIgnoreWhatIsNotThePlayer()
    {
        GameObject tank = Find("TankRobot");
        GameObject orange = Find("Orange(Clone)");
        GameObject banana = Find("Banana(Clone)");
        Touch(orange, tank);
        Touch(banana, tank);
        Touch(Find("Trap(Clone)"), tank);
        // Touches by the tank change no health, leave the orange in place and keep the banana
        // active.
        Assert.StartsWith("Health: 5", Hud);
        Assert.Contains(orange, Engine.Objects);
        Assert.True(banana.activeSelf);
    }

    [Fact]
    public void FruitChoiceGivesEachKindItsScaleHeightAndTurn()
    {
        string[] seen = new string[0];
        // Seeds are tried until all three kinds have appeared, up to 1000 seeds.
        for (int seed = 0; seen.Length < 3 && seed < 1000; seed++)
        {
            Random.InitState(seed);
            Start();
            GameObject spawned = Engine.Objects.Single(o => o.transform.localScale.x < 1000f && o.GetComponent<Collider>() is BoxCollider);
            bool banana = spawned.name == "Banana(Clone)";
            // The expected values are an x scale of 250 at height 0 for an orange, 300 at height
            // 20 for a banana, and 5 at height 20 for any other kind.
            Vector3 expected = spawned.name == "Orange(Clone)" ? new Vector3(250f, 0f, 0f) : new Vector3(banana ? 300f : 5f, 20f, 0f);
            Assert.True(Distance(expected, new Vector3(spawned.transform.localScale.x, spawned.transform.position.y, 0f)) < 0.01f, spawned.name);
            // The spin keeps the object's up axis.
            Vector3 up = banana ? Quaternion.Euler(-90f, -90f, 0f) * Vector3.up : Vector3.up;
            Assert.True(Distance(up, spawned.transform.rotation * Vector3.up) < 0.01f, spawned.name);
            seen = seen.Union(new[] { spawned.name }).ToArray();
        }
        Assert.Equal(3, seen.Length);
    }
}
