/*
 * Tests LevelSelect inside the example host's Scene. Each test writes world 2's six text files
 * into its own temporary folder, builds the scene, plays frames with Scene.Play and reads the
 * outcome from the scene's texts and images, the EventSystem selection, SceneManager.sceneAsked
 * and the rewritten _SaveTime.txt. The constructor moves the working directory into the folder and
 * clears sceneAsked, and Dispose moves back and deletes it. Every test first plays an empty line
 * so that Start runs before any input.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The tests share the working directory and the stand-in's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// LevelSelect in the example host's scene, for world 2, run in a temporary folder that holds the six files.
/// </summary>
public class LevelSelectTests : IDisposable
{
    /// <summary>
    /// World writes this many empty lines ahead of world 2's 25 level lines. In the save file, the
    /// four values Start writes follow at Block + 25.
    /// </summary>
    private const int Block = 30;

    /// <summary>
    /// This is captured before the constructor changes directory, so Dispose can return to it.
    /// </summary>
    private readonly string home = Directory.GetCurrentDirectory();
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public LevelSelectTests()
    {
        Directory.SetCurrentDirectory(folder);
        SceneManager.sceneAsked = null;
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(home);
        Directory.Delete(folder, true);
    }

    // Writes world 2's files and builds the scene; each level is "best|target|expert|ultimate",
    // and the levels not given have no time yet.
    private static Scene Load(string mode, string chosen, params string[] levels)
    {
        // Given levels fill from level 1. The rest default to no best time and targets 10, 8 and
        // 6, and each level is split into its four parts.
        string[][] rows = Enumerable.Range(0, 25).Select(i => (i < levels.Length ? levels[i] : "|10|8|6").Split('|')).ToArray();
        // Writes Block empty lines (null entries are written as empty lines), then the 25 level
        // lines, then empty lines up to length. For 55 that is 30 + 25 + 0; the save file's 694
        // leaves room for indices 691 and 693.
        string[] World(Func<int, string> line, int length) => new string[Block].Concat(Enumerable.Range(0, 25).Select(line)).Concat(new string[length - Block - 25]).ToArray();
        string[] save = World(i => rows[i][0], 694);
        save[691] = mode;
        save[693] = chosen;
        // Names take 25 lines a world; the title is line 577.
        string[] names = new string[25].Concat(Enumerable.Range(1, 25).Select(n => "Level " + n)).Concat(new string[526]).Append("World 2").ToArray();
        File.WriteAllLines("_SaveTime.txt", save);
        File.WriteAllLines("_TimeToBeat.txt", World(i => rows[i][1], 55));
        File.WriteAllLines("_TimeToBeatExpert.txt", World(i => rows[i][2], 55));
        File.WriteAllLines("_TimeToBeatUltimate.txt", World(i => rows[i][3], 55));
        // Difficulties cycle from 1 to 5, so level 2 has 2 and level 3 has 3, which the tests see
        // as pin2 and pin3.
        File.WriteAllLines("_LevelDifficulty.txt", World(i => (i % 5 + 1).ToString(), 55));
        File.WriteAllLines("_LevelNames.txt", names);
        return new Scene(2);
    }

    private static string[] Save() => File.ReadAllLines("_SaveTime.txt");

    private static Color ButtonColour(Scene scene, int level) => scene.levelSelect.buttonList[level - 1].GetComponent<Image>().color;

    [Fact]
    public void Start_BuildsTheWorldScreen()
    {
        Scene scene = Load("0", "2", "12|10|8|6");
        scene.Play("");

        Assert.Equal("World 2", scene.texts["titleText"].text);
        Assert.Equal("Levels : 1/20", scene.texts["levelCompletedText"].text);
        Assert.Equal("2", EventSystem.current.currentSelectedGameObject.name);
        // Start rewrites the four lines after world 2's levels. Read as in the next test, they
        // show one cleared level, a score of 1 and no CP.
        Assert.Equal(new[] { "1", "1", "1", "0" }, Save()[(Block + 25)..(Block + 29)]);
    }

    [Fact]
    public void Start_ColoursEachStatusAndCountsIt()
    {
        // Level 1 has no best and no target, level 2 no best, and level 3 a CP. Next come 12, 10,
        // 8 and 6 against targets 10, 8 and 6, then 5 with no ultimate target, which is coloured
        // like beating only the expert time.
        Scene scene = Load("0", "2", "||8|6", "|10|8|6", "CP|10|8|6", "12|10|8|6", "10|10|8|6", "8|10|8|6", "6|10|8|6", "5|10|8|");
        scene.Play("");

        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 0.5f), ButtonColour(scene, 1));
        Assert.Equal(new Color(1, 0.9f, 1, 1), ButtonColour(scene, 2));
        Assert.Equal(new Color(0.5f, 0.5f, 1, 1), ButtonColour(scene, 3));
        Assert.Equal(new Color(0, 0.7f, 0, 1), ButtonColour(scene, 4));
        Assert.Equal(new Color(0.4f, 0, 0, 1), ButtonColour(scene, 5));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ButtonColour(scene, 6));
        Assert.Equal(new Color(0.9f, 0.8f, 0, 1), ButtonColour(scene, 7));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), ButtonColour(scene, 8));
        // Cleared 4 to 8; score 1 + 2 + 5 + 10 + 5; one CP.
        Assert.Equal(new[] { "1", "5", "23", "1" }, Save()[(Block + 25)..(Block + 29)]);
    }

    [Theory]
    [InlineData(3, 10, 20, "Levels : 2/3", "Score : 4/10")]
    [InlineData(2, 10, 20, "Levels : 2/25", "Score : 4/10")]
    [InlineData(2, 4, 20, "Levels : 2/25", "Score : 4/20")]
    [InlineData(2, 2, 4, "Levels : 2/25", "Score : 4/30")]
    public void Start_ShowsLevelsAndScoreAgainstTheRightLimit(int levelsToClear, int limit1, int limit2, string levels, string score)
    {
        // Both levels equal the target of 10, worth 2 each, so the score is 4. The levels total
        // switches to 25 once the two cleared reach levelsToClear. The score is shown against the
        // first limit above it, or 30 when it has reached both.
        Scene scene = Load("0", "1", "10|10|8|6", "10|10|8|6");
        scene.levelSelect.levelsToClear = levelsToClear;
        scene.levelSelect.scoreLimit_1 = limit1;
        scene.levelSelect.scoreLimit_2 = limit2;
        scene.levelSelect.scoreLimit_3 = 30;
        scene.Play("");

        Assert.Equal(levels, scene.texts["levelCompletedText"].text);
        Assert.Equal(score, scene.texts["scoreText"].text);
    }

    [Fact]
    public void Update_FillsTheBannerOfTheSelectedLevel()
    {
        // Level 3's best of 7 beats the targets 10 and 8 but not 6, which gives the banner3
        // sprite.
        Scene scene = Load("0", "1", "|10|8|6", "|10|8|6", "7|10|8|6");
        scene.Play("");
        scene.Play("3");

        Assert.Equal(new[] { "Level 3", "7", "10", "8", "6" }, new[] { "nameLevel", "pbLevel", "ttbLevel", "ttbeLevel", "ttbuLevel" }
            .Select(name => scene.texts[name].text));
        Assert.Equal(new Color(0.6f, 0.6f, 0.7f, 1), scene.images["bgLevel"].color);
        Assert.Equal("banner3", scene.images["bgLevel"].sprite.name);
        Assert.Equal(new Color(1, 1, 1, 1), scene.images["ttbuClock"].color);
        Assert.Equal("pin3", scene.images["difficultyPin"].sprite.name);
    }

    [Fact]
    public void Update_KeepsTheBannerWhileNothingIsSelected()
    {
        Scene scene = Load("0", "1");
        scene.Play("");
        scene.Play("3");
        // The banner keeps level 3 until another button is selected.
        scene.Play("click");
        Assert.Equal("Level 3", scene.texts["nameLevel"].text);

        scene.Play("2");
        Assert.Equal("Level 2", scene.texts["nameLevel"].text);
    }

    [Theory]
    [InlineData("|10|8|6", 0.8f, 0.8f, 0.8f, 0, false)]
    [InlineData("CP|10|8|6", 0.5f, 0.5f, 1, 0, false)]
    [InlineData("12|10|8|6", 0, 0.7f, 0, 1, false)]
    [InlineData("9|10|8|6", 0.4f, 0, 0, 2, false)]
    [InlineData("6|10|8|6", 0.9f, 0.8f, 0, 4, true)]
    [InlineData("5|10|8|", 0.6f, 0.6f, 0.7f, 3, true)]
    public void Update_ShowsEachBannerTier(string level, float r, float g, float b, int sprite, bool clockShown)
    {
        // Level 1 is a placeholder; the level under test is level 2, hence pin2.
        Scene scene = Load("0", "1", "|10|8|6", level);
        scene.Play("");
        // The banner sprite follows the tier: 0 for no time or a CP, 1 above the target, 2 within
        // it, 3 within the expert target and 4 within the ultimate. A missing ultimate target
        // still shows the clock.
        scene.Play("2");

        Assert.Equal(new Color(r, g, b, 1), scene.images["bgLevel"].color);
        Assert.Equal("banner" + sprite, scene.images["bgLevel"].sprite.name);
        Assert.Equal(clockShown, scene.texts["ttbuLevel"].color.a > 0);
        Assert.Equal("pin2", scene.images["difficultyPin"].sprite.name);
    }

    [Fact]
    public void Mode_IsShownAndTabFlipsAndSavesIt()
    {
        Scene scene = Load("1", "1");
        scene.Play("");
        Assert.Equal("CP ON", scene.texts["cpText"].text);
        Assert.Equal(new Color(0, 0.7f, 0, 1), scene.images["cpBG"].color);
        Assert.Equal(new Color(0, 0.7f, 0, 1), scene.images["cpBGBG"].color);

        scene.Play("Tab");
        Assert.Equal("CP OFF", scene.texts["cpText"].text);
        Assert.Equal(new Color(0.7f, 0, 0, 1), scene.images["cpBG"].color);
        Assert.Equal("0", Save()[691]);
    }

    [Fact]
    public void Mode_ReadsTwoAsOffAndRunFlipsIt()
    {
        // A stored 2 reads as off, and Start saves it back as 0; Run then flips it and saves 1.
        Scene scene = Load("2", "1");
        scene.Play("");
        Assert.Equal("CP OFF", scene.texts["cpText"].text);
        Assert.Equal("0", Save()[691]);

        scene.Play("Run");
        Assert.Equal("CP ON", scene.texts["cpText"].text);
        Assert.Equal("1", Save()[691]);
    }

    [Theory]
    [InlineData("Escape")]
    [InlineData("Cancel")]
    public void Back_LoadsWorldSelect(string input)
    {
        Scene scene = Load("0", "1");
        scene.Play("");
        scene.Play(input);

        Assert.Equal("WorldSelect", SceneManager.sceneAsked);
    }

    [Fact]
    public void GoToLevel_SavesTheSelectedLevelAndLoadsTheScene()
    {
        Scene scene = Load("0", "1");
        scene.Play("");
        scene.Play("5");
        // The saved number matches the button selected a frame before, while the scene asked for
        // is the argument as given.
        scene.Play("go Level5");

        Assert.Equal("5", Save()[693]);
        Assert.Equal("Level5", SceneManager.sceneAsked);
    }
}
