// The game's scenes as their scene files would hold them, built in code from the game's own classes and
// registered with the stand-in's SceneManager. Every object is a placeholder named after the field that
// holds it; the art is blank.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every scene's object graph in code, and Register maps each scene index to the method that
/// builds it when that scene loads.
/// </summary>
internal static class Scenes
{
    /// <summary>The top of the road: GameManager.SavePlayerPosition revives the player at this height.</summary>
    internal const float Road = -37.8f;
    /// <summary>
    /// Unity's built-in UI layer; Commands.Show uses it to split screen elements from world
    /// objects.
    /// </summary>
    internal const int UiLayer = 5;

    /// <summary>
    /// Run creates these and Segment and Monster wire them in, so Run must come before any Segment
    /// call within a scene build.
    /// </summary>
    static GameObject tutorialPanel, shootingHint, rockPrefab;

    internal static void Register()
    {
        // For scenes 2 and 4, Run is evaluated as the argument, so it finishes before the road
        // builders read the shared fields. Scene 1 shows the mission canvas because gameplay is
        // false.
        Engine.RegisterScene(0, MainMenu);
        Engine.RegisterScene(1, () => { MissionUi(false); Music(); });
        Engine.RegisterScene(2, () => ZombieRoad(Run()));
        Engine.RegisterScene(3, Generated);
        Engine.RegisterScene(4, () => NoZombieRoad(Run()));
        Engine.RegisterScene(5, Rigs);
        Engine.RegisterScene(6, () => Obj("UnlockAll").AddComponent<UnlockAll>());
    }

    /// <summary>
    /// SetParent keeps local values, so x, y and z are relative to the parent; the active state is
    /// applied last.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, Transform parent, bool active = true, string tag = "Untagged")
    {
        var go = Obj(name, parent, tag: tag, active: active);
        go.layer = UiLayer;
        return go;
    }

    /// <summary>
    /// The argument order is centre height, the three sizes, and the trigger flag, with z and x
    /// last; Strip(3, 40, 200), for example, gives a box at x 3 that is 160 long and centred at z
    /// 120.
    /// </summary>
    static BoxCollider Box(GameObject go, float y, float sx, float sy, float sz, bool trigger, float z = 0, float x = 0)
    {
        var box = go.AddComponent<BoxCollider>();
        box.center = new Vector3(x, y, z);
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Sets a field as the inspector does, private serialized ones too.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField returns null for an unknown name, so a misspelt field throws
        // NullReferenceException while the scene is being built.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    static AudioSource Source(GameObject go, string clip)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip);
        return source;
    }

    /// <summary>
    /// The loading and exit panels start hidden under the menu object, and only mainUi shows.
    /// </summary>
    static void MainMenu()
    {
        var menu = Obj("UIControl");
        var control = menu.AddComponent<UIControl>();
        Source(menu, "click");
        control.loadingPanel = Ui("loadingPanel", menu.transform, false);
        control.exitPanel = Ui("exitPanel", menu.transform, false);
        control.mainUi = Ui("mainUi", menu.transform);
    }

