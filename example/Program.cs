// Lorlebex at work outside Unity: this program does Unity's part, making the scenes and objects and running the frame loop.
using System;
using System.Threading;
using Lorlebex;
using Lorlebex.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

class Program
{
    static void Main()
    {
        // Each GameObject joins the scene that is active when it is built: Player goes into Level,
        // Door into Menu, and Menu stays active, so FindRoot sees Door while Player needs its
        // scene named.
        SceneManager.SetActiveScene(SceneManager.CreateScene("Level"));
        new GameObject("Player");
        SceneManager.SetActiveScene(SceneManager.CreateScene("Menu"));
        var door = new GameObject("Door");

        Console.WriteLine("FindRoot(\"Door\"): " + Hierarchy.FindRoot("Door").name);
        Console.WriteLine("FindRootInScene(\"Level\", \"Player\"): " + Hierarchy.FindRootInScene("Level", "Player").name);
        // No Enemy was made, so FindRoot gives null, and ?. with ?? prints "null" instead of
        // throwing.
        Console.WriteLine("FindRoot(\"Enemy\"): " + (Hierarchy.FindRoot("Enemy")?.name ?? "null"));

        // Switching the door off before each call makes activeSelf show what SetActiveOnce did:
        // true after the first call with this key, false after the second.
        door.SetActive(false);
        Hierarchy.SetActiveOnce(door, "door opened");
        Console.WriteLine("after the first SetActiveOnce, activeSelf: " + door.activeSelf);
        door.SetActive(false);
        Hierarchy.SetActiveOnce(door, "door opened");
        Console.WriteLine("after the second SetActiveOnce, activeSelf: " + door.activeSelf);

        Console.WriteLine("DataTimeToString(): " + Hierarchy.DataTimeToString());

        int[] input = { 4, 8, 15, 16, 23, 42 };
        int sum = 0;
        bool printed = false;
        ThreadManager.Start(() =>
        {
            foreach (var number in input) sum += number;
            ThreadManager.GetDescription("sum").isReady = true;
        }, "sum");
        ThreadManager.GetDescription("sum").result = () =>
        {
            Console.WriteLine("sum of " + string.Join(", ", input) + ", handed back by Update: " + sum);
            printed = true;
        };
        // Update runs on this thread about every 16 ms until it has called the result, which
        // prints 4+8+15+16+23+42 = 108.
        while (!printed)
        {
            ThreadManager.Update();
            Thread.Sleep(16);
        }

        ThreadManager.Start(Loop, "loop");
        ThreadManager.Abort("loop");
        PrintEnded("loop");
        ThreadManager.Start(Loop, "loop 2");
        ThreadManager.Start(Loop, "loop 3");
        ThreadManager.AbortAll();
        PrintEnded("loop 2");
        PrintEnded("loop 3");
    }

    static void Loop()
    {
        while (true) Thread.Sleep(10);
    }

    /// <summary>
    /// Loop never returns, so True here shows the abort ended it; Join(5000) gives False after five
    /// seconds rather than hanging.
    /// </summary>
    static void PrintEnded(string id)
    {
        Console.WriteLine("\"" + id + "\" has ended: " + ThreadManager.GetDescription(id).thread.Join(5000));
    }
}
