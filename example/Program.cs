// Does Unity's part for the first scene: the scene holds a StartSceneController, the engine runs frames
// until the controller loads the next level, whose name is printed here (scenes are not in the sources).
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        GameObject scene = new GameObject("StartScene");
        scene.AddComponent<StartSceneController>();
        for (int frame = 0; frame < 100 && Application.loadedLevelName == ""; frame++)
        {
            FrameLoop.Step();
        }
        if (Application.loadedLevelName == "")
        {
            Console.WriteLine("No level was loaded.");
            return 1;
        }
        Console.WriteLine("Loading level: " + Application.loadedLevelName);
        return 0;
    }
}
