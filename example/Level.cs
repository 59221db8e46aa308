// The host's part of a Unity scene file: builds the level from the scripts of src/ and sets their
// serialized fields. Sprites and audio clips are named blank placeholders.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Layer shared by the enemy and the target. The flame's whatIsEnemy mask is 1 &lt;&lt; 8 =
    /// 256, which has only this layer's bit set, so Physics2D.OverlapCircleAll with it finds only
    /// colliders on objects moved to this layer.
    /// </summary>
    const int EnemyLayer = 8;
    /// <summary>
    /// The order matters: HintNames repeats it for each colour, and the tests index the shown hint
    /// objects by this same order.
    /// </summary>
    static readonly string[] HintShapes = { "Circle", "Hexagon", "Pentagon", "Triangle", "Square" };
    /// <summary>
    /// Each lever gets one field and one hidden child per entry, named "Lever{i} {shape}". Program
    /// and the tests read a lever's shape back as the index of its one shown child in this array.
    /// </summary>
    public static readonly string[] LeverShapes = { "pentagon_triangle", "triangle_square", "square_circle", "circle_hexagon", "hexagon_pentagon" };
    /// <summary>
    /// Twelve names, six per colour: red plus each shape, then redBase, then the same for green. So
    /// "redCircle" comes first and "greenBase" last, and each becomes a hidden object and a field
    /// of the hint lever.
    /// </summary>
    public static readonly string[] HintNames = new[] { "red", "green" }.SelectMany(c => HintShapes.Select(s => c + s).Append(c + "Base")).ToArray();

    public static void Register()
    {
        // Engine.Load clears every object before calling Build, so each load, a restart included,
        // builds a fresh set of objects.
        Engine.Scenes["Level"] = Build;
    }

    /// <summary>
    /// An object of the loaded scene by name, hidden ones included; null once it is gone.
    /// </summary>
    public static GameObject Get(string name)
    {
        // Takes the first match in scene order, so object names must be unique; lever children
        // carry their lever's index, which keeps them distinct.
        return Engine.Objects.FirstOrDefault(o => o.name == name);
    }

    static GameObject Make(string name, float x, float y, bool active = true, string tag = "Untagged")
    {
        // The GameObject constructor already puts the object into the scene, so Get also finds
        // hidden ones; SetActive(false) only keeps the object out of the frame loop.
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Adds a component and sets its fields from name and value pairs.
    /// </summary>
    static T Add<T>(GameObject obj, params object[] fields) where T : Component, new()
    {
        T component = obj.AddComponent<T>();
        // Arguments go as name then value. An odd count makes fields[i + 1] run past the end and
        // throw. Engine.Serialize also searches base classes, so inherited private fields can be
        // named.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.Serialize(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    static GameObject Lever(string name, float x, float y)
    {
        GameObject lever = Make(name, x, y, tag: "Interactable");
        // The lever collider keeps the default radius of 0.5, so the player's 1.5 interact
        // collider reaches it from under 2 units away.
        lever.AddComponent<Collider2D>();
        lever.AddComponent<Animator>();
        return lever;
    }

    static AudioSource Music(string name)
    {
        AudioSource source = Make(name, 0, 0).AddComponent<AudioSource>();
        // The clip takes the object's name in lower case, so Music0 plays "music0"; Program prints
        // that name.
        source.clip = new AudioClip { name = name.ToLower() };
        source.Play();
        return source;
    }

    static void Build()
    {
        GameObject camera = Make("Main Camera", 0, 0, tag: "MainCamera");
        // Make always puts z at 0, so z = -10 is set afterwards.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        Add<CameraFollowScript>(camera, "blackImage", Make("BlackImage", 0, 0, false));
        Add<PassiveKeyboardController>(camera, "pauseMenu", Make("PauseMenu", 0, 0, false));

        // The prefab stays out of Engine.Objects, so its own components never get Start or Update;
        // each Instantiate copy joins the scene.
        GameObject flame = Engine.Prefab("Flame");
        flame.AddComponent<Rigidbody2D>();
        Add<Animator>(flame, "states", new[] { ("Burn", 1f), ("End", 0f) });
        // AttackChecks holds the prefab's own transform; Instantiate swaps it for the clone's
        // transform, so each flame checks around itself.
        Add<Flame_Projectile>(flame, "AttackChecks", new[] { flame.transform }, "whatIsEnemy", (LayerMask)(1 << EnemyLayer));

        GameObject player = Make("Player", 0, 0, tag: "Player");
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        GameObject deathText = Make("DeathText", 0, 0, false);
        deathText.AddComponent<RestartScript>();
        // The player ends up with three colliders: the default one of radius 0.5 added above, plus
        // the 1.5 and 0.2 ones added here. Colliders on the same object are never tested against
        // each other.
        Add<PlayerKeyboardController>(player, "Player", player,
            "StaminaSlider", Make("StaminaSlider", 0, 0).AddComponent<Slider>(),
            "StaminaOverdriveSlider", Make("OverdriveSlider", 0, 0).AddComponent<Slider>(),
            "FlamethrowerChargeSlider", Make("FlameSlider", 0, 0).AddComponent<Slider>(),
            "FireProjectile", flame, "ShotSpawn_transform", player.transform,
            "InteractCollider", Add<Collider2D>(player, "radius", 1.5f),
            "NonInteractCollider", Add<Collider2D>(player, "radius", 0.2f),
            "InteractText", Make("InteractText", 0, 0, false).AddComponent<Text>(),
            "DeathText", deathText.AddComponent<Text>(),
            "PlayerAnimator", player.AddComponent<Animator>(), "PlayerAnimatorTransform", player.transform,
            "SuccessObject", Make("Success", 0, 0, false));

        // Levers are built from 4 down to 0, so each one's nextSwitch is lever i + 1's action,
        // which already exists. Lever 4 gets null, and after the loop next holds lever 0's action
        // for the hint lever.
        PuzzleSwitchInetactAction next = null;
        for (int i = 4; i >= 0; i--)
        {
            // Lever x is 4 * i - 8, which gives -8, -4, 0, 4 and 8 for i from 0 to 4, all at y 10;
            // their shape objects sit at y 11.
            GameObject lever = Lever("Lever" + i, 4 * i - 8, 10);
            var fields = new List<object> { "switchId", i, "nextSwitch", next };
            foreach (string shape in LeverShapes)
            {
                fields.AddRange(new object[] { shape, Make($"Lever{i} {shape}", 4 * i - 8, 11, false) });
            }
            next = Add<PuzzleSwitchInetactAction>(lever, fields.ToArray());
            Add<InteractScript>(lever, "script1", next);
        }
        GameObject hint = Lever("HintLever", 0, 4);
        var hintFields = new List<object> { "disableWall", Make("Wall", 0, 7), "nextSwitch", next };
        foreach (string name in HintNames)
        {
            hintFields.AddRange(new object[] { name, Make(name, 0, 5, false) });
        }
        Add<InteractScript>(hint, "script0", Add<HintSwitchInteractAction>(hint, hintFields.ToArray()));

        GameObject enemy = Make("Enemy", 4, 0, tag: "Enemy");
        enemy.layer = EnemyLayer;
        enemy.AddComponent<Collider2D>();
        Add<DamageReceiver>(enemy, "Death", Engine.Prefab("DeathEffect"), "act", new[] { Make("EnemyAct", 4, 1, false) });
        GameObject target = Make("Target", -4, 0, tag: "Enemy");
        target.layer = EnemyLayer;
        target.AddComponent<Collider2D>();
        target.AddComponent<SpriteRenderer>();
        Add<BulletReceiver>(target, "SpriteS", Enumerable.Range(0, 6).Select(i => new Sprite { name = "target" + i }).ToArray(),
            "act", new[] { Make("TargetAct", -4, 1, false) }, "globalSwitchActivator", true);

        var boss = new AudioClip { name = "boss" };
        AudioSource[] players = { Music("Music0"), Music("Music1") };
        for (int i = 0; i < 2; i++)
        {
            // volume_adjuster is 1f - i, so 1 for Music0 and 0 for Music1; both players share the
            // one boss clip.
            Add<MusicPlay_BW>(players[i].gameObject, "AudClp", players[i].clip, "AudSou", players[i], "AudClp_BW", boss, "volume_adjuster", 1f - i);
        }
        AudioSource ambience = Music("Ambience");
        Add<MusicPlay>(ambience.gameObject, "AudClp", ambience.clip, "AudSou", ambience);
        // Zone 0 sits at y -10 and zone 1 at y -5, so walking down from the start reaches zone 1
        // first.
        GameObject[] zones = { Make("MusicZone0", 0, -10), Make("MusicZone1", 0, -5) };
        for (int i = 0; i < 2; i++)
        {
            Add<Collider2D>(zones[i], "radius", 1f);
            // Each zone names its own player first, the other player second and the other zone
            // third, pairing zone 0 with Music0 and zone 1 with Music1.
            Add<MusicPlayerChanger>(zones[i], "MusicPlayer0", players[i].gameObject, "MusicPlayer1", players[1 - i].gameObject, "MusicPlayerChanger2", zones[1 - i]);
        }
    }
}
