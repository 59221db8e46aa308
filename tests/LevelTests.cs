/*
 * Plays the level through Engine.Frame and checks its objects by name through Level.Get. xUnit
 * makes a new LevelTests for each test, so the constructor's Load resets the static Global, Time
 * and Input values and rebuilds the scene every time; a scene load by itself leaves Global
 * untouched. Run replaces the held names on each call, so keys are held only for that call's
 * frames. PullHint and PullLever walk or place the player and press Interact, and several tests
 * chain them to reach a puzzle state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Loads the level that the example builds and plays it through the stand-in's frame loop.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// The exact text InteractText must show while the player is in reach of a lever.
    /// </summary>
    const string Prompt = "Взаимодействовать";

    public LevelTests()
    {
        Load();
    }

    static void Load()
    {
        // Global's statics outlive scene loads, so they are put back to their starting values
        // before each load.
        Global.BW = Global.BossRoom = Global.Death = Global.PuzzleSuccess = Global.InteractObject = false;
        Global.CameraType = Global.hintFigure = Global.hintAntiFigure = 0;
        Global.CameraCounter = Global.CameraShakeIntensivity = Global.BlackImageCounter = 0;
        Global.DeathReason = "";
        Global.hintColor = null;
        Global.puzzleSwitch = new int[5];
        Time.timeScale = 1;
        // This is the screen point of the player at (0, 0) with the camera there too: the centre
        // of the default 800 by 600 screen. At 600 / (2 * 5) = 60 pixels per unit, each 60 pixels
        // off it aims one world unit.
        Input.mousePosition = new Vector3(400, 300, 0);
        Level.Register();
        SceneManager.LoadScene("Level");
    }

    static void Run(int frames, params string[] held)
    {
        Run(frames, 1f / 60, held);
    }

    /// <summary>
    /// Each frame lasts seconds, which Engine.Frame scales by Time.timeScale.
    /// </summary>
    static void Run(int frames, float seconds, params string[] held)
    {
        Input.Held.Clear();
        Input.Held.UnionWith(held);
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(seconds);
        }
    }

    static GameObject Get(string name) => Level.Get(name);

    static bool Shown(string name) => Get(name).activeSelf;

    static float SliderValue(string name) => Get(name).GetComponent<Slider>().value;

    static string TextOf(string name) => Get(name).GetComponent<Text>().text;

    static Vector3 Position(string name) => Get(name).transform.position;

    static int Flames() => Engine.Objects.Count(o => o.name == "Flame(Clone)");

    /// <summary>
    /// Walks up to the hint lever and pulls it.
    /// </summary>
    static void PullHint(float seconds = 1f / 60)
    {
        Run(20, "up");
        Run(1);
        // The seconds argument sets only the length of the Interact frame; the walk and the idle
        // frame use 1/60.
        Run(1, seconds, "Interact");
    }

    /// <summary>
    /// Puts the player under the lever whose shape is the given figure and pulls it.
    /// </summary>
    static void PullLever(int figure)
    {
        // IndexOf gives -1 when no lever has that figure, which would put the player at x -12, out
        // of reach.
        int lever = System.Array.IndexOf(Global.puzzleSwitch, figure);
        // One unit below the lever: the 1.5 interact collider overlaps the lever's 0.5 (1 < 2).
        // The 0.5 body collider does not, because 1 is not below 0.5 + 0.5.
        Get("Player").transform.position = new Vector3(4 * lever - 8, 9, 0);
        // The overlap is picked up by a frame's collision step before Interact is pressed.
        Run(2);
        Run(1, "Interact");
        Run(2);
    }

    [Fact]
    public void WalkingMovesThePlayerAndFlipsItsFacing()
    {
        Run(30, "right", "up");
        Assert.True(Position("Player").x > 3 && Position("Player").y > 3);
        // Moving right leaves a negative x scale, which Program reports as facing right.
        Assert.True(Get("Player").transform.localScale.x < 0);
        Run(30, "left");
        Assert.True(Get("Player").transform.localScale.x > 0);
    }

    [Fact]
    public void RunningDrainsStaminaIntoOverdriveUntilAsthmaKills()
    {
        // 400 frames of running at 1/60 s last about 6.7 s.
        Run(400, "right", "Run");
        Assert.Equal(0, SliderValue("StaminaSlider"));
        Assert.InRange(SliderValue("OverdriveSlider"), 0.15f, 0.25f);
        Assert.False(Global.Death);
        Run(120, "right", "Run");
        Assert.True(Shown("DeathText"));
        Assert.Equal("Вы умерли от приступа астмы", TextOf("DeathText"));
        Assert.False(Shown("StaminaSlider") || Shown("OverdriveSlider") || Shown("FlameSlider") || Shown("Player"));
    }

    [Fact]
    public void SteadyFireOverheatsAndLocksUntilTheHeatIsBackToZero()
    {
        // 60 pixels above centre aims one unit straight up, so each flame should fly upward.
        Input.mousePosition = new Vector3(400, 360, 0);
        Run(10, "Fire1");
        Assert.True(Flames() > 0);
        Assert.All(Engine.Objects.Where(o => o.name == "Flame(Clone)"), o => Assert.True(o.GetComponent<Rigidbody2D>().velocity.y > 3.9f));
        // The bound of 2000 frames ends the loop even if the heat never reaches zero.
        for (int i = 0; i < 2000 && SliderValue("FlameSlider") > 0; i++)
        {
            Run(1, "Fire1");
        }
        Assert.Equal(0, SliderValue("FlameSlider"));
        // While locked, held fire spawns nothing and the slider refills only part way within 300
        // frames.
        Run(300, "Fire1");
        Assert.Equal(0, Flames());
        Assert.InRange(SliderValue("FlameSlider"), 0.5f, 0.99f);
        Run(120, "Fire1");
        Assert.True(Flames() > 0);
    }

    [Fact]
    public void AFlameKillsTheEnemy()
    {
        // One unit right of centre aims at the enemy at x 4.
        Input.mousePosition = new Vector3(460, 300, 0);
        Run(60, "Fire1");
        // Destroyed objects leave Engine.Objects at the end of the frame, so Get gives null.
        Assert.Null(Get("Enemy"));
        Assert.True(Shown("EnemyAct"));
        Assert.NotNull(Get("DeathEffect(Clone)"));
    }

    [Fact]
    public void FiveHitsActivateTheTargetAndTheBossMusic()
    {
        // One unit left of centre aims at the target at x -4.
        Input.mousePosition = new Vector3(340, 300, 0);
        var sprites = new System.Collections.Generic.List<string> { "target0" };
        // Records each new sprite name as it changes, stopping once Global.BW is set or after 300
        // frames.
        for (int i = 0; i < 300 && !Global.BW; i++)
        {
            Run(1, "Fire1");
            string sprite = Get("Target").GetComponent<SpriteRenderer>().sprite.name;
            if (sprite != sprites.Last())
            {
                sprites.Add(sprite);
            }
        }
        Assert.Equal(new[] { "target0", "target1", "target2", "target3", "target4", "target5" }, sprites);
        Assert.True(Shown("TargetAct"));
        // One more frame passes before the clips are checked.
        Run(1);
        Assert.All(new[] { "Music0", "Music1" }, n => Assert.Equal("boss", Get(n).GetComponent<AudioSource>().clip.name));
        Run(60, "Fire1");
        Assert.Equal(0, Get("Target").GetComponent<BulletReceiver>().Lives);
        Assert.True(Shown("TargetAct"));
    }

    [Fact]
    public void MusicZonesCrossfadeThePlayers()
    {
        Run(1);
        // Right after loading, Music0 is loud and Music1 silent, following volume_adjuster 1 and
        // 0.
        Assert.Equal(new[] { 1f, 0f }, Volumes());
        // Walking down reaches zone 1 at y -5 first, whose own player is Music1.
        Run(50, "down");
        Run(60);
        Assert.Equal(new[] { 0f, 1f }, Volumes());
        // Going further reaches zone 0 at y -10, which brings Music0 back.
        Run(30, "down");
        Run(60);
        Assert.Equal(new[] { 1f, 0f }, Volumes());
    }

    static float[] Volumes() => new[] { "Music0", "Music1" }.Select(n => Get(n).GetComponent<AudioSource>().volume).ToArray();

    [Fact]
    public void TheHintLeverShowsTheHintAndDealsTheLevers()
    {
        Run(20, "up");
        Assert.True(Shown("InteractText"));
        Assert.Equal(Prompt, TextOf("InteractText"));
        Run(1, "Interact");
        string[] shapes = { "Circle", "Hexagon", "Pentagon", "Triangle", "Square" };
        // Indices into shapes of the shown red and green hint objects.
        int[] red = Enumerable.Range(0, 5).Where(i => Shown("red" + shapes[i])).ToArray();
        int[] green = Enumerable.Range(0, 5).Where(i => Shown("green" + shapes[i])).ToArray();
        Assert.True(red.Length == 1 && green.Length == 1 && red[0] != green[0]);
        bool hintRed = Global.hintColor == "red";
        Assert.True(Shown(Global.hintColor + "Base") && !Shown((hintRed ? "green" : "red") + "Base"));
        Assert.Equal(hintRed ? (red[0], green[0]) : (green[0], red[0]), (Global.hintFigure, Global.hintAntiFigure));
        Assert.False(Shown("Wall"));
        Assert.True(Global.CameraCounter > 0 && Shown("BlackImage"));
        // Five distinct values in five slots means puzzleSwitch is a permutation of 0 to 4.
        Assert.Equal(5, Global.puzzleSwitch.Distinct().Count());
        for (int i = 0; i < 5; i++)
        {
            // Exactly one shape child is shown per lever, and it matches that lever's puzzleSwitch
            // entry.
            Assert.Equal(new[] { Level.LeverShapes[Global.puzzleSwitch[i]] }, Level.LeverShapes.Where(s => Shown($"Lever{i} {s}")));
        }
    }

    [Fact]
    public void TheHintedLeverWinsAndTheAntiLeverKills()
    {
        PullHint();
        PullLever(Global.hintFigure);
        Assert.True(Shown("Success"));
        Assert.False(Shown("StaminaSlider") || Shown("OverdriveSlider") || Shown("FlameSlider") || Shown("InteractText"));
        // Reloading mid-test resets every static so the second pull starts fresh.
        Load();
        PullHint();
        PullLever(Global.hintAntiFigure);
        Assert.False(Shown("Success"));
        Assert.True(Global.Death && Shown("DeathText"));
        Assert.Equal("Вы умерли выбрав рычаг, который убивает", TextOf("DeathText"));
    }

    [Fact]
    public void TheCameraFollowsShakesAndSettles()
    {
        Run(30, "right");
        Assert.Equal((Position("Player").x, Position("Player").y), (Position("Main Camera").x, Position("Main Camera").y));
        Get("Player").transform.position = new Vector3(0, 0, 0);
        // The Interact frame here lasts 0.25 s, like the frames that follow.
        PullHint(0.25f);
        bool offset = false;
        // 12 frames of 0.25 s cover 3 s, during which the camera must leave the player's position
        // at least once.
        for (int i = 0; i < 12; i++)
        {
            Run(1, 0.25f);
            offset |= Position("Main Camera").x != Position("Player").x || Position("Main Camera").y != Position("Player").y;
        }
        Assert.True(offset);
        Run(2, 0.25f);
        Assert.Equal(0, Global.CameraShakeIntensivity);
        Assert.Equal(Position("Player").y, Position("Main Camera").y);
    }

    [Fact]
    public void AnyKeyAfterDeathRestartsTheLevel()
    {
        GameObject player = Get("Player");
        PullHint();
        PullLever(Global.hintAntiFigure);
        // "x" was not held in the frame before, so anyKeyDown is true. The reload it asks for is
        // deferred to the end of that same frame.
        Run(1, "x");
        Assert.False(Global.Death);
        Assert.Equal("", Global.DeathReason);
        Assert.Null(Global.hintColor);
        Assert.Equal(new int[5], Global.puzzleSwitch);
        // The reload builds a new Player object, so the reference taken before it no longer
        // matches.
        Assert.NotSame(player, Get("Player"));
        Assert.False(Shown("DeathText"));
        Assert.Equal("Level", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Run(1, "Escape");
        Assert.True(Shown("PauseMenu"));
        Assert.Equal(0.01f, Time.timeScale);
        Run(20);
        Run(1, "Escape");
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void CancelQuits()
    {
        Run(1, "Cancel");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void ALeverOfAnyOtherShapeDoesNothingAndPullsOnce()
    {
        PullHint();
        // Any figure that is neither the hinted one nor the killing one.
        int other = Enumerable.Range(0, 5).First(f => f != Global.hintFigure && f != Global.hintAntiFigure);
        PullLever(other);
        Assert.False(Global.PuzzleSuccess || Global.Death);
        Assert.False(Global.InteractObject || Shown("InteractText"));
        // Pulling the same lever again changes nothing.
        PullLever(other);
        Assert.False(Global.PuzzleSuccess || Global.Death || Shown("InteractText"));
    }

    [Fact]
    public void TheTargetRegainsLivesUpToMaxlives()
    {
        Input.mousePosition = new Vector3(340, 300, 0);
        // Eight frames of fire, then a pause; lives between 1 and 4 mean the target was hit but
        // not emptied.
        Run(8, "Fire1");
        Run(60);
        BulletReceiver target = Get("Target").GetComponent<BulletReceiver>();
        Assert.InRange(target.Lives, 1, 4);
        // 600 frames, 10 s, regain every life and reset the sprite.
        Run(600);
        Assert.Equal(5, target.Lives);
        Assert.Equal("target0", target.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ThePromptGoesWhenThePlayerWalksAway()
    {
        Run(20, "up");
        Assert.True(Shown("InteractText"));
        // Walking down takes the player out of the lever's reach.
        Run(30, "down");
        Assert.False(Global.InteractObject || Shown("InteractText"));
    }
}
