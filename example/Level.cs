using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// The engine's part: builds the level in code, as the engine would load the scene, and plays it.
/// The hero faces +x; the building stands ahead of it, the mission and the traffic off to the sides.
/// </summary>
public static class Level {

    public static GameObject Obj(string name, float x, float y, float z, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        go.transform.localRotation = Quaternion.identity;
        return go;
    }

    public static BoxCollider Box(GameObject go, Vector3 size, Vector3 center, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        box.isTrigger = trigger;
        return box;
    }

    public static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
    {
        SphereCollider sphere = go.AddComponent<SphereCollider>();
        sphere.radius = radius;
        sphere.isTrigger = trigger;
        return sphere;
    }

    public static PathManager Path(string name, params Vector3[] points)
    {
        PathManager path = Obj(name, 0, 0, 0).AddComponent<PathManager>();
        path.waypoints = new Transform[points.Length];
        for (int i = 0; i < points.Length; i++)
            path.waypoints[i] = Obj("Waypoint " + i, points[i].x, points[i].y, points[i].z, path.transform).transform;
        return path;
    }

    public static void Build()
    {
        Ground();
        Player();
        Mission();
        Traffic();
        Props();
    }

    public static void Ground()
    {
        Box(Obj("Floor", 0, 0, 0, null, "Floor"), new Vector3(200, 1, 200), new Vector3(0, -0.5f, 0));
        Box(Obj("Building", 20, 5, 10, null, "Building"), new Vector3(10, 10, 40), Vector3.zero);
        // Wider than the building, so that the hands of a hero climbing its wall reach it.
        Box(Obj("Roof", 20, 10.25f, 10, null, "Roof"), new Vector3(14, 0.5f, 44), Vector3.zero, true);
    }

    /// <summary>
    /// The hero with its limbs, weapons and health bar, its camera, the screen's controls and the
    /// weapon pickups.
    /// </summary>
    public static PlayerCtrl Player()
    {
        UIManager ui = Obj("UIManager", 0, 0, 0).AddComponent<UIManager>();
        ui.gameOverPanel = Obj("Game Over Panel", 0, 0, 0);
        ui.gameOverPanel.SetActive(false);
        ui.rotateCamera = Obj("Camera Rotate", 0, 0, 0);
        ui.rotateCamera.AddComponent<CameraRotate>();
        GameObject controls = Obj("Player UI Controller", 0, 0, 0);
        Obj("Jump Button", 0, 0, 0).AddComponent<ETCButton>();

        GameObject hero = Obj("Fighter Player", 0, 0, 0, null, "FighterPlayer");
        Transform h = hero.transform;
        PlayerCtrl player = hero.AddComponent<PlayerCtrl>();
        Animator anim = hero.AddComponent<Animator>();
        NavMeshAgent agent = hero.AddComponent<NavMeshAgent>();
        CharacterController controller = hero.AddComponent<CharacterController>();
        controller.center = new Vector3(0, 1, 0);
        hero.AddComponent<PlayerInputCtrl>().playerUIController = controls;
        player.myAnim = anim;
        player.characterController = controller;
        Obj("PlayerHead", 0, 1.7f, 0, h, "PlayerHead");

        // The limbs carry the flight and climb scripts; the body is what cars and enemies see.
        GameObject body = Obj("FighterPlayer", 0, 1, 0, h, "Player");
        GameObject leftHand = Obj("LeftHand", -0.3f, 1.4f, 0.4f, h, "LHand");
        GameObject rightHand = Obj("RightHand", 0.3f, 1.4f, 0.4f, h, "RHand");
        GameObject leftFoot = Obj("LeftFoot", -0.2f, 0.1f, 0, h, "Foot");
        GameObject rightFoot = Obj("RightFoot", 0.2f, 0.1f, 0, h, "Foot");
        Sphere(body, 0.4f);
        player.LeftHandCollider = Sphere(leftHand, 0.1f);
        player.RightHandCollider = Sphere(rightHand, 0.1f);
        player.LeftFootCollider = Sphere(leftFoot, 0.15f);
        player.RightFootCollider = Sphere(rightFoot, 0.15f);
        foreach (GameObject part in new[] { body, leftHand, rightHand, leftFoot, rightFoot })
        {
            FlyingManager flying = part.AddComponent<FlyingManager>();
            flying.playerAnimator = anim;
            flying.playerTransform = h;
            flying.playerController = controller;
            flying.navMeshAgent = agent;
        }
        body.AddComponent<ClimbManager>().flyingManager = body.GetComponent<FlyingManager>();
        GameObject bat = Obj("Bat", 0.3f, 1.2f, 0.9f, h, "Player");
        player.BatCollider = bat.AddComponent<CapsuleCollider>();
        player.BatCollider.radius = 0.1f;
        player.BatCollider.height = 1f;

        GameObject gun = Obj("Gun", 0.3f, 1.3f, 0.6f, h);
        player.gun = gun.AddComponent<GunCS>();
        player.gun.weapons = new[] { Obj("Bat Model", 0, 0, 0, gun.transform), Obj("Pistol Model", 0, 0, 0, gun.transform), Obj("Gun Model", 0, 0, 0, gun.transform) };

        ClimbIKManager ik = hero.AddComponent<ClimbIKManager>();
        GameObject marker = EngineLoop.Prefab(new GameObject("IK Marker"));
        object[] fields = { "anim", anim, "agent", agent, "playerController", controller, "isUseIK", true, "ikWeight", 1f,
            "lhTarget", Obj("Left Hand Target", 0, 0, 0).transform, "rhTarget", Obj("Right Hand Target", 0, 0, 0).transform,
            "leftObj", marker, "rightObj", marker,
            "lHRay", Obj("Left Hand Ray", -0.3f, 1.4f, 1f, h), "rHRay", Obj("Right Hand Ray", 0.3f, 1.4f, 1f, h),
            "lFRay", Obj("Left Foot Ray", -0.2f, 0.3f, 0.5f, h), "rFRay", Obj("Right Foot Ray", 0.2f, 0.3f, 0.5f, h) };
        for (int i = 0; i < fields.Length; i += 2)
            EngineLoop.Serialize(ik, (string)fields[i], fields[i + 1]);
        hero.AddComponent<EnemyLocator>().healthBar = Obj("Health Bar", 0, 0, 0);
        h.rotation = Quaternion.Euler(0, 90, 0);

        GameObject cam = Obj("Main Camera", -6, 3, 0, null, "PlayerCam");
        cam.transform.rotation = Quaternion.Euler(0, 90, 0);
        cam.AddComponent<CameraFollowManager>().offset = new Vector3(-6, 3, 0);
        RopeRay rope = cam.AddComponent<RopeRay>();
        rope.motionBlurEffect = cam.AddComponent<MotionBlur>();
        rope.motionBlurEffect.enabled = false;
        rope.rope = Obj("Rope", 0, 0, 0, cam.transform);
        rope.rope.SetActive(false);

        Pickup("BatWeapon", -4);
        Pickup("GunWeapon", 4);
        return player;
    }

