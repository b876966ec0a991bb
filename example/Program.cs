// Example host: builds the scene in code from the real scripts and the stand-in in stubs/, plays its
// first frame, then one frame per line of input, and prints what the screen shows after each one
// (a scene asked for shows in the stand-in's LoadScene log line).
// Run from a folder that holds the six text files; the argument is the world's number.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The world number comes from the first argument; with no argument, or one that is not an integer,
// this throws before any frame is played.
Scene scene = new Scene(int.Parse(args[0]));
string line = "";
// Frame 1 plays an empty line, which matches no command in Play, so each behaviour's Start runs
// before any input. The loop ends at end of input or once anything calls Application.Quit.
for (int frame = 1; (line != null) && !Application.quitAsked; frame++)
{
    Console.WriteLine($"-- frame {frame}: {line}");
    scene.Play(line);
    // The button row is printed only for frame 1, after Start has run.
    scene.Print(frame == 1);
    // ReadLine gives null at end of input, and that stops the loop before Play could receive it.
    line = Console.ReadLine();
}

/// <summary>
/// The level-select scene of one world with a main menu and the three behaviours, wired as a scene
/// file would.
/// </summary>
public class Scene
{
    /// <summary>
    /// Each name must match a field of LevelSelect, because Engine.Set looks the field up by name
    /// and throws when none is found.
    /// </summary>
    private static readonly string[] TextNames = { "titleText", "levelCompletedText", "scoreText", "nameLevel", "pbLevel", "ttbLevel", "ttbeLevel", "ttbuLevel", "cpText" };
    private static readonly string[] ImageNames = { "bgLevel", "difficultyPin", "ttbuBG", "ttbuClock", "cpBG", "cpBGBG" };

    public readonly Dictionary<string, TextMeshProUGUI> texts = new Dictionary<string, TextMeshProUGUI>();
    public readonly Dictionary<string, Image> images = new Dictionary<string, Image>();
    public readonly LevelSelect levelSelect;
    public readonly MainMenu mainMenu;
    public readonly GameObject levitating = new GameObject("Levitating");
    public readonly GameObject fish = new GameObject("Fish");
    public readonly GameObject player = new GameObject("Player");
    public readonly SpriteRenderer lookSprite;

    /// <summary>
    /// Engine.Frame runs Start, FixedUpdate and Update in this list's order, so LevelSelect runs
    /// first and LookPlayer last in each pass.
    /// </summary>
    private readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();

    public Scene(int worldID)
    {
        levelSelect = Add<LevelSelect>("LevelSelect");
        levelSelect.worldID = worldID;
        levelSelect.levelsToClear = 20;
        levelSelect.scoreLimit_1 = 50;
        levelSelect.scoreLimit_2 = 125;
        levelSelect.scoreLimit_3 = 250;
        // Buttons are named 1 to 25, each with an Image whose colour Print shows. A number typed
        // at the prompt selects buttonList[n - 1], so any number outside 1 to 25 throws.
        for (int n = 1; n <= 25; n++)
        {
            GameObject button = new GameObject(n.ToString());
            button.AddComponent<Image>();
            levelSelect.buttonList.Add(button.AddComponent<Button>());
        }
        for (int i = 0; i < 5; i++)
        {
            levelSelect.bannerspriteList.Add(new Sprite { name = "banner" + i });
            // Pins are named from 1, so pin n sits at index n - 1, while banners are named from 0.
            levelSelect.difficultyPinsList.Add(new Sprite { name = "pin" + (i + 1) });
        }
        foreach (string name in TextNames)
        {
            texts[name] = new GameObject(name).AddComponent<TextMeshProUGUI>();
            Engine.Set(levelSelect, name, texts[name]);
        }
        foreach (string name in ImageNames)
        {
            images[name] = new GameObject(name).AddComponent<Image>();
            Engine.Set(levelSelect, name, images[name]);
        }

        mainMenu = Add<MainMenu>("MainMenu");

        LevitateAnimation levitate = Add<LevitateAnimation>("LevitateAnimation");
        levitating.transform.position = new Vector2(0, 2);
        Engine.Set(levitate, "anima", levitating);
        Engine.Set(levitate, "speed", 2f);
        Engine.Set(levitate, "amplitude", 0.5f);
        Engine.Set(levitate, "circle", true);

        LinearMove linearMove = Add<LinearMove>("LinearMove");
        Engine.Set(linearMove, "fish", fish);
        Engine.Set(linearMove, "speed", 5f);
        Engine.Set(linearMove, "limitRight", 3);
        Engine.Set(linearMove, "limitLeft", -3);

        LookPlayer lookPlayer = Add<LookPlayer>("LookPlayer");
        // LookPlayer sits at x = 2 and the player starts at x = 0; typing player 3 moves the
        // player to its right.
        lookPlayer.transform.position = new Vector2(2, 0);
        lookSprite = lookPlayer.gameObject.AddComponent<SpriteRenderer>();
        lookSprite.sprite = new Sprite { name = "lookLeft" };
        lookPlayer.selfTransform = lookPlayer.transform;
        lookPlayer.RBPlayer = player.AddComponent<Rigidbody2D>();
        lookPlayer.spr = lookSprite;
        lookPlayer.leftSprite = lookSprite.sprite;
        lookPlayer.rightSprite = new Sprite { name = "lookRight" };
    }

