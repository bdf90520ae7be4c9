/*
 * Builds the objects of each scene in the order Engine.Load runs them: Register pairs each scene
 * name with its builder. Play makes the sound object, the score and game-over UI, the player BOB
 * with its scripts, and the camera. The camera carries the destroyers, spawners and sky as
 * children, so they follow it. Play also adds tree and platform templates, and the trees and
 * grounds the scene starts with. Menu makes only a camera, the sky and two scripted objects.
 * Templates go through Engine.Prefab, so only their Instantiate copies take part in frames. Each
 * object joins the frame loop in creation order.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the build's two scenes: the objects that the scripts' fields name, wired
/// as their code expects. Sprites and clips are blank placeholders with names.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// SoundScript.SoundPlay takes an index into the array built from this list, so reordering it
    /// changes which clip every call plays.
    /// </summary>
    static readonly string[] Clips = { "jump", "blower", "clip2", "clip3", "conveyer", "monster", "clip6", "nest", "clip8", "scream", "wood" };
    /// <summary>
    /// There are 28 entries, and each becomes one template named kind plus its position, from
    /// Ground0 to Ground27. Ground has 13 of them.
    /// </summary>
    static readonly string[] Platforms =
    {
        "Ground", "Ground", "Ground", "Ground", "Scroll", "LeftConveyer", "LeftConveyer", "RightConveyer",
        "RightConveyer", "Blower", "Blower", "Broken Ground", "Broken Ground", "GameOverGround", "Nest", "Nest",
        "Wood", "Wood", "PowerUp", "Ground", "Ground", "Ground", "Ground", "Ground", "Ground", "Ground", "Ground", "Ground"
    };

    public static void Register()
    {
        // Program loads scenes[0], and Application.LoadLevel(int) indexes this list, so Play must
        // stay at 0 and Menu at 1.
        Engine.scenes = new List<(string, System.Action)> { ("[Play Scene]", Play), ("[MainMenu]", Menu) };
    }

    /// <summary>
    /// The parent is set before the position, so x and y are world coordinates. A Wheel made at
    /// (-1, y) under a platform at (0, y) gets local (-1, 0) and moves with the platform
    /// afterwards.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Box(string name, float x, float y, float w, float h, string tag = "Untagged", Transform parent = null)
    {
        GameObject go = Make(name, x, y, parent, tag);
        // Size is the full width and height; the engine tests overlap with half of each.
        go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
        return go;
    }

    /// <summary>
    /// An overlap with a trigger sends OnTriggerEnter2D to both objects and leaves their bodies
    /// moving.
    /// </summary>
    static GameObject Trigger(GameObject go)
    {
        go.GetComponent<BoxCollider2D>().isTrigger = true;
        return go;
    }

    /// <summary>
    /// The sprite carries only a name, which the status line prints for BOB.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Each source has an object of its own, so the camera script can switch it through gameObject.
    /// </summary>
    static AudioSource Audio(string name, bool active = true)
    {
        GameObject go = Make(name, 0, 0);
        go.SetActive(active);
        return go.AddComponent<AudioSource>();
    }

    static GameObject Platform(string kind, float y, string name = null)
    {
        // Scroll and PowerUp platforms take the Ground tag. Every other kind is its own tag, so
        // Broken Ground is tagged "Broken Ground".
        string tag = kind == "Scroll" || kind == "PowerUp" ? "Ground" : kind;
        GameObject p = Box(name ?? kind, 0, y, 2.4f, 0.4f, tag);
        p.AddComponent<SpriteRenderer>().sprite = Art(kind);
        switch (kind)
        {
            case "Scroll": p.AddComponent<LeftRightScrollScript>(); break;
            // With the wheels at x -1 and +1, each conveyer's wheel sits at the end matching its
            // direction.
            case "LeftConveyer": Make("Wheel", -1, y, p.transform).AddComponent<ConveyerLeftRotate>(); break;
            case "RightConveyer": Make("Wheel", 1, y, p.transform).AddComponent<ConveyerRightRoate>(); break;
            // The kinematic body keeps the egg 0.4 above its nest without falling under gravity.
            case "Nest": Make("Egg", 0, y + 0.4f, p.transform).AddComponent<Rigidbody2D>().isKinematic = true; break;
            case "Wood": p.AddComponent<Rigidbody2D>().isKinematic = true; break;
            // The pickup shares its platform's root, so the engine never tests it against that
            // platform. It is tested only against colliders with other roots, such as BOB's.
            case "PowerUp": Trigger(Box("PowerUp", 0, y + 1, 0.6f, 0.6f, "PowerUp", p.transform)); break;
        }
        return p;
    }

    static GameObject Monster<T>() where T : Component, new()
    {
        // Prefab takes the template out of the scene, so it gets no frames. The MonsterSpawn
        // scripts receive it and can only put copies into play.
        GameObject monster = Box("Monster", 0, 0, 0.8f, 0.8f, "Monster");
        monster.AddComponent<T>();
        return Engine.Prefab(monster);
    }

    static GameObject Tree(string tag)
    {
        GameObject tree = Box(tag, 0, 0, 1, 1, tag);
        // Copy keeps the layer, so every instantiated tree stays on layer 9 as well.
        tree.layer = 9;
        return Engine.Prefab(tree);
    }

    /// <summary>
    /// The background and the cloud spawner that both scenes hold.
    /// </summary>
    static void Sky<T>(Transform camera) where T : Component, new()
    {
        // The cloud template is built here and taken out of play by Prefab below, after its script
        // is added.
        GameObject cloud = Make("Cloud", 0, 0);
        cloud.AddComponent<T>();
        // As camera children, Background and Clouds keep their offset from the camera as it moves.
        Make("Background", 0, 0, camera).AddComponent<SetBackground>();
        Make("Clouds", 0, 4, camera).AddComponent<CloudSpawn>().cloud = Engine.Prefab(cloud);
    }

    static void Play()
    {
        // SoundScript looks up the AudioSource on its own object, so the source must share this
        // object. FearSound shares it too.
        GameObject soundObject = Make("Sound", 0, 0);
        AudioSource audio = soundObject.AddComponent<AudioSource>();
        SoundScript sound = soundObject.AddComponent<SoundScript>();
        // FearSound gets this same array, so both scripts index the same clips.
        sound.Sound = Clips.Select(c => new AudioClip { name = c }).ToArray();
        // Only the background source starts active; the power-up and game-over sources start
        // inactive.
        AudioSource bg = Audio("BG_Sound"), powerUpSound = Audio("Power_up_sound", false), gameOverSound = Audio("GameOverSound", false);

        GameObject score = Make("Score", 0, 0);
        // While the screen is inactive, its children are inactive in the hierarchy as well. Their
        // scripts get no frames, and Program's Click cannot reach PlayAgain or Home.
        GameObject screen = Make("GameOverScreen", 0, 0);
        screen.SetActive(false);
        DisplayScore display = screen.AddComponent<DisplayScore>();
        // The text stays null until a script fills it, which is what Program waits for before
        // reporting the screen.
        display.CurrentScore = Make("CurrentScore", 0, 0, screen.transform).AddComponent<Text>();
        display.HighScore = Make("HighScore", 0, 0, screen.transform).AddComponent<Text>();
        GameObject playAgain = Make("PlayAgain", 0, 0, screen.transform), home = Make("Home", 0, 0, screen.transform);
        playAgain.AddComponent<RestartHomeScript>();
        home.AddComponent<RestartHomeScript>();

        GameObject bob = Make("BOB", 0, 1);
        ScoreScript scoreManager = Make("ScoreManager", 0, 0).AddComponent<ScoreScript>();
        scoreManager.Player = bob;
        scoreManager.ScoreText = score.AddComponent<Text>();
        FearSound fear = soundObject.AddComponent<FearSound>();
        fear.Sound = sound.Sound;
        fear.BOB = bob;
        fear.sound1 = sound;

        // The child starts at BOB's own position and hidden, and shares BOB's root, so it never
        // collides with BOB.
        GameObject powerUp = Make("BOBPowerUp", 0, 1, bob.transform);
        powerUp.SetActive(false);
        bob.AddComponent<SpriteRenderer>().sprite = Art("Down");
        bob.AddComponent<Rigidbody2D>();
        // The engine tests this circle as a 0.6 by 0.6 box.
        bob.AddComponent<CircleCollider2D>().radius = 0.3f;
        BallControl ball = bob.AddComponent<BallControl>();
        ball.Broken = Art("Broken");
        ball.Up = Art("Up");
        ball.Down = Art("Down");
        ball.Power_Up = Art("Power_Up");
        ball.Fear = Art("Fear");
        ball.Normal_Force = 700;
        ball.Blower_Force = 1100;
        ball.sound = sound;
        ball.Leaves = Engine.Prefab(Make("Leaves", 0, 0));
        ball.BOBPowerUp = powerUp;
        ball.audio = audio;
        ball.BG_Sound = bg;
        ball.Power_up_sound = powerUpSound;
        ball.GameOverSound = gameOverSound;
        // Disabled behaviours are skipped by the frame loop. Their Start runs on the first frame
        // after a script enables them.
        bob.AddComponent<RotateScript>().enabled = false;
        bob.AddComponent<OffScreenScript>().Bob = bob;
        PowerUp_Collider pickup = bob.AddComponent<PowerUp_Collider>();
        pickup.PowerUp = powerUp;
        pickup.PowerUp_Sound = powerUpSound.gameObject;
        pickup.BackGroundSound = bg.gameObject;
        // The trigger box sits on BOB's centre and is tagged Player. Because it shares BOB's root,
        // it meets only colliders outside BOB, such as monsters and pickups.
        MonsterCollider monsterCollider = Trigger(Box("MonsterCollider", 0, 1, 0.6f, 0.6f, "Player", bob.transform)).AddComponent<MonsterCollider>();
        monsterCollider.BOBPowerUp = powerUp;
        monsterCollider.PlayerBOB = bob;
        monsterCollider.ParticleMonsterDestroy = Engine.Prefab(Make("Burst", 0, 0));
        monsterCollider.Fear_Sprite = ball.Fear;
        monsterCollider.sound = sound;

        GameObject camera = Make("Main Camera", 0, 0);
        // The camera is moved to z -10 before its children are made, so Make offsets their local z
        // by +10.
        camera.transform.position = new Vector3(0, 0, -10);
        FollowCamera follow = camera.AddComponent<FollowCamera>();
        follow.target = bob;
        follow.Fear = ball.Fear;
        // Fear_Margin stays 11 below the camera.
        follow.Fear_Margin = Make("Fear_Margin", 0, -11, camera.transform);
        follow.sound = sound;
        follow.BG_Sound = bg.gameObject;
        follow.Power_up_sound = powerUpSound.gameObject;
        follow.GameOverSound = gameOverSound.gameObject;
        follow.PlayAgainButton = playAgain;
        follow.HomeButton = home;
        follow.CurrentScore = display.CurrentScore.gameObject;
        follow.HighScore = display.HighScore.gameObject;
        follow.Score = score;
        follow.GameOverScreen = screen;
        follow.ScoreManager = scoreManager;
        follow.PlayerBOB = bob;

        // This trigger trails 13 below the camera across a width of 20. It reaches platforms the
        // camera has left behind.
        GroundDestroyerScript grounds = Trigger(Box("GroundDestroyer", 0, -13, 20, 1, "Untagged", camera.transform)).AddComponent<GroundDestroyerScript>();
        // Every template is built at y 0 and then removed from play together with its children:
        // wheel, egg and pickup.
        grounds.GOSpawn = Platforms.Select((kind, i) => Engine.Prefab(Platform(kind, 0, kind + i))).ToArray();
        grounds.main_camera = camera;
        // This box is not a trigger, so a non-trigger collider overlapping it produces
        // OnCollisionEnter2D and a stop instead of a trigger message.
        Box("MonsterDestroyer", 0, -14, 20, 1, "Untagged", camera.transform).AddComponent<MonsterDestroyer>();
        // One spawner sits 7 above the camera with downward monsters and one 10 below with upward
        // ones. Each gets its own template.
        Make("MonsterSpawn", 0, 7, camera.transform).AddComponent<MonsterSpawn>().monster = Monster<MonsterDown>();
        Make("MonsterSpawn", 0, -10, camera.transform).AddComponent<MonsterSpawn>().monster = Monster<MonsterUp>();
        Sky<CloudScrollRight>(camera.transform);

        // Trees and their destroyer sit on a layer of their own, so they meet nothing else.
        GameObject trees = Trigger(Box("TreeDestroyer", 0, -13, 20, 1, "Untagged", camera.transform));
        trees.layer = 9;
        DestroyerScript destroyer = trees.AddComponent<DestroyerScript>();
        // These x values match the trees placed below, so new trees line up with the starting
        // ones.
        destroyer.Left_tree_x_pos = -3.9f;
        destroyer.right_tree_x_pos = 3.9f;
        destroyer.Left_Tree = Tree("Left_Tree");
        destroyer.Right_Tree = Tree("Right_Tree");
        // Trees start at y 1, 6, 11, 16 and 21, five pairs in all. Instantiate adds them to the
        // running scene.
        for (int y = 1; y <= 21; y += 5)
        {
            Object.Instantiate(destroyer.Left_Tree, new Vector3(-3.9f, y, 0), Quaternion.identity);
            Object.Instantiate(destroyer.Right_Tree, new Vector3(3.9f, y, 0), Quaternion.identity);
        }
        // Four plain grounds at y 0, 8, 16 and 24 start the climb. BOB starts at y 1 with a 0.3
        // radius, so he begins just above the first.
        for (int y = 0; y <= 24; y += 8)
        {
            Platform("Ground", y);
        }
    }

    static void Menu()
    {
        // The menu camera starts 5 below its End marker.
        GameObject camera = Make("Main Camera", 0, -5);
        camera.AddComponent<Cam>().endMarker = Make("End", 0, 0).transform;
        Sky<CloudScrollLeft>(camera.transform);
        Make("SignIn", 0, 0).AddComponent<SignIn>();
        // Program's Click searches the first script of each active object, so the PLAY object's
        // script is where a menu click lands.
        Make("PLAY", 0, 0).AddComponent<GameOverScript>();
    }
}
