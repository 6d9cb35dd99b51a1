using System;
using System.Globalization;
using System.Threading;
using Lorlebex;
using Lorlebex.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// ThreadManager and the Unity stand-in keep static state, so every test that shares it stays in this one class.
public class LorlebexTests
{
    /// <summary>
    /// Written by Worker on its own thread and read after Join; it stays 0 if Worker never ran.
    /// </summary>
    static int workerThreadId;

    static void Worker()
    {
        workerThreadId = Thread.CurrentThread.ManagedThreadId;
    }

    static void Loop()
    {
        while (true) Thread.Sleep(10);
    }

    [Fact]
    public void FindRootFindsRootsOfTheActiveAndOfANamedScene()
    {
        SceneManager.SetActiveScene(SceneManager.CreateScene("Other"));
        var player = new GameObject("Player");
        SceneManager.SetActiveScene(SceneManager.CreateScene("Active"));
        var canvas = new GameObject("Canvas");

        Assert.Same(canvas, Hierarchy.FindRoot("Canvas"));
        Assert.Same(player, Hierarchy.FindRootInScene("Other", "Player"));
        // Player lives in Other, not in the active scene, so FindRoot misses it; an unknown scene
        // name also gives null.
        Assert.Null(Hierarchy.FindRoot("Player"));
        Assert.Null(Hierarchy.FindRootInScene("Missing", "Player"));
    }

    [Fact]
    public void SetActiveOnceActivatesOnlyTheFirstTime()
    {
        var door = new GameObject("Door");
        door.SetActive(false);

        Hierarchy.SetActiveOnce(door, "door opened");
        Assert.True(door.activeSelf);

        door.SetActive(false);
        Hierarchy.SetActiveOnce(door, "door opened");
        Assert.False(door.activeSelf);
    }

    [Fact]
    public void DataTimeToStringParsesBackToNow()
    {
        var time = DateTime.ParseExact(Hierarchy.DataTimeToString(), "ddMMyyyyHHmmss", CultureInfo.InvariantCulture);

        Assert.InRange(time, DateTime.Now.AddMinutes(-1), DateTime.Now);
    }

    [Fact]
    public void StartRunsTheMethodOnAnotherThreadUnderItsName()
    {
        // The id is null, yet the description is fetched under "Worker", so Start is expected to
        // name the thread after its method.
        ThreadManager.Start(Worker, null);
        ThreadManager.GetDescription(nameof(Worker)).thread.Join();

        Assert.NotEqual(0, workerThreadId);
        Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, workerThreadId);
    }

    [Fact]
    public void UpdateCallsTheResultOnceOnTheCallingThread()
    {
        ThreadManager.Start(() => ThreadManager.GetDescription("ready").isReady = true, "ready");
        var description = ThreadManager.GetDescription("ready");
        int calls = 0, resultThreadId = 0;
        description.result = () => { calls++; resultThreadId = Thread.CurrentThread.ManagedThreadId; };
        // Joining first means isReady is set before Update runs; the second Update must not call
        // the result again.
        description.thread.Join();

        ThreadManager.Update();
        ThreadManager.Update();

        Assert.Equal(1, calls);
        Assert.Equal(Thread.CurrentThread.ManagedThreadId, resultThreadId);
    }

    [Fact]
    public void AbortAndAbortAllEndLoopingThreads()
    {
        ThreadManager.Start(Loop, "loop");
        ThreadManager.Start(Loop, "loop 2");
        ThreadManager.Start(Loop, "loop 3");

        ThreadManager.Abort("loop");
        Assert.True(ThreadManager.GetDescription("loop").thread.Join(5000));
        // Abort ends only the named thread, so loop 2 must still be running.
        Assert.True(ThreadManager.GetDescription("loop 2").thread.IsAlive);

        ThreadManager.AbortAll();
        Assert.True(ThreadManager.GetDescription("loop 2").thread.Join(5000));
        Assert.True(ThreadManager.GetDescription("loop 3").thread.Join(5000));
    }

    [Fact]
    public void UnknownIdsGiveNullWithoutThrowing()
    {
        Assert.Null(ThreadManager.GetDescription("unknown"));
        ThreadManager.Abort("unknown");
    }
}
