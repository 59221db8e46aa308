// The start: loads the level, then plays it from standard input, one line at a time:
//   FRAMES [left|right|up|down|run|fire|interact|escape|cancel|any other key ...] [mouse X Y]
// holds those keys for that many frames at 60 a second and prints one line of what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Maps the command words to button and key names. A word not in the map is held as typed, so
// "left" stays "left", while "escape" becomes "Escape", the name GetKey(KeyCode.Escape) checks.
var buttons = new Dictionary<string, string> { ["run"] = "Run", ["fire"] = "Fire1", ["interact"] = "Interact", ["escape"] = "Escape", ["cancel"] = "Cancel" };
Level.Register();
// Register must come first, because loading looks the scene up in Engine.Scenes by name.
SceneManager.LoadScene("Level");
string line;
while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A blank line, or one whose first word is not a whole number, is skipped before Held is
    // cleared, so the held keys stay as they were.
    if (words.Length == 0 || !int.TryParse(words[0], out int frames))
    {
        continue;
    }
    // Keys last only for this line's frames, but the mouse position carries over to later lines.
    Input.Held.Clear();
    for (int i = 1; i < words.Length; i++)
    {
        // "mouse" needs two more words: "10 mouse 400 360" sets (400, 360). A trailing "mouse"
        // with fewer words after it is held as a key name, and a non-number in those places
        // throws.
        if (words[i] == "mouse" && i + 2 < words.Length)
        {
            Input.mousePosition = new Vector3(float.Parse(words[++i], CultureInfo.InvariantCulture), float.Parse(words[++i], CultureInfo.InvariantCulture), 0);
        }
        else
        {
            Input.Held.Add(buttons.GetValueOrDefault(words[i], words[i]));
        }
    }
    // A quit stops the frames at once, yet the screen line for this input is still printed.
    for (int i = 0; i < frames && !Engine.QuitRequested; i++)
    {
        Engine.Frame(1f / 60);
    }
    Console.WriteLine(Screen());
}
Console.WriteLine(Engine.QuitRequested ? "the game quit" : "end of input");

// A missing object counts as hidden, since a null from Get makes the comparison false.
static string Shown(string name) => Level.Get(name)?.activeSelf == true ? "" : " hidden";

// Prints the value to two places, followed by " hidden" when the slider's object is inactive, as
// in "0.75 hidden".
static string ShowSlider(string name) => $"{Level.Get(name).GetComponent<Slider>().value:0.00}{Shown(name)}";

static string ShowText(string name) => Shown(name) == "" ? $"\"{Level.Get(name).GetComponent<Text>().text}\"" : "-";

static string Screen()
{
    GameObject player = Level.Get("Player");
    // For each lever, gives the first shape whose child is shown, or "-" when none is.
    string levers = string.Join(" ", Enumerable.Range(0, 5).Select(i => Level.LeverShapes.FirstOrDefault(s => Shown($"Lever{i} {s}") == "") ?? "-"));
    string music = string.Join(" ", new[] { "Music0", "Music1", "Ambience" }.Select(n => Level.Get(n).GetComponent<AudioSource>()).Select(s => $"{s.clip.name}@{s.volume:0.00}"));
    // Only the enemy is null-checked, because it is destroyed when killed while the target stays.
    DamageReceiver enemy = Level.Get("Enemy")?.GetComponent<DamageReceiver>();
    BulletReceiver target = Level.Get("Target").GetComponent<BulletReceiver>();
    // A positive x scale is reported as facing left.
    return $"player {player.transform.position} facing {(player.transform.localScale.x > 0 ? "left" : "right")}"
        + $" | stamina {ShowSlider("StaminaSlider")} overdrive {ShowSlider("OverdriveSlider")} flamethrower {ShowSlider("FlameSlider")}"
        + $" | prompt {ShowText("InteractText")} | death {ShowText("DeathText")} | success{Shown("Success")}"
        + $" | camera {Level.Get("Main Camera").transform.position}"
        + $" | hint {string.Join(" ", Level.HintNames.Where(n => Shown(n) == ""))} colour {Global.hintColor ?? "-"} | levers {levers}"
        + $" | enemy {(enemy == null ? "gone" : "lives " + enemy.Lives)} act{Shown("EnemyAct")}"
        + $" | target lives {target.Lives} sprite {target.GetComponent<SpriteRenderer>().sprite?.name} act{Shown("TargetAct")}"
        + $" | music {music} | pause menu{Shown("PauseMenu")} time scale {Time.timeScale}";
}
