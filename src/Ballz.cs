/*
 * Drives the game loop. Start gathers the managers that sit on the same GameObject, applies the
 * skin colour and spawns the first row. LaunchTo blocks input through canStart and hands the shot
 * to BallsManager. When every ball is back, RoundEnd settles strike, score and caught bonuses,
 * spawns the next row and re-enables input after 0.3 s. A box reaching the dead line leads to
 * ShowContinue, which offers a continue or loads the game-over scene, and ReleaseGame restores
 * play after a continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Ballz : MonoBehaviour
{
    [HideInInspector]
    public static Ballz instance;
    [HideInInspector]
    public bool canStart = true;
    BallsManager ballManager;
    BoxesManager boxManager;
    BonusManager bonusManager;
    RoundManager roundManager;
    ContinueManager continueManager;
    public Text fps;
    public GameObject continuePanel;
    public GameObject pausePanel;
    public GameObject tutorialPanel;
    public GameObject strikeText;
    public bool paused;
    public bool isGame = true;
    public AudioClip strike_sound;
    int currentRound;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(instance);
        }
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        ballManager = gameObject.GetComponent<BallsManager>();
        boxManager = gameObject.GetComponent<BoxesManager>();
        bonusManager = gameObject.GetComponent<BonusManager>();
        roundManager = gameObject.GetComponent<RoundManager>();
        continueManager = ContinueManager.manager;
        roundManager.Prepare();
        PrepareColors();
        NextRound();
    }

    void PrepareColors()
    {
        Debug.Log(SkinsController.control);
        Debug.Log(GameController.control.gi);
        // The colour comes from the current skin in GameController's data as a hex string, and the
        // swipe line and all balls share it.
        Skin currentSkin = SkinsController.control.GetSkin(GameController.control.gi.currentSkin);
        Color c = GameController.ColorTypeConverter.HexToColor(currentSkin.GetColor());
        GameObject.Find("LineGroup").GetComponent<SwipeScript>().PrepareColor(c);
        ballManager.PrepareColors(c);
    }

    public void NextRound()
    {
        RoundManager.Round round = roundManager.getCountHealth();
        currentRound = round.num;
        if (currentRound == 3)
            AppoDealController.control.showBanner();
        // AddBoxes returns the columns it filled, so bonuses go only into the free columns of the
        // same row.
        List<int> excludes = boxManager.AddBoxes(round);
        bonusManager.AddBonuses(round, excludes);
    }

    public IEnumerator ShakeController(int startRound)
    {
        // Polls once a second for up to 5 s and stops early if NextRound changes currentRound. The
        // shake button appears only if the same shot is still running after that.
        for(int i = 0; i < 5 && startRound == currentRound; i++)
        {
            yield return new WaitForSeconds(1);
        }
        if (startRound == currentRound)
        {
            SkillsButtons.instance.ShowShakeVisibility(true);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        fps.text = ((int)(1 / Time.smoothDeltaTime)).ToString();
    }

    public bool GetPause()
    {
        return paused;
    }

    public void TogglePause()
    {
        // Decides on Time.timeScale rather than on paused, so the two agree only while pausing
        // goes through here.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
            paused = false;
        }
        else
        {
            Time.timeScale = 0;
            paused = true;
        }
    }

    public void LaunchTo(Vector3 pos)
    {
        canStart = false;
        ballManager.LaunchTo(pos);
        if (currentRound >= 100)
            SkillsButtons.instance.DoubleSpeedVisibility(true);
        StartCoroutine(ShakeController(currentRound));
    }

    public void RoundEnd(GameObject ball)
    {
        SkillsButtons.instance.DoubleSpeedVisibility(false);
        SkillsButtons.instance.ShowShakeVisibility(false);
        SkillsButtons.instance.ReleaseSpeed();
        // Checked before NextRound adds a row, so it sees whether this shot cleared every box.
        if (boxManager.IsStrike())
        {
            StartCoroutine(Strike());
        }
        LevelController.control.Up();
        // waitBonusCount is read here and by AddBalls before NextRound, whose AddBonuses resets it
        // to 0. Moving these calls after NextRound would lose the caught bonuses.
        RoundManager.instance.roundUp(ballManager.ballzCount, bonusManager.waitBonusCount);
        ballManager.AddBalls(bonusManager.waitBonusCount);
        bonusManager.CollectAll(ball);
        NextRound();
        StartCoroutine("ReleaseSwipe");
        boxManager.CollectTotal();
    }

    IEnumerator ReleaseSwipe()
    {
        yield return new WaitForSeconds(0.3f);
        if (isGame)
            canStart = true;
    }

    public IEnumerator ShowContinue()
    {
        Debug.Log("ShowContinue");
        isGame = false;
        roundManager.GameOver();
        // isGame is cleared first so a pending ReleaseSwipe cannot reopen input, and after the
        // wait canStart is forced off too.
        yield return new WaitForSeconds(0.1f);
        canStart = false;
        Debug.Log("check Someready");
        // A continue needs a ready rewarded ad and ContinueManager's permission; otherwise scene
        // index 2 loads at once.
        if (AppoDealController.control.IsRewardReady() && ContinueManager.manager.AvailableContinue())
        {
            Debug.Log("Someready");
            continuePanel.SetActive(true);
            StartCoroutine(continueManager.SetTimer());
        }
        else
        {
            GameOver();
        }
    }

    public void GameOver()
    {
        Debug.Log("Game Over");
        SceneManager.LoadScene(2); 
    }

    public void ReleaseGame()
    {
        // TogglePause flips Time.timeScale, so this expects to be entered with time stopped and
        // resumes it.
        TogglePause();
        pausePanel.SetActive(false);
        isGame = true;
        canStart = true;
        continuePanel.SetActive(false);
        DeadLineScript.instance.Release();
        Debug.Log("Release Game");
        // Boxes and bonuses from earlier rows are destroyed, leaving only the newest row, and the
        // player gets 10 extra balls.
        boxManager.ReleaseReward();
        bonusManager.ReleaseReward();
        ballManager.AddBalls(10);
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("Pause state " + pauseStatus);
        // Returning to the app changes nothing here, so time stays stopped with the pause panel
        // open.
        if (pauseStatus)
        {
            paused = pauseStatus;
            tutorialPanel.SetActive(false);
            pausePanel.SetActive(true);
            Time.timeScale = 0;
        }
    }

    public IEnumerator Strike()
    {
        SoundController.control.PlayClip(strike_sound);
        strikeText.SetActive(true);
        // Font size grows by 5 per step from 1 to 151 over 30 steps, then shrinks by 5 per step.
        // Each 0.001 s wait lasts at least a frame, so the speed follows the frame rate.
        int counter = 1;
        while (counter < 150)
        {
            yield return new WaitForSeconds(0.001f);
            counter += 5;
            strikeText.GetComponent<Text>().fontSize = counter;
        }
        while (counter > 0)
        {
            yield return new WaitForSeconds(0.001f);
            counter -= 5;
            strikeText.GetComponent<Text>().fontSize = counter;
        }
        strikeText.SetActive(false);
    }
}