    /// <summary>UIManager and VideoReward with every object UIManager holds, as the mission screen
    /// starts, or showing the gameplay canvas for the copy in the run's scene.</summary>
    static void MissionUi(bool gameplay)
    {
        var root = Obj("UIManager");
        var ui = root.AddComponent<UIManager>();
        root.AddComponent<VideoReward>();
        // Part creates an object named after a public UIManager field and stores in that field
        // either the object itself or a new component of the field's type added to it; for
        // example, a Text field receives a Text on the new object.
        GameObject Part(string field, GameObject parent, bool active = true, string tag = "Untagged")
        {
            var go = Ui(field, parent.transform, active, tag);
            var f = typeof(UIManager).GetField(field);
            f.SetValue(ui, f.FieldType == typeof(GameObject) ? go : (object)go.AddComponent(f.FieldType));
            return go;
        }
        void Parts(GameObject parent, params string[] fields)
        {
            foreach (var field in fields) Part(field, parent);
        }

        // The gameplay flag decides which canvas starts visible: the mission canvas on the mission
        // screen, or the gameplay canvas in a run.
        var missions = Part("missionCanvas", root, !gameplay);
        for (int i = 1; i <= 10; i++)
        {
            // The inner Part makes missionN under the mission canvas, and the outer Part makes
            // lockMissionN under that mission. The sprites m1 to m10 are assigned directly because
            // they are not objects.
            Part("lockMission" + i, Part("mission" + i, missions));
            typeof(UIManager).GetField("m" + i).SetValue(ui, new Sprite("m" + i));
        }
        // The store starts hidden, with Gear shown inside it and Outfit hidden.
        var store = Part("storeCanvas", root, false);
        Parts(store, "myCoins", "myDiamond");
        Parts(Part("Gear", store), "LevelDelay", "textDelay", "LevelBlood", "textBlood", "LevelMagnet", "textMagnet", "LevelSpeed", "textSpeed", "buttonStoreInfoGear");
        var outfit = Part("Outfit", store, false);
        Parts(outfit, "textOutfit1", "textOutfit2", "textOutfit3", "textOutfit4");
        Part("buttonStoreInfoOutfit", outfit, false);
        Part("storeDialog", store, false);
        Part("storeOutfitDialog", store, false);

        var play = Part("gamePlayCanvas", root, gameplay);
        var objective = Part("missionObjectiveDialog", Part("BeforePlay", play), false);
        Part("logoMission", objective).AddComponent<Image>();
        Part("missionObjectiveBeforePlay", objective);
        var game = Part("GamePlay", play, false);
        Parts(game, "textMission", "textTime", "textCoinGameplay", "textDiamondGameplay", "jumpCounter", "slideCounter", "killmonsterCount", "buttonTut");
        Part("buttonInfo", game, false);
        Part("buttonPause", game, false);
        // The watch-video dialog and its fill image each receive their own tag, and the fill stays
        // active inside the hidden dialog.
        Part("fillImage", Part("DialogWatchVideo", play, false, "WatchVideo"), true, "ImageFill");
        Parts(Part("DialogComplete", play, false), "textCoins", "textDiamond", "textScore", "textHighScoreComplete");
        Parts(Part("DialogFail", play, false), "textCoinsFail", "textDiamondFail", "textScoreFail", "textHighScoreFail");

        // All of these dialogs hang directly under the root and start hidden.
        foreach (var dialog in new[] { "DialogLoading", "loadingScreen", "DialogSetting", "DialogStore", "DialogBuyFail", "DialogPause", "pauseMenuDialog", "DialogTut", "DialogInfo", "UiPurchaseFail" })
            Part(dialog, root, false);
        // This reads DialogLoading back from the field that the loop above just filled, so the two
        // steps must stay in this order.
        Part("scrLoading", ui.DialogLoading);
    }

    /// <summary>AudioController with its music, and the CompleteMusic and FailMusic objects.</summary>
    static void Music()
    {
        // The menu, gameplay and click sources sit on children, while the complete and fail
        // sources share objects with CompleteMusic and FailMusic.
        var music = Obj("AudioController");
        var controller = music.AddComponent<AudioController>();
        controller.menuMusic = Source(Obj("menuMusic", music.transform), "menu music");
        controller.gamePlayMusic = Source(Obj("gamePlayMusic", music.transform), "gameplay music");
        controller.clickSound = Source(Obj("clickSound", music.transform), "click");
        var complete = Obj("CompleteMusic");
        complete.AddComponent<CompleteMusic>();
        controller.completeMusic = Source(complete, "complete music");
        var fail = Obj("FailMusic");
        fail.AddComponent<FailMusic>();
        controller.failMusic = Source(fail, "fail music");
    }

