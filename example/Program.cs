// The host's part: starts the scene and the game timer, then runs one input line a step until the input
// ends or the game quits or loads a scene, and prints a status line after each step.
using System;
using UnityEngine;

public static class Program {

    public static void Main() {
        Scene scene = new Scene();
        scene.timer.StartTimer();
        string line;
        while (!Engine.ended && (line = Console.ReadLine()) != null) {
            scene.Step(line);
            Console.WriteLine(scene.Status());
        }
    }
}
