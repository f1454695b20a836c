/*
 * Builds parts of the world through Level, such as the player, traffic, the mission or props, and
 * advances it with Level.Play. Results are checked through objects found by name or tag and
 * through the saved CompletedTasks value. Timed asserts bracket each effect between two play
 * totals, for example no enemies at 0.4 s and enemies at 0.6 s. EngineLoop.Clear between phases
 * empties the scene but keeps PlayerPrefs, so the restart cases carry progress over.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 1 to 12: camera, traffic, enemies, effects, missions, helicopter and respawn.
/// </summary>
public class WorldTests : GameTest
{
    [Fact]
    public void CameraClosesInOnThePlayerAndTurnsWithIt()
    {
        PlayerCtrl player = Level.Player();
        Transform cam = GameObject.FindGameObjectWithTag("PlayerCam").transform;
        Level.Play(0.1f);
        player.transform.position = new Vector3(0, 0, 20);
        player.transform.rotation = Quaternion.identity;
        // With the player at (0,0,20) facing +z, the camera heads for (-6,3,20). It is still 1 to
        // 19 away at 0.5 s, then within 0.05 and looking along +z.
        Vector3 goal = new Vector3(-6, 3, 20);
        Level.Play(0.5f);
        Assert.InRange(Vector3.Distance(cam.position, goal), 1f, 19f);
        Level.Play(5f);
        Assert.True(Vector3.Distance(cam.position, goal) < 0.05f);
        Assert.True(Vector3.Distance(cam.forward, Vector3.forward) < 0.01f);
    }

    [Fact]
    public void DraggingTurnsTheHeadWithPitchClamped()
    {
        Level.Player();
        Transform head = GameObject.FindGameObjectWithTag("PlayerHead").transform;
        Input.SetMouseButton(0, true);
        Input.SetAxis("Mouse Y", 1);
        // Mouse Y at 1 pitches the head 20° in 0.2 s. Another second would pass 45°, so the sin
        // 45° assert shows the clamp. With the button up, the axis no longer turns the head.
        Level.Play(0.2f);
        Assert.Equal(Math.Sin(20 * Math.PI / 180), head.forward.y, 3);
        Level.Play(1f);
        Assert.Equal(Math.Sin(45 * Math.PI / 180), head.forward.y, 3);
        Input.SetMouseButton(0, false);
        Input.SetAxis("Mouse Y", -1);
        Level.Play(0.5f);
        Assert.Equal(Math.Sin(45 * Math.PI / 180), head.forward.y, 3);
    }

    [Fact]
    public void CarPausesForThePlayerAndGoesOnWhenAllRaysMiss()
    {
        Level.Traffic();
        Transform car = GameObject.Find("AI Car").transform;
        Level.Play(1f);
        // A post that only the right ray meets does not hide the player ahead from the others.
        GameObject post = Level.Obj("Post", -39.2f, 0, car.position.z + 5);
        Level.Box(post, new Vector3(0.2f, 1, 0.2f), new Vector3(0, 0.5f, 0));
        GameObject player = Level.Obj("FighterPlayer", -40, 0, car.position.z + 10);
        Level.Sphere(player, 0.5f).center = new Vector3(0, 0.5f, 0);
        Level.Play(0.1f);
        // The car holds the spot it reached for a full second. With player and post hidden, it
        // covers over 3 in 1 s.
        Vector3 stopped = car.position;
        Level.Play(1f);
        Assert.Equal(stopped, car.position);
        player.SetActive(false);
        post.SetActive(false);
        Level.Play(1f);
        Assert.True(car.position.z > stopped.z + 3);
    }

    [Fact]
    public void TrafficSendsNoOfCarsAlongThePathOneEveryWaitTime()
    {
        Level.Traffic();
        // Cars appear one at a time: one at 1.1 s, two at 5.1 s and three at 25.1 s, the first
        // found by then past z = 40.
        Level.Play(1.1f);
        Assert.Single(GameObject.FindGameObjectsWithTag("Car"));
        Level.Play(4f);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Car").Length);
        Level.Play(20f);
        GameObject[] cars = GameObject.FindGameObjectsWithTag("Car");
        Assert.Equal(3, cars.Length);
        Assert.True(cars[0].transform.position.z > 40);
    }

    [Fact]
    public void LoopingCarDrivesItsWaypointsAndWrapsToTheFirst()
    {
        Level.Traffic();
        Transform[] points = GameObject.Find("Loop Path").GetComponent<PathManager>().waypoints;
        // Visits skips repeats, so 0,1,2,3,0,1 shows the wrap from the last waypoint to the first.
        List<int> visits = Visits(GameObject.Find("Loop Car").transform, points, 30, 2.5f);
        Assert.Equal(new[] { 0, 1, 2, 3, 0, 1 }, visits.GetRange(0, 6));
    }

    [Fact]
    public void PedestrianWalksItsWaypointsBackAndForth()
    {
        Level.Traffic();
        GameObject walker = GameObject.Find("Pedestrian");
        Transform[] points = GameObject.Find("Pedestrian Path").GetComponent<PathManager>().waypoints;
        // The sequence 0,1,2,1,0,1 shows the walker turning back at each end. It walks in melee,
        // not combat.
        List<int> visits = Visits(walker.transform, points, 40, 0.5f);
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, visits.GetRange(0, 6));
        Animator anim = walker.GetComponent<Animator>();
        Assert.True(anim.GetBool("Melee"));
        Assert.False(anim.GetBool("CombatMode"));
        Assert.Equal(0, anim.GetFloat("MeleeType"));
    }

    [Fact]
    public void EnemyPatrolsUntilAlertedThenTheGangsterFightsThePlayer()
    {
        Level.Ground();
        PlayerCtrl player = Level.Player();
        Level.Mission();
        Level.Play(1f);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        // The first tagged enemy is taken as the danger one. It patrols with Gangster off until
        // the hero stands 1.5 to its left. The other enemy, alerted by hand, switches to Gangster
        // too.
        Transform danger = enemies[0].transform, other = enemies[1].transform;
        Assert.False(danger.GetComponent<Gangster>().enabled);
        Assert.True(danger.GetComponent<SimpleMoveManager>().enabled);
        player.transform.position = danger.position + new Vector3(-1.5f, 0, 0);
        other.GetComponent<GenericController>().IsAlerted = true;
        Level.Play(2.5f);
        Gangster gangster = danger.GetComponent<Gangster>();
        Animator anim = danger.GetComponent<Animator>();
        Assert.True(gangster.enabled && gangster.Alerted);
        Assert.False(danger.GetComponent<SimpleMoveManager>().enabled);
        Assert.True(anim.GetBool("Hit") && anim.GetBool("Attack"));
        Assert.True(GameObject.Find("Health Bar").transform.localScale.x < 1);
        Assert.True(other.GetComponent<Gangster>().enabled);
        Assert.False(other.GetComponent<SimpleMoveManager>().enabled);
    }

    [Fact]
    public void EnemiesDieToEachOtherButTheDangerEnemyOnlyToACar()
    {
        Level.Build();
        Level.Play(1f);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Transform danger = enemies[0].transform, other = enemies[1].transform, kicked = enemies[2].transform;
        // A kicked enemy at x = 14.7 starts its EffectDestroyer. The enemy 0.5 from the danger one
        // gets Death, while the danger one does not. 0.5 s later that enemy is destroyed and an
        // explosion exists.
        kicked.GetComponent<KickExplosion>().IsKicked = true;
        kicked.root.position = new Vector3(14.7f, 0, 0);
        other.root.position = danger.position + new Vector3(0.5f, 0, 0);
        Level.Play(0.2f);
        Assert.True(kicked.root.GetComponent<EffectDestroyer>().enabled);
        Assert.True(other.GetComponent<Animator>().GetBool("Death"));
        Assert.False(danger.GetComponent<Animator>().GetBool("Death"));
        Level.Play(0.5f);
        Assert.True(other == null);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));

        // The car touches the danger enemy, moves to the origin, then touches it again. The enemy
        // is then destroyed and one completed task saved.
        Transform car = GameObject.Find("VehiclePlayer").transform;
        car.position = danger.position;
        Level.Play(0.1f);
        car.position = Vector3.zero;
        Level.Play(0.1f);
        car.position = danger.position;
        Level.Play(0.5f);
        Assert.True(danger == null);
        Assert.Equal(1, PlayerPrefs.GetInt("CompletedTasks"));
    }

    [Fact]
    public void EffectIsRemovedWaitTimeAfterItStarts()
    {
        GameObject effect = Level.Obj("Effect", 0, 0, 0);
        // With waitTime 2, the effect is present at 1.9 s and gone by 2.1 s.
        EngineLoop.Serialize(effect.AddComponent<EffectDestroyer>(), "waitTime", 2f);
        Level.Play(1.9f);
        Assert.True(effect);
        Level.Play(0.2f);
        Assert.False(effect);
    }

    [Fact]
    public void SavedTaskLoadsAndACompletedTaskLoadsTheNextAcrossARestart()
    {
        // Saved task 2 spawns four enemies between 0.4 and 0.6 s. Completing it saves 3, and that
        // task's enemies arrive 4.8 to 5.1 s later.
        PlayerPrefs.SetInt("CompletedTasks", 2);
        TaskManager tasks = Level.Mission();
        Level.Play(0.4f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Level.Play(0.2f);
        GameObject[] enemies = EnemiesOfTask(2);
        Assert.Equal(4, enemies.Length);
        Assert.Equal("Danger Enemy", enemies[0].transform.root.name);
        tasks.TaskCompleted();
        Assert.Equal(3, PlayerPrefs.GetInt("CompletedTasks"));
        Level.Play(4.8f);
        Assert.Empty(EnemiesOfTask(3));
        Level.Play(0.3f);
        Assert.Equal(4, EnemiesOfTask(3).Length);

        // After a clear, task 3 reloads from the saved value.
        EngineLoop.Clear();
        tasks = Level.Mission();
        Level.Play(0.6f);
        Assert.Equal(4, EnemiesOfTask(3).Length);

        // Completing the last task wraps back to task 0.
        tasks.TaskCompleted();
        // From saved 3, two completions give 4 then 0. Task 0 then has three enemies.
        tasks.TaskCompleted();
        Assert.Equal(0, PlayerPrefs.GetInt("CompletedTasks"));
        Level.Play(5.1f);
        Assert.Equal(3, EnemiesOfTask(0).Length);
    }

    [Fact]
    public void OutOfRangeTaskFallsBackToALowerOne()
    {
        // Saved 9 settles on a task from 0 to 4. Its enemy count is 3 + task / 2 in integer
        // division: 3 for tasks 0 and 1, 4 for 2 and 3, 5 for 4.
        PlayerPrefs.SetInt("CompletedTasks", 9);
        Level.Mission();
        Level.Play(10f);
        int task = PlayerPrefs.GetInt("CompletedTasks");
        Assert.InRange(task, 0, 4);
        Assert.Equal(3 + task / 2, EnemiesOfTask(task).Length);
    }

    [Fact]
    public void TestModeLoadsTheChosenTask()
    {
        TaskManager tasks = Level.Mission();
        // From empty progress, test mode loads task 3, and CompletedTasks then reads 2.
        tasks.isTest = true;
        tasks.task = 3;
        Level.Play(0.6f);
        Assert.Equal(4, EnemiesOfTask(3).Length);
        Assert.Equal(2, PlayerPrefs.GetInt("CompletedTasks"));
    }

    [Fact]
    public void HelicopterFliesOnlyOnceFourTasksAreDone()
    {
        // With 3 tasks saved the helicopter stays still for 2 s; with 4 saved it moves more than
        // 5.
        PlayerPrefs.SetInt("CompletedTasks", 3);
        Level.Mission();
        Vector3 start = GameObject.Find("Helicopter").transform.position;
        Level.Play(2f);
        Assert.Equal(start, GameObject.Find("Helicopter").transform.position);

        EngineLoop.Clear();
        PlayerPrefs.SetInt("CompletedTasks", 4);
        Level.Mission();
        Level.Play(2f);
        Assert.True(Vector3.Distance(start, GameObject.Find("Helicopter").transform.position) > 5);
    }

    [Fact]
    public void RespawnerHidesTheTargetMovesItToTheSpawnPointAndShowsItAfterFiveSeconds()
    {
        // Within 0.1 s the target is hidden and set on the respawn point, then shown again 5 s
        // later.
        Level.Props();
        GameObject target = GameObject.Find("Respawn Target");
        Level.Play(0.1f);
        Assert.False(target.activeSelf);
        Assert.Equal(GameObject.Find("Respawn Point").transform.position, target.transform.position);
        Level.Play(5f);
        Assert.True(target.activeSelf);
    }
}
