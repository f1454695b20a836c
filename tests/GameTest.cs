using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh: an empty scene, no input and its own empty saved progress.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt"));
        EngineLoop.Clear();
        PlayerPrefs.DeleteAll();
        PlayerInputCtrl.isClimbing = PlayerInputCtrl.isRope = RopeController.isRopeCreated = false;
        UnityEngine.Random.InitState(7);
    }

    protected static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    // The order in which a mover comes near the points.
    protected static List<int> Visits(Transform mover, Transform[] points, float seconds, float near)
    {
        var seen = new List<int>();
        for (float t = 0; t < seconds; t += 0.1f)
        {
            Level.Play(0.1f);
            for (int i = 0; i < points.Length; i++)
                if (Vector3.Distance(mover.position, points[i].position) < near && (seen.Count == 0 || seen[seen.Count - 1] != i))
                    seen.Add(i);
        }
        return seen;
    }

    // The enemy bodies in a task's row, from its spawn point on.
    protected static GameObject[] EnemiesOfTask(int task)
    {
        float x = GameObject.Find("Task Spawn " + task).transform.position.x;
        return GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.transform.position.x > x - 0.1f && e.transform.position.x < x + 16.1f).ToArray();
    }

    protected static void PlayUntilClimbing()
    {
        for (int i = 0; i < 250 && FlyingManager.playerCurrentState != State.Climbing; i++)
            Level.Play(0.02f);
    }

    // The whole level, with the rope thrown at the building ahead of the hero up to the hand-over to climbing.
    protected static PlayerCtrl SwingToWall()
    {
        Level.Build();
        Level.Play(0.1f);
        Find<RopeRay>().ThrowRope();
        PlayUntilClimbing();
        return Find<PlayerCtrl>();
    }
}