    static void Pickup(string name, float x)
    {
        GameObject pickup = Obj(name, x, 0, 0, null, name);
        Box(pickup, Vector3.one, new Vector3(0, 0.5f, 0));
        Obj(name + " Model", 0, 0.5f, 0, pickup.transform);
    }

    /// <summary>
    /// The tasks, their enemies and explosion, and the helicopter that flies after the fourth task.
    /// </summary>
    public static TaskManager Mission()
    {
        GameObject explosion = EngineLoop.Prefab(new GameObject("Explosion"));
        EngineLoop.Serialize(explosion.AddComponent<EffectDestroyer>(), "waitTime", 2f);

        GameObject enemy = EngineLoop.Prefab(new GameObject("Enemy"));
        EffectDestroyer destroyer = enemy.AddComponent<EffectDestroyer>();
        EngineLoop.Serialize(destroyer, "waitTime", 3f);
        destroyer.enabled = false;
        PathManager patrol = enemy.AddComponent<PathManager>();
        patrol.waypoints = new[] { Obj("Waypoint 0", 0, 0, 0, enemy.transform).transform, Obj("Waypoint 1", 0, 0, 2, enemy.transform).transform };
        GameObject gangster = Obj("Gangster", 0, 0, 0, enemy.transform, "Enemy");
        Animator anim = gangster.AddComponent<Animator>();
        NavMeshAgent agent = gangster.AddComponent<NavMeshAgent>();
        GenericController generic = gangster.AddComponent<GenericController>();
        SimpleMoveManager move = gangster.AddComponent<SimpleMoveManager>();
        move.pathManager = patrol;
        move.agent = agent;
        move.anim = anim;
        generic.simpleMoveManaer = move;
        generic.gangsterManager = gangster.AddComponent<Gangster>();
        generic.gangsterManager.enabled = false;
        EngineLoop.Serialize(gangster.AddComponent<KickExplosion>(), "deadExplosion", explosion);
        CapsuleCollider bodyCollider = gangster.AddComponent<CapsuleCollider>();
        bodyCollider.center = new Vector3(0, 1, 0);
        bodyCollider.radius = 0.4f;
        Sphere(gangster, 2f, true).center = new Vector3(0, 1, 0);

        GameObject level = Obj("Level", 0, 0, 0);
        TaskManager tasks = level.AddComponent<TaskManager>();
        level.AddComponent<LevelPropertiesManager>().enemyPrefab = enemy;
        TaskInfo[] info = new TaskInfo[5];
        for (int i = 0; i < info.Length; i++)
            info[i] = new TaskInfo { Name = "Task " + i, totalEnemies = 3 + i / 2, spawnPosition = Obj("Task Spawn " + i, -20 - 20 * i, 0, 20, level.transform).transform };
        EngineLoop.Serialize(tasks, "taskInfo", info);

        GameObject heli = Obj("Helicopter", -30, 20, -30);
        HeliFlyManager heliFly = Obj("Heli Fly Manager", 0, 0, 0).AddComponent<HeliFlyManager>();
        EngineLoop.Serialize(heliFly, "pathhoMove", heli.AddComponent<hoMove>());
        EngineLoop.Serialize(heliFly, "pathManager", Path("Heli Path", new Vector3(-30, 20, 0), new Vector3(0, 20, 30)));
        return tasks;
    }

