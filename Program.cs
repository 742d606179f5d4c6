// The start: does the engine's part of loading the game scene (whose scene file is not written),
// then runs a second of frames and prints the map that LevelMap holds.
using CommonEngine.ScriptableObjects;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main can only print a map after the scene's own scripts have filled LevelMap during the frames
/// it runs, since nothing here sets the map.
/// </summary>
public static class Program
{
    /// <summary>
    /// One sixtieth of a second, so the 60 frames that Main runs advance Time.time by about one
    /// second.
    /// </summary>
    public const float FrameTime = 1f / 60;

    public static void Main(string[] args)
    {
        // With a path argument, that JSON file replaces GameManager's LoadedLevel before the scene
        // loads. GameManager lives outside any scene, so the config is in place when the new scene
        // wakes. Without an argument, LoadedLevel keeps the empty instance GameManager creates.
        if (args.Length > 0)
        {
            GameManager.Instance.LoadedLevel = JsonUtility.FromJson<LevelConfig>(File.ReadAllText(args[0]));
        }
        // The scene's components get Awake and OnEnable at the end of the load, and Start only in
        // the first Frame below.
        LoadScene();
        // Each frame runs Start where still pending, then Update, then the coroutines whose wait
        // has run out, so waits up to about a second can finish here.
        for (int i = 0; i < 60; i++)
        {
            Engine.Frame(FrameTime);
        }
        Field[,] map = LevelMap.Instance.Map;
        // The map is indexed [x, y], with GetLength(0) as width and GetLength(1) as height. Rows
        // print from the highest y down, so y grows upward on screen: for a 3 by 2 map, the y = 1
        // row prints first and the y = 0 row last.
        for (int y = map.GetLength(1) - 1; y >= 0; y--)
        {
            char[] row = new char[map.GetLength(0)];
            for (int x = 0; x < row.Length; x++)
            {
                row[x] = Cell(map[x, y]);
            }
            Console.WriteLine(new string(row));
        }
    }

    /// <summary>
    /// Gives one character per map cell: a space where the cell has no Field, '@' at the player's
    /// position, otherwise a character for the element standing on the field, or for the field
    /// itself when it is empty.
    /// </summary>
    private static char Cell(Field field)
    {
        if (field == null)
        {
            return ' ';
        }
        // The player is checked first, so '@' hides whatever field or element is under the player.
        if (field.MapPosition == LevelMap.Player.MapPosition)
        {
            return '@';
        }
        // The element on the field wins over the field type, so a rock on a water field prints
        // 'R', not '~'. Closed bars are set as the element on their field, so they print '#'. Open
        // bars leave the field free, which then prints its own character.
        switch (field.ElemOnField != null ? field.ElemOnField : field)
        {
            case Bars _: return '#';
            case CircleLever _: return 'O';
            case Lever _: return 'L';
            case Rock _: return 'R';
            case Key _: return 'K';
            case EvilLaserSource _: return 'E';
            case Spider _: return 'S';
            case WaterField _: return '~';
            case CheckpointField _: return 'C';
            case ButtonField _: return '_';
            // Any type not listed, a plain Field included, prints '.'.
            default: return '.';
        }
    }

    /// <summary>
    /// The game scene: what its scene file would hold, with the prefabs the objects pool clones.
    /// </summary>
    public static void LoadScene()
    {
        // Engine.LoadScene holds off waking while this lambda runs, so no component gets Awake
        // until every object below exists.
        Engine.LoadScene(() =>
        {
            GameObject camera = new GameObject("Camera");
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraController>();
            // LevelMap's Awake looks up the Player with FindObjectOfType. Because waking waits
            // until the build ends, it finds the player created just after it.
            LevelMap levelMap = new GameObject("LevelMap").AddComponent<LevelMap>();

            GameObject player = new GameObject("Player");
            player.AddComponent<Player>();
            player.AddComponent<Animator>();
            player.AddComponent<PlayerAnimator>();
            player.AddComponent<PlayerMovement>();
            player.AddComponent<PlayerController>();
            GameObject playerSprite = Child(player, "sprite");
            SpriteRenderer spriteRenderer = playerSprite.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = new Sprite { name = "player" };
            SpriteMaskUpdater maskUpdater = playerSprite.AddComponent<SpriteMaskUpdater>();
            // SetField writes a field by its declared name, private ones included, as a scene file
            // would. A name that matches no field makes First throw.
            Engine.SetField(maskUpdater, "spriteRenderer", spriteRenderer);
            Engine.SetField(maskUpdater, "spriteMask", playerSprite.AddComponent<SpriteMask>());
            // The single pair links the player's sprite to its mask sprite.
            Engine.SetField(maskUpdater, "spriteMaskPairList", new List<SpriteMaskPair> { new SpriteMaskPair { sprite = spriteRenderer.sprite, mask = new Sprite { name = "player mask" } } });

            GameObject door = new GameObject("Door");
            Door doorScript = door.AddComponent<Door>();
            // This turns off occupiesField, which MapElement defaults to true.
            Engine.SetField(doorScript, "occupiesField", false);
            door.AddComponent<ElementAnimator>();
            // The controller holds one 0.5 second clip named DoorOpen.
            // GetClipLenghtByName("DoorOpen") therefore returns 0.5, and any other name returns 0.
            door.AddComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "DoorOpen", length = 0.5f } } };
            AudioObject creak = ScriptableObject.CreateInstance<AudioObject>();
            Engine.SetField(creak, "clip", new AudioClip { name = "door creak" });
            Engine.SetField(doorScript, "doorCreekSound", creak);
            new GameObject("StartDoor").tag = "StartDoor";
            foreach (string parent in new[] { "Walls", "Fields", "Elements", "Spiders" })
            {
                new GameObject(parent);
            }

