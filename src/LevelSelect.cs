/*
 * Builds one world's level-select screen from six line-based text files. Start reads all of them,
 * tints each level button by how its saved time compares with up to three target times, totals the
 * cleared, "CP" and scored levels, shows those totals and writes them back into the save file.
 * Update watches the selected button and, when the selection moves to another level, refreshes the
 * banner with that level's name, times, tier sprite and difficulty pin. ChangeMode and GoToLevel
 * store single values in the save file through lineChanger. Each world uses a block of 30 lines in
 * the per-level files, starting at (worldID - 1) * 30.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class LevelSelect : MonoBehaviour
{
    /// <summary>
    /// Update and GoToLevel parse the selected object's name as an integer level number, and the -
    /// 1 in every index makes that number 1-based.
    /// </summary>
    public List<Button> buttonList = new List<Button>();
    /// <summary>
    /// Update uses elements 0 to 4: 0 for a level with no time or "CP", and 1 to 4 for the
    /// increasing tiers.
    /// </summary>
    public List<Sprite> bannerspriteList = new List<Sprite>();
    /// <summary>
    /// Indexed by the difficulty file's value minus one, so a value of 1 picks element 0.
    /// </summary>
    public List<Sprite> difficultyPinsList = new List<Sprite>();

    [Header("Text")]
    [SerializeField] private TextMeshProUGUI titleText;
    [SerializeField] private TextMeshProUGUI levelCompletedText;
    [SerializeField] private TextMeshProUGUI scoreText;

    [SerializeField] private Image bgLevel;
    [SerializeField] private TextMeshProUGUI nameLevel;

    [SerializeField] private Image difficultyPin;

    [SerializeField] private TextMeshProUGUI pbLevel;
    [SerializeField] private TextMeshProUGUI ttbLevel;
    [SerializeField] private TextMeshProUGUI ttbeLevel;

    [SerializeField] private Image ttbuBG;
    [SerializeField] private Image ttbuClock;
    [SerializeField] private TextMeshProUGUI ttbuLevel;

    [SerializeField] private Image cpBG;
    [SerializeField] private Image cpBGBG;
    [SerializeField] private TextMeshProUGUI cpText;

    /// <summary>
    /// 1-based, so world 2 reads its levels from index 30 onward.
    /// </summary>
    public int worldID;
    /// <summary>
    /// Until this many levels are cleared, the score is shown against scoreLimit_1 only.
    /// </summary>
    public int levelsToClear;
    public int scoreLimit_1;
    public int scoreLimit_2;
    public int scoreLimit_3;

    //Variables selecting level
    private int _levelActive;

    //Fichier texte
    private string levelFile = "_LevelNames.txt";
    /// <summary>
    /// Relative paths, which File.ReadAllLines resolves against the process's working directory.
    /// </summary>
    private string difficultyFile = "_LevelDifficulty.txt";
    /// <summary>
    /// Beside the per-level times, this file also receives the world totals, the mode and the
    /// chosen level; lineChanger takes 1-based line numbers, while the arrays below are 0-based.
    /// </summary>
    private string pbFile = "_SaveTime.txt";
    private string ttbFile = "_TimeToBeat.txt";
    private string ttbeFile = "_TimeToBeatExpert.txt";
    private string ttbuFile = "_TimeToBeatUltimate.txt";

    //Apparition des temps
    private string[] levelLine;
    private string[] difficultyLine;
    private string[] pbLine;
    private string[] ttbLine;
    private string[] ttbeLine;
    private string[] ttbuLine;

    /// <summary>
    /// Holds 0 or 1 once Start has run, because a stored 2 is turned into 0.
    /// </summary>
    private int modeType;

    // Start is called before the first frame update
    void Start()
    {
        // Starting at 0 means the first numbered selection seen by Update differs from it, so the
        // banner gets filled.
        _levelActive = 0;

        //Récup de la ligne
        levelLine = File.ReadAllLines(levelFile);
        difficultyLine = File.ReadAllLines(difficultyFile);
        pbLine = File.ReadAllLines(pbFile);
        ttbLine = File.ReadAllLines(ttbFile);
        ttbeLine = File.ReadAllLines(ttbeFile);
        ttbuLine = File.ReadAllLines(ttbuFile);

        int levelClear = 0;
        int levelCP = 0;
        int score = 0;

        //Select 1st level
        buttonList[int.Parse(pbLine[693]) - 1].Select();

        // The first matching case decides a button: no first target greys it out, no saved time
        // marks it unplayed, "CP" counts toward levelCP, and only a numeric time is counted as
        // cleared and scored.
        for (int i = 0; i < buttonList.Count; i++)
        {
            // For example, world 2 and button 3 give (2 - 1) * 30 + 3 = 33.
            string timeText = pbLine[(worldID - 1) * 30 + i];
            string ttbText = ttbLine[(worldID - 1) * 30 + i];
            string ttbeText = ttbeLine[(worldID - 1) * 30 + i];
            string ttbuText = ttbuLine[(worldID - 1) * 30 + i];

            if (ttbText == "")
            {
                buttonList[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                continue;
            }

            if (timeText == "")
            {
                buttonList[i].GetComponent<Image>().color = new Color(1, 0.9f, 1, 1);
                continue;
            }

            if (timeText == "CP")
            {
                buttonList[i].GetComponent<Image>().color = new Color(0.5f, 0.5f, 1, 1);
                levelCP += 1;
                continue;
            }

            levelClear += 1;

            //Passé
            if (float.Parse(timeText) > float.Parse(ttbText))
            {
                // A time above the first target earns 1 point, and the loop moves on to the next
                // button.
                buttonList[i].GetComponent<Image>().color = new Color(0, 0.7f, 0, 1);
                score += 1;
                continue;
            }
            //Eclat incertain
            else if (float.Parse(timeText) <= float.Parse(ttbText)) //Grossiste 5
            {
                // Meeting the first target earns 2, and each further target met adds more and
                // repaints the button, so the last tier met sets the colour. With times 9 against
                // 12, 10 and 8, the level scores 2 + 3 = 5; meeting all three targets gives 2 + 3
                // + 5 = 10.
                buttonList[i].GetComponent<Image>().color = new Color(0.4f, 0, 0, 1);
                score += 2;
            }

            if (float.Parse(timeText) <= float.Parse(ttbeText)) //Requin 10
            {
                buttonList[i].GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 1);
                score += 3;
            }
            // An empty last target is checked before parsing, so it is never passed to
            // float.Parse.
            if ((ttbuText != "") && (float.Parse(timeText) <= float.Parse(ttbuText)))
            {
                buttonList[i].GetComponent<Image>().color = new Color(0.9f, 0.8f, 0, 1);
                score += 5;
            }
        }

        titleText.text = levelLine[574 + worldID];

        // Once enough levels are cleared, the score is shown against the first limit it has not
        // yet reached: with limits 20, 40 and 60, a score of 45 shows "45/60".
        if (levelClear < levelsToClear)
        {
            levelCompletedText.text = "Levels : " + levelClear.ToString("0") + "/" + levelsToClear.ToString("0");
            scoreText.text = "Score : " + score.ToString("0") + "/" + scoreLimit_1.ToString("0");
        }
        else
        {
            levelCompletedText.text = "Levels : " + levelClear.ToString("0") + "/25";
            if (score < scoreLimit_1)
            {
                scoreText.text = "Score : " + score.ToString("0") + "/" + scoreLimit_1.ToString("0");
            }
            else if (score < scoreLimit_2)
            {
                scoreText.text = "Score : " + score.ToString("0") + "/" + scoreLimit_2.ToString("0");
            }
            else
            {
                scoreText.text = "Score : " + score.ToString("0") + "/" + scoreLimit_3.ToString("0");
            }
        }

        // Writes a 1, levelClear, score and levelCP into indices 25 to 28 of the world's block,
        // each call rereading and rewriting the whole file.
        lineChanger(1, pbFile, (worldID - 1) * 30 + 26);
        lineChanger(levelClear, pbFile, (worldID - 1) * 30 + 27);
        lineChanger(score, pbFile, (worldID - 1) * 30 + 28);
        lineChanger(levelCP, pbFile, (worldID - 1) * 30 + 29);

        // Index 691 is the same line that ChangeMode writes through line number 692, so the mode
        // carries over between visits.
        modeType = int.Parse(pbLine[691]);
        if (modeType == 2)
        {
            modeType = 0;
        }
        ChangeMode();
    }

    public void GoToLevel(string sceneName)
    {
        // Throws if nothing is selected or the selected object's name is not an integer.
        lineChanger(int.Parse(EventSystem.current.currentSelectedGameObject.name), pbFile, 694);
        SceneManager.LoadScene(sceneName);
    }

    //Permet de changer une ligne dans un fichier
    static void lineChanger(int newValue, string fileName, int line_to_edit)
    {
        // Reads the whole file, replaces one 1-based line with the integer text and writes every
        // line back; a line number beyond the file throws.
        string[] arrLine = File.ReadAllLines(fileName);
        arrLine[line_to_edit - 1] = newValue.ToString("0");
        File.WriteAllLines(fileName, arrLine);
    }

    // Update is called once per frame
    void Update()
    {
        //Changement de menu
        if ((Input.GetButtonUp("Cancel")) || (Input.GetKeyUp(KeyCode.Escape)))
        {
            // Leaves for the WorldSelect scene.
            SceneManager.LoadScene("WorldSelect");
        }

        //Changement du mode
        if ((Input.GetButtonUp("Run")) || (Input.GetKeyUp(KeyCode.Tab)))
        {
            // Alternates between 0 and 1, and each press also rewrites the save file through
            // ChangeMode.
            modeType = (modeType + 1) % 2;
            ChangeMode();
        }



        //tmp text variables
        // With nothing selected (a click on empty space), the banner keeps the active level.
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        // A selected object whose name is not an integer makes int.Parse throw here.
        int currentLevel = (selected == null) ? _levelActive : int.Parse(selected.name);

        //Le level change
        if (currentLevel != _levelActive)
        {
            //Change le level selectionné pour ne pas changer constamment
            _levelActive = currentLevel;

            //Récupération des informations du niveau en fonction du level et du monde actif
            string difficultyText = difficultyLine[(worldID - 1) * 30 + _levelActive - 1];
            // Uses the same 1-based level number as the button names, so level 3 of world 2 reads
            // index 32.
            string timeText = pbLine[(worldID - 1) * 30 + _levelActive - 1];
            string ttbText = ttbLine[(worldID - 1) * 30 + _levelActive - 1];
            string ttbeText = ttbeLine[(worldID - 1) * 30 + _levelActive - 1];
            string ttbuText = ttbuLine[(worldID - 1) * 30 + _levelActive - 1];

            //Actualisation des informations de la bannière
            nameLevel.text = levelLine[(worldID - 1) * 25 + _levelActive - 1];

            // The raw strings are shown, so an empty entry leaves its text blank.
            pbLevel.text = timeText;
            ttbLevel.text = ttbText;
            ttbeLevel.text = ttbeText;
            ttbuLevel.text = ttbuText;

            // The same tiers as in Start, but as exclusive branches; the last-tier clock widgets
            // are hidden with alpha 0 in every branch except the final one.
            if (timeText == "")
            {
                bgLevel.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f, 1);
                bgLevel.sprite = bannerspriteList[0];
                ttbuBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuClock.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuLevel.color = new Color(0, 0, 0, 0);
            }
            else if (timeText == "CP")
            {
                bgLevel.GetComponent<Image>().color = new Color(0.5f, 0.5f, 1, 1);
                bgLevel.sprite = bannerspriteList[0];
                ttbuBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuClock.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuLevel.color = new Color(0, 0, 0, 0);
            }
            else if (float.Parse(timeText) > float.Parse(ttbText))
            {
                // Above the first target, the banner uses sprite 1.
                bgLevel.GetComponent<Image>().color = new Color(0, 0.7f, 0, 1);
                bgLevel.sprite = bannerspriteList[1];
                ttbuBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuClock.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuLevel.color = new Color(0, 0, 0, 0);
            }
            else if (float.Parse(timeText) > float.Parse(ttbeText))
            {
                // First target met but not the second, so the banner uses sprite 2.
                bgLevel.GetComponent<Image>().color = new Color(0.4f, 0, 0, 1);
                bgLevel.sprite = bannerspriteList[2];
                ttbuBG.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuClock.GetComponent<Image>().color = new Color(0, 0, 0, 0);
                ttbuLevel.color = new Color(0, 0, 0, 0);
            }
            else
            {
                // The second target is met, so the last-tier widgets become visible.
                ttbuBG.GetComponent<Image>().color = new Color(0.9f, 0.6f, 0, 1);
                ttbuClock.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                ttbuLevel.color = new Color(0, 0, 0, 1);
                // As in Start, an empty last-tier target is never parsed: the level stays at this tier.
                if ((ttbuText == "") || (float.Parse(timeText) > float.Parse(ttbuText)))
                {
                    // Sprite 3 is used when the last target is missed or empty, and sprite 4 when
                    // it is met.
                    bgLevel.GetComponent<Image>().color = new Color(0.6f, 0.6f, 0.7f, 1);
                    bgLevel.sprite = bannerspriteList[3];
                }
                else
                {
                    bgLevel.GetComponent<Image>().color = new Color(0.9f, 0.8f, 0, 1);
                    bgLevel.sprite = bannerspriteList[4];
                }
            }

            // A difficulty of 0, or one above the list's count, throws.
            difficultyPin.sprite = difficultyPinsList[int.Parse(difficultyText) - 1];
        }
    }

    /// <summary>
    /// Mode 1 shows a green "CP ON" and any other value a red "CP OFF", and the value is then
    /// saved.
    /// </summary>
    private void ChangeMode()
    {
        if (modeType == 1)
        {
            cpBG.GetComponent<Image>().color = new Color(0, 0.7f, 0, 1);
            cpText.text = "CP ON";
            cpBGBG.GetComponent<Image>().color = new Color(0, 0.7f, 0, 1);
        }
        else
        {
            cpBG.GetComponent<Image>().color = new Color(0.7f, 0, 0, 1);
            cpText.text = "CP OFF";
            cpBGBG.GetComponent<Image>().color = new Color(0.7f, 0, 0, 1);
        }

        // Writes index 691, which Start reads back on the next visit.
        lineChanger(modeType, pbFile, 692);
    }
}