    /// <summary>What every run needs: its UI, music and sounds, the player, the camera, the health bar
    /// and GameManager. Returns the player.</summary>
    static GameObject Run()
    {
        MissionUi(true);
        Music();
        var sound = Obj("SoundSystem");
        sound.AddComponent<AudioSource>();
        var sounds = sound.AddComponent<SoundSystem>();
        // Each name must match a field of SoundSystem for Set to succeed.
        foreach (var clip in new[] { "hitWallSound", "fallSound", "coinCollectSound", "jumpSound", "gunSound" })
            Set(sounds, clip, new AudioClip(clip));

        // The player starts in the middle lane on top of the road, at z 5.
        var player = Obj("Player", null, 0, Road, 5, TAGS.player);
        var controller = player.AddComponent<CharacterController>();
        // A capsule 1.6 high centred at 0.8 has its bottom at the player's origin, which is on the
        // road surface.
        controller.center = new Vector3(0, 0.8f, 0);
        controller.radius = 0.4f;
        controller.height = 1.6f;
        player.AddComponent<Rigidbody>();
        player.AddComponent<Animator>().AddTransition(TAGS.startGame, TAGS.running);
        var control = player.AddComponent<PlayerControl>();
        // Three stacked capsules centred at 0.6, 0.9 and 1.2, each 0.6 high, so neighbours
        // overlap, and each part carries DetectCollision.
        for (int i = 0; i < 3; i++)
        {
            var part = Obj("Body" + i, player.transform);
            part.AddComponent<Rigidbody>();
            var capsule = part.AddComponent<CapsuleCollider>();
            capsule.center = new Vector3(0, 0.6f + 0.3f * i, 0);
            capsule.radius = 0.3f;
            capsule.height = 0.6f;
            part.AddComponent<DetectCollision>();
        }
        var model = Obj("Model", player.transform, tag: TAGS.childPlayer).AddComponent<Renderer>();
        // Six materials, so the third material, which Commands.Show reads for the outfit, always
        // exists.
        model.sharedMaterials = Enumerable.Range(0, 6).Select(i => new Material("material" + i)).ToArray();
        var outfits = player.AddComponent<OutfitManager>();
        Set(outfits, "outfits", new[] { new Texture("outfit default"), new Texture("outfit 2"), new Texture("outfit 3"), new Texture("outfit 4") });
        Set(outfits, "render", new[] { model });
        var detector = Obj("RockDetector", player.transform);
        Box(detector, 1, 1, 1.6f, 1, true);
        detector.AddComponent<DetectRockCollision>();
        // The gun starts hidden at the same hand height as RightHand.
        var gun = Obj("Gun", player.transform, 0.3f, 1.2f, 0.3f, TAGS.gun, false);
        Set(control, "gun", gun);
        Set(control, "muzzleFlash", Obj("MuzzleFlash", gun.transform).AddComponent<ParticleSystem>());
        Set(control, "maxDistanceShoot", 100f);
        Set(control, "rockDestroyFX", Engine.MakeAsset(Obj("RockDestroyFX")));
        control.rightHandPosition = Obj("RightHand", player.transform, 0.3f, 1.2f).transform;

        // The rock becomes the template that EnemyControl instantiates; isKinematic keeps gravity
        // off it, because FlyRock moves it by position.
        var rock = Obj("Rock", tag: TAGS.rockEnemy);
        Box(rock, 0, 0.5f, 0.5f, 0.5f, false);
        rock.AddComponent<Rigidbody>().isKinematic = true;
        rockPrefab = Engine.MakeAsset(rock);

        // The camera sits 1.8 above the road and 4.5 behind the player, at z 0.5, and CameraFollow
        // keeps that offset.
        var camera = Obj("Main Camera", null, 0, Road + 1.8f, 5 - 4.5f, "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFollow>();
        // The health bar starts full at 1.
        var health = Ui("HealthBar", null, true, "HealthBar").AddComponent<Slider>();
        health.value = 1;
        control.healthBar = health;
        Ui("ObjectiveMission", null, true, "ObjectiveMission");
        tutorialPanel = Ui("tutorialPanel", null, false);
        shootingHint = Ui("shootingHint", null, false);
        shootingHint.AddComponent<TurningOffTutorial>();

        var manager = Obj("GameManager").AddComponent<GameManager>();
        manager.showDiamond = Ui("showDiamond", null).AddComponent<Text>();
        manager.showCoin = Ui("showCoin", null).AddComponent<Text>();
        manager.showTime = Ui("showTime", null).AddComponent<Text>();
        manager.detectRockHit = detector;
        manager.detectPos = player.transform;
        return player;
    }

    /// <summary>A segment of road, 200 long along +z, in three lanes (x -3, 0, 3) with its top at the
    /// segment's height: revive point first, ground below, coins in lane 0, magnets, speed-ups and a
    /// special item. With hazards, an obstacle in lane -3, a hole in lane 3, the tutorial triggers and
    /// a shoot zone whose two monsters stand beyond it.</summary>
    static GameObject Segment(string name, float z, bool hazards)
    {
        // The segment's origin is at road height, so children at y 0 stand on the road's top.
        var segment = Obj(name, null, 0, Road, z);
        // Created first so it becomes the segment's first child, the revive point.
        Obj("RevivePos", segment.transform, 0, 0, 2, TAGS.rivivePosTags);
        var road = Obj("Road", segment.transform);
        // Each strip is 3 wide and 1 thick, centred 0.5 down so its top is at y 0, and runs from
        // "from" to "to" along z.
        void Strip(float lane, float from, float to) { Box(road, -0.5f, 3, 1, to - from, false, (from + to) / 2, lane); }
        Strip(-3, 0, 200);
        Strip(0, 0, 200);
        if (hazards)
        {
            // With hazards, lane 3 has a gap from z 30 to 40, which the Hole fills.
            Strip(3, 0, 30);
            Strip(3, 40, 200);
        }
        else Strip(3, 0, 200);
        // A floor centred at z 100 and 12 wide, with its top 10 units below the road.
        Box(Obj("Ground", segment.transform, tag: TAGS.groundEnv), -10.5f, 12, 1, 200, false, 100);
        // Ten coins in the middle lane, every 15 units from z 20 to 155.
        for (int i = 0; i < 10; i++) Box(Obj("Coin", segment.transform, 0, 1, 20 + 15 * i, TAGS.pickupCoin), 0, 0.8f, 0.8f, 0.8f, true);
        foreach (float lane in new[] { -3f, 0f, 3f })
        {
            Box(Obj("Magnet", segment.transform, lane, 1, 100, TAGS.magnetProps), 0, 1, 1, 1, true);
            Box(Obj("SpeedUp", segment.transform, lane, 1, 170, TAGS.pickupSpeedUp), 0, 1, 1, 1, true);
        }
        Box(Obj("SpecialItem", segment.transform, 0, 1, 130, TAGS.specialItems), 0, 1, 1, 1, true);
        // Created even without hazards, because ZombieRoad looks up the group by name in every
        // segment.
        var zombies = Obj("Zombies", segment.transform);
        if (hazards)
        {
            Box(Obj("Props", segment.transform, -3, 0, 35, TAGS.propsEnviroment), 1, 2, 2, 1, false);
            // The box is offset 5 along z and 10 deep, so it covers z 30 to 40 and y -10 to 0,
            // matching the gap.
            Box(Obj("Hole", segment.transform, 3, 0, 30, TAGS.holeZone), -5, 3, 10, 10, true, 5);
            var tutorial = Obj("TutorialTrigger", segment.transform, 0, 0, 10);
            Box(tutorial, 2, 9, 4, 1, true);
            tutorial.AddComponent<TutorialScript>().tutorialPanel = tutorialPanel;
            var hint = Obj("ShootingTutorialTrigger", segment.transform, 0, 0, 55);
            Box(hint, 2, 9, 4, 1, true);
            hint.AddComponent<ShootinTutorial>().text = shootingHint;
            // The box is centred 20 ahead and 40 long, so the zone runs from z 60 to 100 and the
            // monsters at 110 and 114 stand past its end.
            Box(Obj("ShootZone", segment.transform, 0, 0, 60, TAGS.shootZone), 2, 9, 4, 40, true, 20);
            Monster(zombies.transform, TAGS.enemy, TAGS.handHoldRockGolem, 0, 110);
            Monster(zombies.transform, TAGS.forestEnemy, TAGS.handHoldRockForest, -3, 114);
        }
        return segment;
    }

    static void Monster(Transform group, string tag, string handTag, float x, float z)
    {
        var monster = Obj(tag, group, x, 0, z, tag);
        Box(monster, 1.5f, 1.5f, 3, 1.5f, false);
        monster.AddComponent<Animator>();
        monster.AddComponent<EnemyControl>().rockPrefab = rockPrefab;
        // The tag lets EnemyControl.Start find the hand that rocks are thrown from.
        Obj("Hand", monster.transform, 0.8f, 2.5f, 0, handTag);
    }

    /// <summary>
    /// Trigger boxes are 9 wide, covering all three lanes, 4 high from the segment's top, and 1
    /// deep.
    /// </summary>
    static GameObject Trigger(string name, GameObject segment, float z, bool active)
    {
        var go = Obj(name, segment.transform, 0, 0, z, active: active);
        Box(go, 2, 9, 4, 1, true);
        return go;
    }

    /// <summary>The run's road: two segments under ZombieLoop. Each SpawnZombie has the other segment
    /// put ahead; each PlayerExit, just past its segment's end where the player stands on the next one,
    /// hands on to the other segment's spawner and exit.</summary>
    static void ZombieRoad(GameObject player)
    {
        var loop = Obj("ZombieLoop", tag: "GeneratedZombie").AddComponent<ZombieLoop>();
        var segments = new[] { Segment("SegmentA", 0, true), Segment("SegmentB", 200, false) };
        // Only segment A starts tagged ActivateMap, the tag ZombieLoop.GenerateEnv uses to find
        // the current segment.
        segments[0].tag = "ActivateMap";
        loop.loopRefabs = segments;
        loop.currentMap = segments[0];
        var exits = new PlayerExit[2];
        var spawners = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // Only segment A's spawner and exit start active; B's are turned on through the exit
            // links below.
            spawners[i] = Trigger("SpawnZombie", segments[i], 1, i == 0);
            var spawn = spawners[i].AddComponent<SpawnZombie>();
            spawn.map = spawn.currentMap = segments[i];
            spawn.player = player;
            // Searching with true includes inactive objects; First throws if a segment has no
            // Zombies group.
            spawn.turnOnZombie = segments[i].GetComponentsInChildren<Transform>(true).First(t => t.name == "Zombies").gameObject;
            // Placed 1.5 past the segment's 200-unit end.
            exits[i] = Trigger("PlayerExit", segments[i], 201.5f, i == 0).AddComponent<PlayerExit>();
        }
        for (int i = 0; i < 2; i++)
        {
            exits[i].envSpawner = spawners[1 - i];
            exits[i].activeNextPathch = exits[1 - i].gameObject;
        }
    }

