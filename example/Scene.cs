// Stand-in for the game's Unity scene: builds in code, in its plainest working form, every object the
// scripts expect. Art is blank: sprites are placeholders named after the array and index they fill.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Build is the entry point. It resets the engine, sets screen and platform, and fixes which
    /// layers collide. It then creates camera, canvas, player, levels, prefabs and tutorial duck,
    /// and finally fills every still-empty public reference on the PlayerController. The helpers
    /// below it create objects through World and Ui and share the static canvas and uiCount, so
    /// they must only run inside Build after the canvas has been made.
    /// </summary>
    public static class Scene
    {
        // The project's layers and the pairs of them that meet (its layer collision matrix).
        public const int Default = 0, Water = 4, PlayerBody = 8, PlayerWaterRange = 9, PlayerSpook = 10, Fish = 11,
            FishSenses = 12, Land = 13, Bait = 14, Splash = 15, Animals = 16;
        /// <summary>
        /// Each pair is listed once in either order; Build checks both orders.
        /// </summary>
        static readonly (int, int)[] meeting =
        {
            (PlayerBody, Default), (PlayerBody, Land), (PlayerWaterRange, Water), (PlayerSpook, FishSenses),
            (Fish, Land), (Fish, Splash), (FishSenses, Bait), (Animals, Land),
        };

        /// <summary>
        /// This sets the length of each placeholder sprite array, keyed by field name. A name not
        /// listed here gets 2 sprites.
        /// </summary>
        static readonly Dictionary<string, int> spriteCounts = new Dictionary<string, int>
        {
            ["titleScreenBGSprites"] = 6, ["titleCloudsAnimationSprites"] = 7, ["titleBird1AnimationSprites"] = 18,
            ["titleBird2AnimationSprites"] = 9, ["hintsSprites"] = 80, ["tutorialSpriteArray"] = 11, ["mapSelectBGSprites"] = 4,
            ["weatherSpriteIcons"] = 3, ["mayflySpriteIcons"] = 2, ["sunnyEffectSprites"] = 101, ["vibrationMutedGraphics"] = 2,
            ["audioMutedGraphics"] = 2, ["GUIRodSprites"] = 12, ["UpMidDownRodSprites"] = 6, ["pcMovementOverlaySprites"] = 4,
            ["listOfMapSelectionPolaroidPopups"] = 14, ["PolaroidBGSprites"] = 59, ["smallFishGUISpritesArray"] = 9,
            ["mediumFishGUISpritesArray"] = 9, ["largeFishGUISpritesArray"] = 9, ["tackleBoxSprites"] = 8,
            ["BaitSpritesForTensionMeter"] = 3, ["swipingAnimationSprites"] = 5, ["duckIconSprites"] = 6,
        };

        /// <summary>
        /// This is the parent for Ui objects given no parent. Build sets it before its first Ui
        /// call, and a second Build replaces it.
        /// </summary>
        static Transform canvas;
        /// <summary>
        /// This numbers the Ui objects so they spread over a grid. It restarts at 0 on every Build.
        /// </summary>
        static int uiCount;

        /// <summary>Empties the engine and builds the scene; the player's Start runs on the first frame.</summary>
        public static PlayerController Build(bool android = false, int width = 1280, int height = 720)
        {
            // Emptying the engine first keeps objects from an earlier Build out of Find results
            // and scripts' lookups.
            Engine.Reset();
            Screen.width = width; Screen.height = height;
            Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.WindowsPlayer;
            uiCount = 0;
            // All 528 unordered pairs of the 32 layers are visited, including a layer with itself.
            // Every pair not in meeting is ignored: (Fish, Land) collides, while (Fish, Fish) does
            // not.
            for (int a = 0; a < 32; a++)
                for (int b = a; b < 32; b++)
                    Physics2D.IgnoreLayerCollision(a, b, !meeting.Contains((a, b)) && !meeting.Contains((b, a)));

            GameObject camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            // The orthographic size 1.2 gives a view 2.4 world units tall. It is centred on (3.2,
            // 2.4), the middle of the 6.4 by 4.8 areas that the level boundaries enclose.
            camera.GetComponent<Camera>().orthographicSize = 1.2f;
            camera.transform.position = new Vector3(3.2f, 2.4f, -10f);

            // The canvas must exist before the first Ui call below, because Ui parents to it by
            // default.
            canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler)).transform;

            // The player and what hangs on it.
            GameObject player = World("Player", null, 3.2f, 2.4f, PlayerBody);
            var pc = player.AddComponent<PlayerController>();
            player.AddComponent<Rigidbody2D>();
            player.AddComponent<Animator>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<CircleCollider2D>().radius = 0.05f;
            player.AddComponent<PositionRendererSorter>();
            // These children sit on the player's position. Circle makes them triggers because of
            // their layers, while the player's own body circle stays solid.
            Circle(World("Water Range", player.transform, 3.2f, 2.4f, PlayerWaterRange), 0.3f).gameObject.AddComponent<PlayerDetectWater>();
            Circle(World("Spook Radius", player.transform, 3.2f, 2.4f, PlayerSpook), 0.4f).gameObject.AddComponent<PlayerSpookFish>();
            // Both aim references are empty transforms at the player's start position.
            pc.castingAngleReference = World("castingAngleReference", player.transform, 3.2f, 2.4f);
            pc.castingAngleBoundsReference = World("castingAngleBoundsReference", player.transform, 3.2f, 2.4f);

            GameObject bait = World("Bait In Water", null, 0, 0, Bait);
            bait.AddComponent<SpriteRenderer>(); bait.AddComponent<Animator>(); bait.AddComponent<Rigidbody2D>();
            Circle(bait, 0.02f);
            // The bait starts at the origin on the Bait layer. Its circle is a trigger, and that
            // layer meets only FishSenses.
            pc.BaitInWaterReference = bait;

            GameObject text = new GameObject("Text Phrases", typeof(RectTransform), typeof(TextMeshPro));
            text.AddComponent<TextPhrasesOffset>();
            pc.TextPhrasesReference = text;

            pc.referenceAudioScript = BuildAudio();
            // These fields are set by name through reflection. Each gets its own SpriteRenderer
            // object at the origin on the Default layer.
            foreach (string effect in new[] { "sunnyEffectReference", "cloudEffectReference", "rainEffectReference", "snowEffectReference", "blizzardEffectReference", "downpourEffectReference" })
                typeof(PlayerController).GetField(effect).SetValue(pc, World(effect, null, 0, 0, Default, typeof(SpriteRenderer)));

            // The GUI parts the scripts take apart by child index.
            pc.tensionBarReference = Ui("tensionBarReference");
            ((RectTransform)pc.tensionBarReference.transform).rect = new Rect(0, 0, 40, 256);
            // The order of the Ui calls fixes child order, so Bait Icon is child 0 of the tension
            // bar.
            Ui("Bait Icon", pc.tensionBarReference.transform);
            pc.TackleBoxReference = Ui("TackleBoxReference");
            foreach (string compartment in new[] { "Dry Fly", "Wet Fly", "Streamer" }) Ui(compartment, pc.TackleBoxReference.transform);
            pc.referenceToUpMidDownRod = Ui("referenceToUpMidDownRod");
            foreach (string part in new[] { "Hand", "Up", "Mid", "Down" }) Ui(part, pc.referenceToUpMidDownRod.transform);
            pc.referenceToMapSelectionScreen_FishingLicensePopup = Ui("referenceToMapSelectionScreen_FishingLicensePopup");
            foreach (string line in new[] { "Exp", "Total Fish", "Unlocked", "Locked" }) Ui(line, pc.referenceToMapSelectionScreen_FishingLicensePopup.transform);
            pc.TrophyRoomReference = Ui("TrophyRoomReference");
            // Each polaroid gets the same four children in the same order (see Polaroid). The
            // trophy room therefore has 12 alike entries, and the big polaroid has the same
            // layout.
            for (int i = 0; i < 12; i++) Polaroid("Polaroid " + i, pc.TrophyRoomReference.transform);
            pc.referenceToBigPolaroid = Polaroid("referenceToBigPolaroid", canvas);
            // The eight map popups are separate canvas children, not children of one parent.
            pc.referenceToMapPopups = Enumerable.Range(0, 8).Select(i => Ui("referenceToMapPopups[" + i + "]")).ToArray();

            // Pointer-over-GUI areas: the rod button and the aim confirmation icons, and a UI blocker panel.
            pc.fishingRodButtonReference = Hoverable("fishingRodButtonReference", width - 80, 80, pc);
            pc.AngleConfirmationIconsReference = Hoverable("AngleConfirmationIconsReference", width - 80, 220, pc);
            GameObject blocker = Ui("UI Blocker Panel");
            // With the default height of 720, the blocker sits at (90, 660) with a 160 by 100
            // rect.
            blocker.transform.position = new Vector3(90, height - 60, 0);
            ((RectTransform)blocker.transform).rect = new Rect(0, 0, 160, 100);
            blocker.AddComponent<MouseInputUIBlocker>();

            // The phone's stick, on a camera canvas so its drag is in world units.
            GameObject stickCanvas = new GameObject("Joystick Canvas", typeof(RectTransform), typeof(Canvas));
            stickCanvas.GetComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
            stickCanvas.GetComponent<Canvas>().worldCamera = camera.GetComponent<Camera>();
            pc.JoyStickReference = new GameObject("JoyStickReference", typeof(RectTransform));
            // SetParent with false keeps local values rather than world position, so both stick
            // objects take their placement from the stick canvas.
            pc.JoyStickReference.transform.SetParent(stickCanvas.transform, false);
            pc.referenceToJoystick = new GameObject("Joystick", typeof(RectTransform), typeof(bl_Joystick), typeof(Image));
            pc.referenceToJoystick.transform.SetParent(pc.JoyStickReference.transform, false);
            var controller = pc.referenceToJoystick.AddComponent<bl_ControllerExample>();
            // The controller's Joystick field is non-public, so reflection binds it to the
            // bl_Joystick on the same object.
            typeof(bl_ControllerExample).GetField("Joystick", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(controller, pc.referenceToJoystick.GetComponent<bl_Joystick>());

            // These run before the loop below, so the fields they fill are already non-null and
            // are left alone there.
            BuildLevels(pc);
            BuildPrefabs(pc);
            BuildDuck(pc);

            // Every other reference the scripts read: a UI object named after its field.
            foreach (FieldInfo f in typeof(PlayerController).GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                // Fields already set are kept. ActiveWaterCollidersReference stays null. Fields of
                // types not listed below are also left unset.
                if (f.GetValue(pc) != null || f.Name == "ActiveWaterCollidersReference") continue;
                if (f.FieldType == typeof(GameObject)) f.SetValue(pc, Ui(f.Name));
                else if (f.FieldType == typeof(Image)) f.SetValue(pc, Ui(f.Name).GetComponent<Image>());
                else if (f.FieldType == typeof(TextMeshProUGUI)) f.SetValue(pc, Ui(f.Name).GetComponent<TextMeshProUGUI>());
                else if (f.FieldType == typeof(CanvasScaler)) f.SetValue(pc, canvas.GetComponent<CanvasScaler>());
                else if (f.FieldType == typeof(Sprite[])) f.SetValue(pc, Sprites(f.Name));
                else if (f.FieldType == typeof(Texture2D)) f.SetValue(pc, new Texture2D { name = f.Name });
                else if (f.FieldType == typeof(Texture)) f.SetValue(pc, new Texture { name = f.Name });
            }
            return pc;
        }

        /// <summary>
        /// This creates one System object carrying the AudioScript and all of its sources. The
        /// clips are empty AudioClips told apart only by name.
        /// </summary>
        static AudioScript BuildAudio()
        {
            GameObject system = new GameObject("System");
            var audio = system.AddComponent<AudioScript>();
            audio.soundEffects = new[]
            {
                "Alpine Cave", "Buy Item", "Camera", "Click Interface", "DuckDialog", "Errored", "Find Gold", "Flop Net",
                "Flycasting Launch", "Line Tension High", "Linesnap", "Quack", "Quack11", "Quack12", "Quack2", "Quack3",
                "Random Big Splash", "Random Burst Of Drag", "Random Hookup", "Random Jump", "Redrock Cave", "Rocky Cave", "Turn Page",
            }.Select(n => new AudioClip(n)).ToArray();
            // These give 17 ambient clips named "ambientClips[0]" through "ambientClips[16]".
            audio.ambientClips = Enumerable.Range(0, 17).Select(i => new AudioClip("ambientClips[" + i + "]")).ToArray();
            audio.musicClip = new AudioClip("musicClip");
            AudioSource Source(string clip, bool loop)
            {
                var s = system.AddComponent<AudioSource>();
                s.clip = clip == null ? null : new AudioClip(clip);
                s.loop = loop;
                return s;
            }
            // The background source starts with no clip, unlike the others.
            audio.backgroundSource = Source(null, true);
            audio.reelingInSource = Source("Reelingin", true);
            audio.mendingLineSource = Source("Mending Line", true);
            audio.flycastingSource = Source("Flycasting", true);
            audio.walkingOnGrassSource = Source("walkingOnGrassSource", true);
            audio.walkingOnSnowSource = Source("walkingOnSnowSource", true);
            audio.walkingOnWaterSource = Source("walkingOnWaterSource", true);
            return audio;
        }

        /// <summary>The ten levels: water, shores, spawners, animals, caves, warps, popups, trees and wading zones.</summary>
        static void BuildLevels(PlayerController pc)
        {
            GameObject beaver = Level(pc, "Beaver Pond", "BeaverPond", 1.0f, 0.6f, 5.6f, 4.4f);
            GameObject alpine = Level(pc, "Alpine Lake", "AlpineLake", 1.0f, 1.0f, 5.6f, 3.0f);
            GameObject redrock = Level(pc, "Redrock Canyon", "RedrockCanyon", 0.6f, 1.0f, 5.4f, 3.6f);
            GameObject falls = Level(pc, "Falls Creek", "FallsCreek", 2.5f, 0.9f, 4.0f, 4.6f);
            GameObject pine = Level(pc, "Pine Creek", "PineCreek", 0.4f, 0.7f, 5.8f, 4.2f);
            GameObject forest = Level(pc, "Forest Pond", "ForestPond", 1.0f, 0.8f, 5.6f, 4.2f);
            GameObject rocky = Level(pc, "Rocky Canyon", "RockyCanyon", 0.4f, 0.8f, 6.0f, 2.8f);
            pc.CaveRockyCanyonLevel = Cave("Cave Rocky Canyon");
            pc.CaveRedrockCanyonLevel = Cave("Cave Redrock Canyon");
            pc.CaveAlpineLakeLevel = Cave("Cave Alpine Lake");
            // This is the falls level's own spawner, found by the name Level gave it.
            pc.referenceToFishSpawnerTutorial = Child(falls, "Fish Spawner");

            Animal(beaver, "Beaver", 3.0f, 2.0f).AddComponent<NPCAI>();
            Animal(beaver, "Mallard Duck", 4.5f, 3.0f).AddComponent<NPCAI>();
            // Land animals get their npcType on the level copy, the same way as on the prefabs.
            Animal(forest, "Squirrel", 5.9f, 1.5f).AddComponent<LandNPCAI>().type = LandNPCAI.npcType.Squirrel;
            Animal(forest, "Elk", 0.5f, 4.5f).AddComponent<LandNPCAI>().type = LandNPCAI.npcType.Elk;
            Animal(pine, "BirdFlock", 6.1f, 2.0f).AddComponent<LandNPCAI>().type = LandNPCAI.npcType.BirdFlock;
            // Only these three levels get outer walls, on the Land layer at the edges of the 6.4
            // by 4.8 area.
            foreach (GameObject level in new[] { pine, alpine, forest })
            {
                Box(World("Area Boundary Left", level.transform, 0f, 2.4f, Land), 0.1f, 4.8f);
                Box(World("Area Boundary Right", level.transform, 6.4f, 2.4f, Land), 0.1f, 4.8f);
                Box(World("Area Boundary Bottom", level.transform, 3.2f, 0f, Land), 6.4f, 0.1f);
                Box(World("Area Boundary Top", level.transform, 3.2f, 4.8f, Land), 6.4f, 0.1f);
            }

            Tree(forest, 5.9f, 0.9f);
            Tree(pine, 3.4f, 0.3f);
            // The splash trigger is on the Splash layer, which meets only Fish.
            Trigger<SplashAtBottomWaterfall>(falls, "Waterfall Splash", 3.2f, 4.3f, 0.6f, 0.3f, Splash);

            // A ford at Pine Creek: its popup, the blocker that boots clear, and the wading zone behind it.
            Trigger<InfoPopup>(pine, "Ford Info Popup", 1.75f, 0.35f, 0.2f, 0.4f).type = 20;
            // Box never sets isTrigger, so this shallow-water box stays a solid collider on the
            // Default layer. Its tag is what tells it apart.
            GameObject ford = Box(World("Shallow Water", pine.transform, 1.5f, 0.35f), 0.1f, 0.5f).gameObject;
            ford.tag = "Shallow Water";
            Trigger<WalkingOnWater>(pine, "Wading Zone", 1.0f, 0.35f, 0.6f, 0.4f);
            Trigger<InfoPopup>(forest, "Easter Egg Popup", 6.1f, 2.0f, 0.2f, 0.2f).type = 300;

            // Caves: warps in (flashlight only) and out, their flashlight popups and their gold.
            Trigger<WarpTo>(rocky, "Cave Entrance", 2.18f, 3.6f, 0.3f, 0.2f).changeToLevel = "Cave Rocky Canyon";
            Trigger<InfoPopup>(rocky, "Cave Info Popup", 2.18f, 3.35f, 0.3f, 0.06f).type = 200;
            // Cave exits hang on the cave objects, which start inactive like the levels.
            Trigger<WarpToNormal>(pc.CaveRockyCanyonLevel, "Cave Exit", 1.35f, 0.15f, 0.4f, 0.1f).changeToLevel = "Rocky Canyon Cave Exit";
            Trigger<WarpTo>(redrock, "Cave Entrance", 0.3f, 4.4f, 0.3f, 0.2f).changeToLevel = "Enter Redrock Cave";
            Trigger<WarpToNormal>(pc.CaveRedrockCanyonLevel, "Cave Exit", 0.589f, 4.2f, 0.3f, 0.1f).changeToLevel = "Exit Redrock Cave";
            Trigger<WarpTo>(alpine, "Cave Entrance", 4.735f, 3.8f, 0.3f, 0.2f).changeToLevel = "Enter Alpine Cave";
            Trigger<WarpToNormal>(pc.CaveAlpineLakeLevel, "Cave Exit", 2.9f, -0.15f, 0.4f, 0.1f).changeToLevel = "Exit Alpine Cave";
            // Each gold pickup is named after its foundType (see Gold), so one string sets both.
            pc.referenceTo5GoldInRockyCanyonCave = Gold(pc.CaveRockyCanyonLevel, "5 Gold", 1.35f, 1.2f);
            pc.referenceTo3GoldInRedrockCanyonCave = Gold(pc.CaveRedrockCanyonLevel, "3 Gold Redrock", 1.2f, 3.746f);
            pc.referenceTo2GoldInAlpineLakeCave = Gold(pc.CaveAlpineLakeLevel, "2 Gold Alpine", 2.9f, 0.6f);
            pc.referenceTo2GoldInAlpineLakeCave2 = Gold(pc.CaveAlpineLakeLevel, "2 Gold Alpine2", 3.3f, 0.6f);
            pc.referenceTo2GoldInAlpineLakeCave3 = Gold(pc.CaveAlpineLakeLevel, "2 Gold Alpine3", 3.7f, 0.6f);
            pc.referenceTo2GoldInAlpineLakeCave4 = Gold(pc.CaveAlpineLakeLevel, "2 Gold Alpine4", 4.1f, 0.6f);
            pc.referenceTo2GoldInAlpineLakeCave5 = Gold(pc.CaveAlpineLakeLevel, "2 Gold Alpine5", 4.5f, 0.6f);

            GameObject line = World("Verlet Line", falls.transform, 3.0f, 3.0f);
            // The line's point array has 100 elements, each left at its default value.
            line.AddComponent<ParticleClass>().PointArray = new Point[100];
            line.AddComponent<PositionRendererSorter>();
        }

        /// <summary>A level with one water area (a trigger polygon), the shores around it, a fish spawner and an animal holder.</summary>
        static GameObject Level(PlayerController pc, string name, string field, float x0, float y0, float x1, float y1)
        {
            GameObject level = World(name, null, 0, 0);
            // The level is switched off before its children are added, so all of them start
            // inactive in the hierarchy.
            level.SetActive(false);
            typeof(PlayerController).GetField(field + "Level").SetValue(pc, level);
            GameObject water = World(field + "WaterColliders", level.transform, 0, 0);
            typeof(PlayerController).GetField(field + "WaterCollidersReference").SetValue(pc, water);
            var polygon = World("Water", water.transform, 0, 0, Water).AddComponent<PolygonCollider2D>();
            polygon.isTrigger = true;
            // The water is an axis-aligned rectangle from (x0, y0) to (x1, y1).
            polygon.points = new[] { new Vector2(x0, y0), new Vector2(x1, y0), new Vector2(x1, y1), new Vector2(x0, y1) };
            float cx = (x0 + x1) / 2, cy = (y0 + y1) / 2;
            // The shores are 0.04-thick Land strips whose inner edges touch the water rectangle.
            // The top and bottom strips are 0.08 longer so the corners are closed. For Beaver
            // Pond, cx is 3.3 and the bottom strip is centred at y 0.58 with width 4.68.
            Box(World("Shore", level.transform, cx, y0 - 0.02f, Land), x1 - x0 + 0.08f, 0.04f);
            Box(World("Shore", level.transform, cx, y1 + 0.02f, Land), x1 - x0 + 0.08f, 0.04f);
            Box(World("Shore", level.transform, x0 - 0.02f, cy, Land), 0.04f, y1 - y0);
            Box(World("Shore", level.transform, x1 + 0.02f, cy, Land), 0.04f, y1 - y0);
            World("Fish Spawner", level.transform, 0, 0).AddComponent<FishSpawner>();
            World("NPCs In Scene", level.transform, 0, 0);
            return level;
        }

        static GameObject Cave(string name)
        {
            GameObject cave = World(name, null, 0, 0);
            cave.SetActive(false);
            return cave;
        }

        /// <summary>
        /// Every prefab is registered with Engine.MakePrefab right after World creates it, before
        /// its other components are added. The Ghost Elk uses the Elk npcType.
        /// </summary>
        static void BuildPrefabs(PlayerController pc)
        {
            pc.smallFishGameObject = FishPrefab("Small Fish", LiveFish.fishSizes.Small, false);
            pc.mediumFishGameObject = FishPrefab("Medium Fish", LiveFish.fishSizes.Medium, false);
            pc.largeFishGameObject = FishPrefab("Large Fish", LiveFish.fishSizes.Large, false);
            pc.trophyFishGameObject = FishPrefab("Trophy Fish", LiveFish.fishSizes.Large, true);
            pc.beaverPrefab = AnimalPrefab("Beaver");
            pc.beaverPrefab.AddComponent<NPCAI>();
            pc.mallardDuckPrefab = AnimalPrefab("Mallard Duck");
            pc.mallardDuckPrefab.AddComponent<NPCAI>();
            pc.squirrelPrefab = AnimalPrefab("Squirrel");
            pc.squirrelPrefab.AddComponent<LandNPCAI>().type = LandNPCAI.npcType.Squirrel;
            pc.elkPrefab = AnimalPrefab("Elk");
            pc.elkPrefab.AddComponent<LandNPCAI>().type = LandNPCAI.npcType.Elk;
            pc.ghostElkPrefab = AnimalPrefab("Ghost Elk");
            pc.ghostElkPrefab.AddComponent<LandNPCAI>().type = LandNPCAI.npcType.Elk;
            pc.bigFootPrefab = AnimalPrefab("Bigfoot");
            pc.bigFootPrefab.AddComponent<LandNPCAI>().type = LandNPCAI.npcType.Bigfoot;
        }

        static GameObject FishPrefab(string name, LiveFish.fishSizes size, bool trophy)
        {
            // The fish body is a solid 0.03 circle on the Fish layer, which meets only Land and
            // Splash.
            GameObject fish = World(name, null, 0, 0, Fish);
            Engine.MakePrefab(fish);
            fish.AddComponent<Rigidbody2D>(); fish.AddComponent<Animator>(); fish.AddComponent<SpriteRenderer>();
            Circle(fish, 0.03f);
            var live = fish.AddComponent<LiveFish>();
            live.fishSize = size;
            live.isTrophy = trophy;
            // The three sense circles are triggers on FishSenses, with radii 0.25, 0.15 and 0.5.
            // That layer meets the player's spook radius and the bait.
            Circle(World("Fish Spooked Radius", fish.transform, 0, 0, FishSenses), 0.25f).gameObject.AddComponent<FishSpookedRadius>();
            Circle(World("Fish Detection", fish.transform, 0, 0, FishSenses), 0.15f).gameObject.AddComponent<FishDetection>();
            Circle(World("Bite Radius", fish.transform, 0, 0, FishSenses), 0.5f).gameObject.AddComponent<FishBiteDetectRadius>();
            return fish;
        }

        static GameObject AnimalPrefab(string name)
        {
            GameObject animal = World(name, null, 0, 0, Animals);
            Engine.MakePrefab(animal);
            AnimalParts(animal);
            return animal;
        }

        static GameObject Animal(GameObject level, string name, float x, float y)
        {
            // This needs the level's "NPCs In Scene" child, which Level creates. Child returns
            // null for a level without one, and reading its transform throws.
            GameObject animal = World(name, Child(level, "NPCs In Scene").transform, x, y, Animals);
            AnimalParts(animal);
            return animal;
        }

        static void AnimalParts(GameObject animal)
        {
            animal.AddComponent<Rigidbody2D>(); animal.AddComponent<Animator>(); animal.AddComponent<SpriteRenderer>();
            Circle(animal, 0.05f);
            // The spook child takes the animal's current world position: the origin for prefabs,
            // the placed spot for scene animals. It carries only a trigger circle on FishSenses
            // and no script.
            Circle(World("Fish Spooked Radius", animal.transform, animal.transform.position.x, animal.transform.position.y, FishSenses), 0.3f);
        }

        static void BuildDuck(PlayerController pc)
        {
            // The duck starts inactive. Both player references below point at this one object.
            GameObject duck = World("Tutorial Duck", null, 4.891f, 4.153f);
            duck.SetActive(false);
            duck.AddComponent<Animator>(); duck.AddComponent<Rigidbody2D>(); duck.AddComponent<SpriteRenderer>();
            var ai = duck.AddComponent<TutorialDuckAI>();
            ai.referenceToSwipingAnimationImage = Ui("referenceToSwipingAnimationImage").GetComponent<Image>();
            ai.referenceToDuckImage = Ui("referenceToDuckImage").GetComponent<Image>();
            ai.swipingAnimationSprites = Sprites("swipingAnimationSprites");
            ai.duckIconSprites = Sprites("duckIconSprites");
            pc.referenceToDuckTutorialGameObject = duck;
            pc.referenceToTutorialDuck = duck;
        }

        static void Tree(GameObject level, float x, float y)
        {
            GameObject tree = World("Tree", level.transform, x, y);
            // The tree is a 0.3 by 0.4 trigger, so it does not block movement.
            Box(tree, 0.3f, 0.4f).isTrigger = true;
            tree.AddComponent<TreeCode>();
            tree.AddComponent<SpriteRenderer>();
            // The negative y_offset is passed to the sorter; its effect on ordering is up to
            // PositionRendererSorter.
            tree.AddComponent<PositionRendererSorter>().y_offset = -0.2f;
        }

        static GameObject Gold(GameObject cave, string foundType, float x, float y)
        {
            var pickup = Trigger<GoldPickup>(cave, foundType, x, y, 0.15f, 0.15f);
            pickup.foundType = foundType;
            return pickup.gameObject;
        }

        /// <summary>
        /// The zone's layer defaults to Default; only callers that pass a layer, such as the
        /// splash, change it.
        /// </summary>
        static T Trigger<T>(GameObject level, string name, float x, float y, float w, float h, int layer = Default) where T : Component
        {
            GameObject zone = World(name, level.transform, x, y, layer);
            Box(zone, w, h).isTrigger = true;
            return zone.AddComponent<T>();
        }

        static GameObject World(string name, Transform parent, float x, float y, int layer = Default, params Type[] components)
        {
            // The layer is set at creation, before any collider is added, because Circle reads it
            // to decide isTrigger.
            var go = new GameObject(name) { layer = layer };
            if (parent != null) go.transform.SetParent(parent);
            // The position is set after parenting and is a world position, so children are placed
            // in the level's coordinates with the level at the origin.
            go.transform.position = new Vector3(x, y, 0);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }

        static CircleCollider2D Circle(GameObject go, float radius)
        {
            var c = go.AddComponent<CircleCollider2D>();
            c.radius = radius;
            // Circles become triggers only on the FishSenses, PlayerWaterRange, PlayerSpook and
            // Bait layers. Bodies on Default, PlayerBody, Fish and Animals stay solid.
            c.isTrigger = go.layer == FishSenses || go.layer == PlayerWaterRange || go.layer == PlayerSpook || go.layer == Bait;
            return c;
        }

        static BoxCollider2D Box(GameObject go, float w, float h)
        {
            // Box leaves isTrigger unset; callers set it where the box must be a trigger.
            var c = go.AddComponent<BoxCollider2D>();
            c.size = new Vector2(w, h);
            return c;
        }

        /// <summary>A UI object on the canvas (or under a parent) with an image and a text.</summary>
        static GameObject Ui(string name, Transform parent = null)
        {
            var go = new GameObject(name, typeof(RectTransform), typeof(Image), typeof(TextMeshProUGUI));
            // The parent is set without keeping world position; the world position is assigned
            // right after.
            go.transform.SetParent(parent ?? canvas, false);
            int i = uiCount++;
            // Objects go on a grid of 40 per row, 30 units apart: the 42nd object (i = 41) lands
            // at (40, 40).
            go.transform.position = new Vector3(10 + i % 40 * 30, 10 + i / 40 * 30, 0);
            ((RectTransform)go.transform).rect = new Rect(0, 0, 0, 0);
            return go;
        }

        static GameObject Polaroid(string name, Transform parent)
        {
            GameObject polaroid = Ui(name, parent);
            // The four parts are added in a fixed order, so each part has the same child index in
            // every polaroid.
            foreach (string part in new[] { "Scene", "Frame", "Fish", "Label" }) Ui(part, polaroid.transform);
            return polaroid;
        }

        /// <summary>A GUI area whose pointer enter and exit tell the player the pointer is over the GUI.</summary>
        static GameObject Hoverable(string name, float x, float y, PlayerController pc)
        {
            GameObject go = Ui(name);
            // This overrides the grid position from Ui; the uiCount slot is still used up.
            go.transform.position = new Vector3(x, y, 0);
            ((RectTransform)go.transform).rect = new Rect(0, 0, 120, 120);
            var trigger = go.AddComponent<EventTrigger>();
            var enter = new EventTrigger.Entry { eventID = EventTriggerType.PointerEnter };
            // Entering calls EnableHoveringGUI and leaving calls DisableHoveringGUI on the player
            // given.
            enter.callback.AddListener(_ => pc.EnableHoveringGUI());
            var exit = new EventTrigger.Entry { eventID = EventTriggerType.PointerExit };
            exit.callback.AddListener(_ => pc.DisableHoveringGUI());
            trigger.triggers.Add(enter);
            trigger.triggers.Add(exit);
            return go;
        }

        static GameObject Child(GameObject parent, string name)
        {
            // Only direct children are searched, and the first name match wins.
            foreach (Transform child in parent.transform) if (child.gameObject.name == name) return child.gameObject;
            return null;
        }

        /// <summary>
        /// This makes blank sprites named "field[i]": GUIRodSprites yields "GUIRodSprites[0]"
        /// through "GUIRodSprites[11]". An unlisted field yields two.
        /// </summary>
        static Sprite[] Sprites(string field) =>
            Enumerable.Range(0, spriteCounts.TryGetValue(field, out int n) ? n : 2).Select(i => new Sprite(field + "[" + i + "]")).ToArray();
    }
}