            GameObject builder = new GameObject("LevelBuilder");
            LevelBuilder levelBuilder = builder.AddComponent<LevelBuilder>();
            Engine.SetField(levelBuilder, "gameCamera", camera.GetComponent<Camera>());
            Engine.SetField(levelBuilder, "levelMap", levelMap);
            // The pool's prefab fields take objects made by Prefab, which stay outside the scene;
            // only their clones join it.
            ObjectsPool pool = Child(builder, "ObjectsPool").AddComponent<ObjectsPool>();
            Engine.SetField(pool, "bars", Prefab<Bars>());
            Engine.SetField(pool, "lever", Prefab<Lever>());
            CircleLever circleLever = Prefab<CircleLever>();
            circleLever.gameObject.AddComponent<CircleLeverAnimator>();
            Child(circleLever.gameObject, "sprite");
            Engine.SetField(pool, "circleLever", circleLever);
            Engine.SetField(pool, "buttonField", Prefab<ButtonField>());
            Engine.SetField(pool, "rock", Prefab<Rock>());
            Engine.SetField(pool, "spider", Prefab<Spider>());
            Engine.SetField(pool, "waterField", Prefab<WaterField>());
            Engine.SetField(pool, "checkpointField", Prefab<CheckpointField>());
            Engine.SetField(pool, "chest", Prefab<Key>());
            EvilLaserSource laser = Prefab<EvilLaserSource>();
            EvilEyeBlink eye = Child(laser.gameObject, "eye").AddComponent<EvilEyeBlink>();
            Engine.SetField(eye, "minBlinkInterval", 2f);
            Engine.SetField(eye, "maxBlinkInterval", 4f);
            Engine.SetField(eye, "blinkSpeed", 4f);
            Engine.SetField(eye, "openedYScale", 1f);
            Engine.SetField(eye, "closedYScale", 0.2f);
            Engine.SetField(pool, "evilLaser", laser);
            TreasureHolder treasureHolder = Prefab<TreasureHolder>();
            Engine.SetField(treasureHolder, "occupiesField", false);
            Engine.SetField(pool, "treasureHolder", treasureHolder);
            Engine.SetField(pool, "fieldPrefab", Prefab<Field>());
            Engine.SetField(pool, "wallPrefab", Prefab<Wall>());
            Web web = Prefab<Web>();
            web.gameObject.AddComponent<SpriteRenderer>();
            // SetSpriteByConfig indexes this list with the config's spriteIndex. With one sprite,
            // only index 0 works, and any other index throws ArgumentOutOfRangeException.
            Engine.SetField(web, "sprites", new List<Sprite> { new Sprite { name = "web" } });
            Engine.SetField(pool, "web", web);
            GameObject highlight = new GameObject("Highlight");
            Engine.MarkPrefab(highlight);
            Engine.SetField(pool, "highlightPrefab", highlight);

            new GameObject("ElementHighlighting").AddComponent<ElementHighlighting>();
            new GameObject("GameplayManager").AddComponent<GameplayManager>();
            GameObject sound = new GameObject("SoundManager");
            SoundManager soundManager = sound.AddComponent<SoundManager>();
            // Both sources sit on the same object: the first becomes the music source and the
            // second the effects source that PlayFX uses.
            Engine.SetField(soundManager, "musicSource", sound.AddComponent<AudioSource>());
            Engine.SetField(soundManager, "fxSource", sound.AddComponent<AudioSource>());
            new GameObject("SystemButtons").AddComponent<SystemButtonsController>();
            GameObject toggleObject = new GameObject("TeleportationToggle");
            TeleportationToggle teleportationToggle = toggleObject.AddComponent<TeleportationToggle>();
            // The listener ignores the new value and calls onValueChange. Toggle only raises the
            // event when isOn actually changes.
            toggleObject.AddComponent<Toggle>().onValueChanged.AddListener(isOn => teleportationToggle.onValueChange());
        });
    }

    /// <summary>
    /// SetParent puts the child in its parent's tree, so it is woken, disabled and cloned along
    /// with the parent.
    /// </summary>
    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    /// <summary>
    /// Creates an object named after T and marks it as a prefab, then returns the T component added
    /// to it.
    /// </summary>
    private static T Prefab<T>() where T : Component, new()
    {
        GameObject prefab = new GameObject(typeof(T).Name);
        Engine.MarkPrefab(prefab);
        return prefab.AddComponent<T>();
    }
}