    /// <summary>NoZombieLoop's road: passing a segment's SpawnNoZombie puts the other segment ahead, 1
    /// higher, so the player steps up onto it.</summary>
    static void NoZombieRoad(GameObject player)
    {
        var loop = Obj("NoZombieLoop", tag: "NoGeneratedZombie").AddComponent<NoZombieLoop>();
        // Segment B waits far behind, at z -1000, until a spawner moves it.
        var segments = new[] { Segment("SegmentA", 0, true), Segment("SegmentB", -1000, false) };
        segments[0].tag = "ActivateMap";
        loop.loopRefabs = segments;
        loop.currentMap = segments[0];
        foreach (var segment in segments)
            Trigger("SpawnNoZombie", segment, 20, true).AddComponent<SpawnNoZombie>().currentMap = segment;
        // A step offset of 1.2 lets the controller climb the 1-unit rise onto the next segment.
        player.GetComponent<CharacterController>().stepOffset = 1.2f;
    }

    /// <summary>CharControl's runner toward -z with GenerateInfinite, SpawnNext and SpawnPath.</summary>
    static void Generated()
    {
        var runner = Obj("Runner", tag: TAGS.player);
        runner.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        runner.AddComponent<CharControl>();
        var generate = Obj("GenerateInfinite", tag: "Generated").AddComponent<GenerateInfinite>();
        var segments = new[] { Obj("Segment0", tag: "ActivateMap"), Obj("Segment1", null, 0, 0, 1000) };
        generate.loopRefabs = segments;
        generate.currentMap = segments[0];
        // Both triggers sit at z -10, ahead of a runner moving toward -z.
        Trigger("SpawnNext", segments[0], -10, true).AddComponent<SpawnNext>().currentMap = segments[0];
        Trigger("SpawnPath", segments[1], -10, true).AddComponent<SpawnPath>().currentMap = segments[1];
    }

    /// <summary>TestRagdoll with a prop falling onto it, and GetListItem over its children.</summary>
    static void Rigs()
    {
        var rig = Obj("TestRagdoll");
        // Turned 90 degrees about y, so Show prints its rotation.
        rig.transform.rotation = Quaternion.Euler(0, 90, 0);
        rig.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
        rig.AddComponent<Rigidbody>();
        rig.AddComponent<Animator>().AddTransition(TAGS.startGame, TAGS.running);
        for (int i = 0; i < 2; i++) Obj("Bone" + i, rig.transform).AddComponent<Rigidbody>();
        rig.AddComponent<TestRagdoll>();
        // The prop's box has its bottom at the prop's origin, 6 above the rig, and its Rigidbody
        // lets it fall.
        var prop = Obj("FallingProp", null, 0, 6, 0, TAGS.propsEnviroment);
        Box(prop, 0.5f, 1, 1, 1, false);
        prop.AddComponent<Rigidbody>();
        var list = Obj("GetListItem");
        Obj("Item1", list.transform);
        // One active and one hidden child, so the count that Show prints for the list can be
        // checked.
        Obj("Item2", list.transform, active: false);
        list.AddComponent<GetListItem>();
    }
}
