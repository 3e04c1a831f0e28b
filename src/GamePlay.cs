/*
 * Runs one level of the bus game. Start reads the chosen level from PlayerPrefs and sets its story
 * text and time limit. StartGame places the player, activates that level's object and starts the
 * countdown. Update counts the timer down, opens the game-over screen when time runs out, and
 * turns the arrow toward the current stop. The arrow switches targets when the stop triggers set
 * the static flags screenFader.firstBusStop and screenFader1Level7.nextNextStop. Those triggers
 * call back into Level_Completed or Game_Completed, which freeze time and can unlock the next
 * level in PlayerPrefs, while the pause, restart, menu and rating handlers manage Time.timeScale,
 * audio and the shared flags.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class GamePlay : MonoBehaviour
{
    public GameObject Player;
    /// <summary>
    /// Levels holds one root object per level, indexed by LeveL_Selected; StartGame counts the
    /// children of each root's first child into Total_Enemies.
    /// </summary>
    public GameObject[] Levels,Level_HealthBar;
    public GameObject ObjectiveDialogue,PauseDialogue, GameOverDialogue,LevelCompleteDialogue, RateUsDialogue, GameCompleteDialogue, Timeover_Dialogue;
    public Text Total_Enemy, Level_Story, Timer_Text;
    /// <summary>
    /// LeveL_Selected is the level being played, read from the levelConditions preference;
    /// Total_Enemies is only set by StartGame.
    /// </summary>
    int LeveL_Selected, Total_Enemies;
    /// <summary>
    /// Remaining seconds; Story_Theme overwrites the Inspector value for levels 0 to 9, and Update
    /// counts it down.
    /// </summary>
    public float Level_Time;
    /// <summary>
    /// timerCheck stays false until StartGame, so the clock does not run before play begins;
    /// deathDelayStarted keeps the game-over coroutine from starting more than once.
    /// </summary>
    bool timerCheck, deathDelayStarted;
    public Transform arrow;
    /// <summary>
    /// busStop is indexed by the level number, but a level's entry in nextBusStop is not always at
    /// that index (see Update).
    /// </summary>
    public GameObject[] busStop, nextBusStop;
    public GameObject ThirdStop, ControlButton;
    // Start is called before the first frame update
    void Start()
    {
        
        ControlButton.SetActive(false);

        // Story_Theme depends on this value, so it must be read first.
        LeveL_Selected = PlayerPrefs.GetInt("levelConditions");
        Story_Theme();

    }

    // Update is called once per frame
    void Update()
    {
        // Time.deltaTime is zero while Time.timeScale is 0, so pausing freezes the countdown. This
        // branch stops once the time falls below zero: 0.01 minus a 0.02 frame gives -0.01, and
        // the next branch then takes over.
        if (timerCheck && Level_Time >= 0.0f)
        {
            Level_Time -= Time.deltaTime;
            // Shown rounded to whole seconds, so 59.6 displays as 60.
            Timer_Text.text = Mathf.RoundToInt(Level_Time).ToString();
        }
        else if (Level_Time <= 0.0f && !deathDelayStarted)
        {
            // Once time runs out, the game-over screen follows after a two-second wait, started once.
            deathDelayStarted = true;
            StartCoroutine("Death_Delay", 2f);
        }

        // Each branch first points the arrow at the level's own stop. A later LookAt in the same
        // branch overrides it once its flag is set, so the last flag that is true wins.
        if(LeveL_Selected == 0 || LeveL_Selected == 1)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);
        }
        else if(LeveL_Selected == 2)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);
          
            // Set by screenFader after the first stop is served. Levels 2 to 6 then use
            // nextBusStop[level - 2], and levels 7 to 9 use nextBusStop[level - 1].
            if(screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[0].transform);
            }
        }
        else if (LeveL_Selected == 3)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);

            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[1].transform);
            }
        }
        else if (LeveL_Selected == 4)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);

            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[2].transform);
            }
        }
        else if (LeveL_Selected == 5)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);

            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[3].transform);
            }
        }
        else if (LeveL_Selected == 6)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);

            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[4].transform);
            }

            // Level 6 has a third target, nextBusStop[5], which screenFader1Level7 activates
            // before it sets nextNextStop.
            if (screenFader1Level7.nextNextStop)
            {
                arrow.transform.LookAt(nextBusStop[5].transform);
            }
        }
        else if (LeveL_Selected == 7)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);
            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[6].transform);
            }
        }
        else if (LeveL_Selected == 8)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);
            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[7].transform);
            }
        }
        else if (LeveL_Selected == 9)
        {
            arrow.transform.LookAt(busStop[LeveL_Selected].transform);
            if (screenFader.firstBusStop)
            {
                arrow.transform.LookAt(nextBusStop[8].transform);
            }

            // On level 9 the third target is ThirdStop instead.
            if (screenFader1Level7.nextNextStop)
            {
                arrow.transform.LookAt(ThirdStop.transform);
            }
        }


    }

   

    /// <summary>
    /// Sets the objective text and time limit for the selected level; for example, level 6 gets 200
    /// seconds. Any other level value leaves both unchanged.
    /// </summary>
    void Story_Theme()
    {
        if (LeveL_Selected == 0)
        {
            Level_Story.text = "pick the public from Bus Stop";
            Level_Time = 60f;
        }
        else if (LeveL_Selected == 1)
        {
            Level_Story.text = "Drop the public at their destination";
            Level_Time = 90f;
        }
        else if (LeveL_Selected == 2)
        {
            Level_Story.text = "pick the public from Bus Stop and drop it at their destination";
            Level_Time = 120f;
        }
        else if (LeveL_Selected == 3)
        {
            Level_Story.text = "pick the public from multiple Bus stops";
            Level_Time = 150f;
        }
        else if (LeveL_Selected == 4)
        {
            Level_Story.text = "pick the public from Bus Stop and drop it at their destination";
            Level_Time = 120f;
        }
        else if (LeveL_Selected == 5)
        {
            Level_Story.text = "drop the passengers at multiple Bus Stops";
            Level_Time = 100f;
        }
        else if (LeveL_Selected == 6)
        {
            Level_Story.text = "pick the passengers from multiple locations and drop it on one Bus Stop";
            Level_Time = 200f;
        }
        else if (LeveL_Selected == 7)
        {
            Level_Story.text = "pick the public from multiple Bus stops";
            Level_Time = 120f;
        }
        else if (LeveL_Selected == 8)
        {
            Level_Story.text = "drop the passengers at multiple Bus Stops";
            Level_Time = 120f;
        }
        else if (LeveL_Selected ==9)
        {
            Level_Story.text = "pick the passengers from multiple locations and drop it on one Bus Stop";
            Level_Time = 150f;
        }
    }
    /// <summary>
    /// Moves the player to the selected level's spawn point. Levels 3, 6 and 9 share one point and
    /// levels 4 and 5 share another; a level outside 0 to 9 keeps the position set in the scene.
    /// </summary>
    void Level_Handler()
    {
        if (LeveL_Selected == 0)
        {
            Player.transform.position = new Vector3(3468.689f, 0.1181623f, 293.42f);
        }
        else if (LeveL_Selected == 1)
        {
            Player.transform.position = new Vector3(3440.23f, 0.1181579f, 108.72f);
        }
        else if (LeveL_Selected == 2)
        {
            Player.transform.position = new Vector3(3468.689f, 0.1181623f, 293.11f);
        }
        else if (LeveL_Selected == 3)
        {
            Player.transform.position = new Vector3(3680.006f, 0.1188225f, 292.92f);
        }
        else if (LeveL_Selected == 4)
        {
            Player.transform.position = new Vector3(3687.692f, 0.1188225f, 292.92f);
        }
        else if (LeveL_Selected == 5)
        {
            Player.transform.position = new Vector3(3687.692f, 0.1188225f, 292.92f);
        }
        else if (LeveL_Selected == 6)
        {
            Player.transform.position = new Vector3(3680.006f, 0.1188225f, 292.92f);
        }
        else if (LeveL_Selected == 7)
        {
            Player.transform.position = new Vector3(3468.689f, 0.1181623f, 293.08f);
        }
        else if (LeveL_Selected == 8)
        {
            Player.transform.position = new Vector3(3440.23f, 0.1181579f, -311.92f);
        }
        else if (LeveL_Selected == 9)
        {
            Player.transform.position = new Vector3(3680.006f, 0.1188225f, 292.92f);
        }
    }
    /// <summary>
    /// Freezes the game and shows the level-complete dialogue. It unlocks one more level only when
    /// the level just played is the highest unlocked one: with Level 3 and levelConditions 3, Level
    /// becomes 4, while replaying level 1 leaves it at 3.
    /// </summary>
    public void Level_Completed()
    {
        Time.timeScale = 0f;
        LevelCompleteDialogue.SetActive(true);
        ControlButton.SetActive(false);
        // Level is never raised above 10.
        if (PlayerPrefs.GetInt("Level") <= 9)
        {
            int lvl = PlayerPrefs.GetInt("Level");

            if (PlayerPrefs.GetInt("levelConditions") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("Level", lvl + 1);
            }
        }
    }

    /// <summary>
    /// Uses the same unlock rule as Level_Completed. Once either method has raised Level,
    /// levelConditions no longer matches it, so calling both does not unlock twice.
    /// </summary>
    public void Rate_Us()
    {
        Time.timeScale = 0f;
        RateUsDialogue.SetActive(true);
        if (PlayerPrefs.GetInt("Level") <= 9)
        {
            int lvl = PlayerPrefs.GetInt("Level");

            if (PlayerPrefs.GetInt("levelConditions") == PlayerPrefs.GetInt("Level"))
            {
                PlayerPrefs.SetInt("Level", lvl + 1);
            }
        }
    }

    /// <summary>
    /// Final screen: freezes time, hides the controls and calls the AdsManager ad method.
    /// </summary>
    public void Game_Completed()
    {
        Time.timeScale = 0f;
        ControlButton.SetActive(false);
        GameCompleteDialogue.SetActive(true);
        AdsManager.Instance.showUnityApplovinAdmob();
    }



    /// <summary>
    /// The player is placed by Level_Handler before being activated. Total_Enemies counts the
    /// children of the level root's first child, so every level root needs at least one child.
    /// </summary>
    public void StartGame()
    {
        ObjectiveDialogue.SetActive(false);
        ControlButton.SetActive(true);
        Time.timeScale = 1f;
        Level_Handler();
        Levels[LeveL_Selected].SetActive(true);
        Total_Enemies = Levels[LeveL_Selected].transform.GetChild(0).transform.childCount;
        Player.SetActive(true);
        timerCheck = true;
    }

    /// <summary>
    /// Audio is paused only when the sound preference is nonzero; Resume, Restart and Death_Delay
    /// follow the same rule.
    /// </summary>
    public void Pause()
    {
        if (PlayerPrefs.GetInt("sound") != 0)
        {
            AudioListener.pause = true;
        }
        Time.timeScale = 0f;
        PauseDialogue.SetActive(true);
        ControlButton.SetActive(false);
    }
    public void Resume()
    {
        if (PlayerPrefs.GetInt("sound") != 0)
        {
            AudioListener.pause = false;
        }
        PauseDialogue.SetActive(false);
        ControlButton.SetActive(true);
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Time scale and the static stop flags both carry over a scene load. They are reset here, or
    /// the reloaded level would start frozen with its arrow aimed at later stops.
    /// </summary>
    public void Restart()
    {
        if (PlayerPrefs.GetInt("sound") != 0)
        {
            AudioListener.pause = false;
        }
        Time.timeScale = 1f;
        Destroy(Player);
        screenFader1Level7.nextNextStop = false;
        screenFader.firstBusStop = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Clears the static flags for the same reason as Restart before loading the menu scene.
    /// </summary>
    public void Main_Menu()
    {
        Destroy(Player);
        screenFader1Level7.nextNextStop = false;
        screenFader.firstBusStop = false;
        SceneManager.LoadScene("Main_Menu");
        AdsManager.Instance.showUnityApplovinAdmob();
    }

    /// <summary>
    /// Stores the next level index as levelConditions, which Start reads after the reload.
    /// </summary>
    public void Next_Level()
    {
        PlayerPrefs.SetInt("levelConditions", LeveL_Selected + 1);
        Destroy(Player);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    

    /// <summary>
    /// Both rating answers clear the static flags and return to the level-complete dialogue.
    /// </summary>
    public void RateNo()
    {
        screenFader1Level7.nextNextStop = false;
        screenFader.firstBusStop = false;
        RateUsDialogue.SetActive(false);
        LevelCompleteDialogue.SetActive(true);
    }

    public void RateYes()
    {
        screenFader1Level7.nextNextStop = false;
        screenFader.firstBusStop = false;
        // Opens the store listing built from this app's identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);

        RateUsDialogue.SetActive(false);
        LevelCompleteDialogue.SetActive(true);
    }

    /// <summary>
    /// Started once by Update when time is out. Time is frozen only after the wait, because
    /// WaitForSeconds uses scaled time and would never finish at a time scale of 0.
    /// </summary>
    IEnumerator Death_Delay(float duration)
    {
        yield return new WaitForSeconds(duration);
        ControlButton.SetActive(false);
        GameOverDialogue.SetActive(true);
        screenFader1Level7.nextNextStop = false;
        screenFader.firstBusStop = false;
        ControlButton.SetActive(false);
        AdsManager.Instance.showUnityApplovinAdmob();
        if (PlayerPrefs.GetInt("sound") != 0)
        {
            AudioListener.pause = true;
        }
        Time.timeScale = 0;
    }

    /// <summary>
    /// The three control handlers set the two steering flags on the shared RCC_Settings instance
    /// (accelerometer, steering wheel, or neither) and then resume play.
    /// </summary>
    public void sensors()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        RCC_Settings.instance.useAccelerometerForSteering = true;
        Resume();
    }

    public void steering()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = true;
        RCC_Settings.instance.useAccelerometerForSteering = false;
        Resume();
    }

    public void buttons()
    {
        RCC_Settings.instance.useSteeringWheelForSteering = false;
        RCC_Settings.instance.useAccelerometerForSteering = false;
        Resume();
    }
}