    /// <summary>
    /// The traffic manager's cars, a car that stops for the player, a looping car and a pedestrian.
    /// </summary>
    public static void Traffic()
    {
        TrafficManager traffic = Obj("Traffic Manager", 0, 0, 0).AddComponent<TrafficManager>();
        traffic.cars = new[] { EngineLoop.Prefab(new GameObject("Traffic Car") { tag = "Car" }) };
        traffic.instancePoint = Obj("Traffic Start", 40, 0, -40).transform;
        traffic.pathManager = Path("Traffic Path", new Vector3(40, 0, -20), new Vector3(40, 0, 60));
        traffic.NoOfCars = 3;
        traffic.WaitTime = 4;

        GameObject aiCar = Obj("AI Car", -40, 0, -40);
        hoMove aiMove = aiCar.AddComponent<hoMove>();
        aiMove.pathContainer = Path("AI Car Path", new Vector3(-40, 0, 60));
        CarAiManager carAi = aiCar.AddComponent<CarAiManager>();
        EngineLoop.Serialize(carAi, "hoMoveManager", aiMove);
        EngineLoop.Serialize(carAi, "centerPoint", Obj("Center Point", 0, 0.5f, 2.1f, aiCar.transform).transform);
        EngineLoop.Serialize(carAi, "leftPoint", Obj("Left Point", -0.8f, 0.5f, 2.1f, aiCar.transform).transform);
        EngineLoop.Serialize(carAi, "rightPoint", Obj("Right Point", 0.8f, 0.5f, 2.1f, aiCar.transform).transform);

        GameObject loopCar = Obj("Loop Car", 40, 0, 70);
        NavMeshAgent loopAgent = loopCar.AddComponent<NavMeshAgent>();
        loopAgent.speed = 6;
        SimpleCarManager loop = loopCar.AddComponent<SimpleCarManager>();
        loop.pathManager = Path("Loop Path", new Vector3(40, 0, 70), new Vector3(60, 0, 70), new Vector3(60, 0, 90), new Vector3(40, 0, 90));
        EngineLoop.Serialize(loop, "agent", loopAgent);

        GameObject walker = Obj("Pedestrian", 0, 0, 0, Obj("Pedestrians", -10, 0, -30).transform);
        SimpleMoveManager walk = walker.AddComponent<SimpleMoveManager>();
        walk.anim = walker.AddComponent<Animator>();
        walk.agent = walker.AddComponent<NavMeshAgent>();
        walk.pathManager = Path("Pedestrian Path", new Vector3(-10, 0, -30), new Vector3(-5, 0, -30), new Vector3(0, 0, -30));
    }

    /// <summary>
    /// The drivable car and a respawner with its target and spawn point.
    /// </summary>
    public static void Props()
    {
        GameObject car = Obj("VehiclePlayer", -10, 0, -10, null, "VehiclePlayer");
        car.AddComponent<RCCCarControllerV2>();
        Box(car, new Vector3(2, 1.5f, 4), new Vector3(0, 0.75f, 0));
        Respawner respawner = Obj("Respawner", 0, 0, 0).AddComponent<Respawner>();
        respawner.target = Obj("Respawn Target", 0, 0, -20);
        Obj("Respawn Point", 10, 0, -20, null, "Respawn");
    }

    /// <summary>
    /// Runs the frame loop for that long; while the hero's animator takes root motion, its jump clip
    /// carries it down.
    /// </summary>
    public static void Play(float seconds, float dt = 0.02f)
    {
        for (float t = 0; t < seconds - 1e-4f; t += dt)
        {
            PlayerCtrl player = Object.FindObjectOfType<PlayerCtrl>();
            if (player && player.myAnim.applyRootMotion)
                player.transform.position += Vector3.down * 5f * dt;
            EngineLoop.Step(dt);
        }
    }
}
