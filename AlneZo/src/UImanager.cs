/*
 * Drives the game's on-screen HUD through menu, play, game-over and second-chance states, and
 * exposes itself to other scripts through a static instance set in Awake. Start hides the fever
 * labels and the score. The start button resets the score and shows the playing panel, then hands
 * control to GameManager.startGame. Game over clears coins and rockets, records the score for
 * missions and, in the GameOver state, returns home after one second. It also updates the score
 * and fever text and spawns short-lived explosion effects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AlneZo;

public class UImanager : MonoBehaviour
{
    public Text inGameScoreTxt;
    public GameObject feverText;
    public Text feverValue;
    public GameObject Explosion;
    public List<Animator> expoAnimationsFever;
    /// <summary>
    /// Each Awake overwrites this, so the last UImanager to wake is the one other scripts reach.
    /// </summary>
    public static UImanager instance;
    int expoAnimIndex;
    int expoAnimIndexFever;


    private void Awake () {
        instance = this;
    }
	void Start () {
        prepareUIForMainMenu();
	}
    /// <summary>
    /// Start calls this once, leaving only menu elements visible.
    /// </summary>
    void prepareUIForMainMenu()
    {
        hideFeverTexts();
        inGameScoreTxt.gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs before GameManager.startGame: it shows the plane, resets the player direction and sets
    /// the score text to "0".
    /// </summary>
    void prepareUIForInGame()
    {      
        hideFeverTexts();
        GameManager.instance.hideOrShowPlane(true);
        GameManager.instance.resetPlayerDirection();
        inGameScoreTxt.text = "0";
        inGameScoreTxt.gameObject.SetActive(true);
    }
    public void prepareGameOverUI()
    {
        hideFeverTexts();
        // Destroys every spawned coin under CoinBasement so none carry into the next round.
        foreach (Transform child in GameManager.instance.CoinBasement.transform)
        {
            Object.Destroy(child.gameObject);
        }
        GameManager.instance.hideFeverCircle();
        GameManager.instance.hideOrShowPlane(false);
        GameManager.instance.resetPlayerDirection();
        inGameScoreTxt.gameObject.SetActive(true);
        PauseScript.Instance.PausePanel.SetActive(false);
        // Only the GameOver state sends the player home; otherwise the current screen stays.
        if (GameManagerModel._gameState == GameManagerModel.GameState.GameOver)
        {
            StartCoroutine(Gameover());
        }
        // The score is stored before the mission check at the end of this method.
        MissionValueManager.instance.ScoreInOneGame = GameManager.instance.score;
        // Always removing index 0 until the list is empty avoids changing the list inside a
        // foreach over it.
        while(GameManager.instance.rockets.Count != 0)
        {
            RocketController rocket = GameManager.instance.rockets[0];
            GameManager.instance.rockets.Remove(rocket);
            Object.Destroy(rocket.gameObject);
        }
        SkyController.instance.checkIfMissionsAreCompleted();
    }
    IEnumerator Gameover()
    {
        yield return new WaitForSeconds(1);
        HomeScript.Instance.ShowHomeUI(false,false);
    }
    public void startButtonClicked()
    {
        PhoenixSound.Instance.ButtonClickSound();
        // A false result leaves the home screen as it is and starts nothing.
        if (!PhoenixNativeSystem.Instance.NotPlayingUntilRateUs())
            return;
        HomeScript.Instance.HomePanel.SetActive(false);
        // The score is reset and the HUD shows "0" before the game itself starts.
        ScoreManager.Instance.Reset();
        prepareUIForInGame();
        PlayingScirpt.Instance.PlayingPanel.SetActive(true);
        PlayingScirpt.Instance.PauseBtn.SetActive(true);
        GameManager.instance.startGame();
    }
    /// <summary>
    /// On the very first round the score text tells how to play, until the first points replace it.
    /// </summary>
    public void ShowTutorial()
    {
        // Any stored value under TutorialKey means the hint was already shown; the flag is written
        // before the text, so later rounds skip it.
        if (DatabaseScript.GetDataWithoutKey(TutorialKey, string.Empty) != string.Empty)
        {
            return;
        }
        DatabaseScript.SetDataWithoutKey(TutorialKey, MyStrings.True_Bool, true);
        inGameScoreTxt.text = "Drag to steer - lead the missiles into each other!";
    }
    const string TutorialKey = "TutorialShown";
    public void updateScoreText(int score)
    {
        inGameScoreTxt.text = "" + (score);
    }
    public void updateFever(int feverMultiplier)
    {
        feverText.SetActive(true);
        PhoenixSound.Instance.PowerUpsound();
        feverValue.gameObject.SetActive(true);
        // For example, a multiplier of 3 shows as "Q3".
        feverValue.text = "Q" + feverMultiplier;
    }
    public void hideFeverTexts()
    {
        feverText.SetActive(false);
        feverValue.gameObject.SetActive(false);
    }
    public void gameOver()
    {
        prepareGameOverUI();
      
    }
    public void CancelCountDown()
    {
        StopCoroutine(CountDown());
    }
    IEnumerator CountDown()
    {
        // Subtracts each frame's time from five seconds; at zero it ends the second chance with
        // the game-over UI.
        float timer = 5;
        while (true)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                CancelSecondChance(true);
                break;
            }
            yield return null;
        }

    }
    public void CancelSecondChance(bool showEndPanel)
    {
        CancelCountDown();
        if (showEndPanel)
        {
            prepareGameOverUI();
        }

    }
    public void secondChance()
    {
        // Passing false ends the second chance without building the game-over screen, so play can
        // resume.
        CancelSecondChance(false);
        hideFeverTexts();
        inGameScoreTxt.gameObject.SetActive(true);
        GameManager.instance.continueGame();
    }

    public void PlayExpolosionAnimationFever(Vector3 pos)
    {
        GameObject explosion = Instantiate(Explosion, GameManager.instance.ExplosionBasement.transform);
        explosion.transform.position = pos;
        // The effect is removed 0.1 seconds after it spawns.
        StartCoroutine(Destroy(explosion));
    }
    IEnumerator Destroy (GameObject gm)
    {
        yield return new WaitForSeconds(0.1f);
        Object.Destroy(gm);
    }
}