    /// <summary>
    /// A behaviour made any other way, like the buttons and texts, never gets Start, FixedUpdate or
    /// Update here.
    /// </summary>
    private T Add<T>(string name) where T : MonoBehaviour, new()
    {
        T behaviour = new GameObject(name).AddComponent<T>();
        behaviours.Add(behaviour);
        return behaviour;
    }

    // Applies one line of input, then plays one frame of 0.02 s with one physics step.
    public void Play(string line)
    {
        // Only the first word is split off, so the argument keeps its spaces: "go Level 5" gives
        // "go" and "Level 5". A command that needs an argument but has none throws when words[1]
        // is read.
        string[] words = line.Trim().Split(' ', 2);
        if (int.TryParse(words[0], out int level))
        {
            levelSelect.buttonList[level - 1].Select();
        }
        else if (Enum.TryParse(words[0], out KeyCode key))
        {
            // Enum.TryParse matches KeyCode names case-sensitively, so "Tab" works but "tab" does
            // not. The key counts as released for this frame only, as Engine.Frame clears Input
            // after it.
            Input.ReleaseKey(key);
        }
        else if ((words[0] == "Run") || (words[0] == "Cancel"))
        {
            Input.ReleaseButton(words[0]);
        }
        else if (words[0] == "click")
        {
            // With the selection cleared, the banner keeps the last level shown.
            EventSystem.current.SetSelectedGameObject(null);
        }
        else if (words[0] == "go")
        {
            levelSelect.GoToLevel(words[1]);
        }
        else if (words[0] == "menu")
        {
            mainMenu.GoToScene(words[1]);
        }
        else if (words[0] == "quit")
        {
            mainMenu.QuitApp();
        }
        else if (words[0] == "player")
        {
            // float.Parse follows the current culture's decimal separator.
            player.transform.position = new Vector2(float.Parse(words[1]), 0);
        }
        // A frame is played for every line, including empty or unknown ones.
        Engine.Frame(0.02f, behaviours);
    }

    public void Print(bool withButtons)
    {
        Console.WriteLine($"{texts["titleText"].text} | {texts["levelCompletedText"].text} | {texts["scoreText"].text} | {texts["cpText"].text} on {images["cpBG"].color}");
        bool clock = images["ttbuClock"].color.a > 0;
        Console.WriteLine($"Banner: {texts["nameLevel"].text} | best '{texts["pbLevel"].text}' | targets '{texts["ttbLevel"].text}' '{texts["ttbeLevel"].text}' '{texts["ttbuLevel"].text}'"
            + $" | ultimate clock {(clock ? "shown" : "hidden")} | {images["bgLevel"].color} {images["bgLevel"].sprite.name} | {images["difficultyPin"].sprite.name}");
        if (withButtons)
        {
            Console.WriteLine("Buttons: " + string.Join(" ", levelSelect.buttonList.Select(b => b.gameObject.name + " " + b.GetComponent<Image>().color)));
        }
        Vector3 levitatingPosition = levitating.transform.position;
        // An x scale of -1 follows a turn at the right limit, as LinearMove's test shows.
        Console.WriteLine($"Levitating ({levitatingPosition.x:0.00}, {levitatingPosition.y:0.00}) | fish x {fish.transform.position.x:0.00} scale {fish.transform.localScale.x} | LookPlayer {lookSprite.sprite.name}");
    }
}
