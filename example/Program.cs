/*
 * Drives the game from standard input. It builds the scene and plays one frame so every script's
 * Start has run, then prints a status line. Each later line does one of three things: clicks the
 * start button, lists the active objects, or names held keys and a frame count to play. The labels
 * and the robot's position are printed again after each line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part: builds the scene, plays its first frame, then plays frames from commands typed
/// one a line, and prints the labels and the robot's position after each.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        { "space", KeyCode.Space },
        { "left", KeyCode.LeftArrow },
        { "right", KeyCode.RightArrow },
        { "up", KeyCode.UpArrow },
        { "down", KeyCode.DownArrow },
        { "click", KeyCode.Mouse0 }
    };

    static void Main()
    {
        GameScene scene = GameScene.Build();
        Engine.Step(1);
        Console.WriteLine(Status(scene));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(scene, line.Trim());
            Console.WriteLine(Status(scene));
        }
    }

    static void Play(GameScene scene, string line)
    {
        if (line == "button")
        {
            scene.startButton.OnButtonClick();
            // One frame after the click lets the scripts react to what the button changed before
            // the status is printed.
            Engine.Step(1);
            return;
        }
        if (line == "scene")
        {
            foreach (GameObject o in Engine.Objects)
            {
                Renderer renderer = o.GetComponent<Renderer>();
                string colour = renderer?.material != null ? " colour " + renderer.material.color : "";
                Console.WriteLine($"{o.name} [{o.tag}] at {o.transform.position} rotation {o.transform.eulerAngles} scale {o.transform.localScale}{colour}");
            }
            return;
        }
        List<KeyCode> held = new List<KeyCode>();
        // Defaults to one frame. Each number word replaces it, so "left 5 10" holds LeftArrow for
        // 10 frames, and the words may come in any order.
        int frames = 1;
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (keys.TryGetValue(word, out KeyCode key))
            {
                held.Add(key);
            }
            else if (!int.TryParse(word, out frames))
            {
                Console.WriteLine("commands: [space|left|right|up|down|click ...] [frames], button, scene");
                return;
            }
        }
        // A zero or negative count plays no frame, but the status is still printed.
        Engine.Step(frames, held.ToArray());
    }

    static string Status(GameScene scene)
    {
        move robot = scene.move;
        return $"{robot.healthText.text} | {robot.scoreText.text} | {robot.recordText.text} | {robot.deadText.text}"
            + $" || frames {scene.scoreManager.scoreText.text} | {scene.scoreManager.recordText.text}"
            + $" || robot {scene.robot.transform.position}";
    }
}
