/*
 * Runs one round: a start countdown, live side tallies turned into bar fills, floor fills,
 * particles and music volumes, then a timed end that shows the winner. Start resets the display
 * and launches two coroutines, one that counts down and then raises the game-start event and sets
 * gameActive, and one that blinks the floor. AddScore and RemoveScore are subscribed only while
 * the component is enabled, and each ends in refreshScoreBar. Update runs the clock only once
 * gameActive is set, and clears it when time runs out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public Text startCountdown;
    public Image startGO;

    public Image popBar;
    public Image glamBar;
    public Image popBg;
    public Image glamBg;
    public Image popFloor1;
    public Image popFloor2;
    public Text timeCountdown;

    public GameObject endPanel;
    public Image winnerPop;
    public Image winnerGlam;

    public GameObject particlesPop;
    public GameObject particlesGlam;


    public SoundManager soundManager;

    int scorePop = 0;
    int scoreGlam = 0;
    /// <summary>
    /// Counts dancers of any type other than the two player sides; it weighs into floor shares and
    /// music but not the top bars.
    /// </summary>
    int scoreGrey = 0;
    float timeCounter;
    bool gameActive;

    void Start()
    {
        scorePop = 0;
        scoreGlam = 0;
        scoreGrey = 0;
        // Half-filled bars show an even split before any dancer is counted.
        glamBar.fillAmount = 0.5f;
        popBar.fillAmount = 0.5f;

        popBg.fillAmount = 0;
        popFloor1.fillAmount = 0;
        popFloor2.fillAmount = 0;
        glamBg.fillAmount = 0;

        particlesPop.SetActive(false);
        particlesGlam.SetActive(false);

        endPanel.gameObject.SetActive(false);

        // Music begins with only the third volume, the one later fed the grey share, at full.
        soundManager.setSongVolumes(0, 0, 1);

        StartCoroutine(waitAndShow(3));
        StartCoroutine(waitAndFloor(true));
    }

    /// <summary>
    /// Alternates the two floor images every half second for as long as the object lives: each run
    /// shows one, hides the other, then starts a fresh run with the flag flipped.
    /// </summary>
    IEnumerator waitAndFloor(bool tick)
    {
        yield return new WaitForSeconds(0.5f);
        popFloor1.gameObject.SetActive(tick);
        popFloor2.gameObject.SetActive(!tick);
        StartCoroutine(waitAndFloor(!tick));
    }

    private void OnEnable()
    {
        EventController.OnAddScore += AddScore;
        EventController.OnRemoveScore += RemoveScore;
    }

    private void OnDisable()
    {
        EventController.OnAddScore -= AddScore;
        EventController.OnRemoveScore -= RemoveScore;
    }

    void AddScore(PlayerType type)
    {
        if (type == PlayerType.PlayerPop)
        {
            scorePop++;
        }
        else if (type == PlayerType.PlayerGlam)
        {
            scoreGlam++;
        }
        else
        {
            scoreGrey++;
        }

        refreshScoreBar();
    }

    void RemoveScore(PlayerType type)
    {
        if (type == PlayerType.PlayerPop)
        {
            scorePop--;
        }
        else if (type == PlayerType.PlayerGlam)
        {
            scoreGlam--;
        }
        else
        {
            scoreGrey--;
        }

        refreshScoreBar();
    }

    private void refreshScoreBar()
    {
        // The 0.001 keeps the division finite when neither side has dancers; 3 pop and 1 glam
        // gives 3/4.001, about 0.75 and 0.25, while 0 and 0 leaves both bars empty.
        float total = scorePop + scoreGlam + 0.001f;
        popBar.fillAmount = scorePop / total;
        glamBar.fillAmount = scoreGlam / total;

        // Floor shares count grey dancers too: 3 pop, 1 glam and 6 grey fill 0.3 of the floor for
        // pop and 0.1 for glam.
        float totalDiscoFloor = scorePop + scoreGlam + scoreGrey;

        popBg.fillAmount = scorePop / totalDiscoFloor;
        popFloor1.fillAmount = scorePop / totalDiscoFloor;
        popFloor2.fillAmount = scorePop / totalDiscoFloor;
        glamBg.fillAmount = scoreGlam / totalDiscoFloor;

        // A side's particles turn on once it holds at least a third of all dancers; the activeSelf
        // checks call SetActive only when the state changes.
        if (popBg.fillAmount >= 0.33f)
        {
            if (particlesPop.activeSelf == false)
            {
                particlesPop.SetActive(true);
            }
        }
        else
        {
            if (particlesPop.activeSelf == true)
            {
                particlesPop.SetActive(false);
            }
        }

        if (glamBg.fillAmount >= 0.33f)
        {
            if (particlesGlam.activeSelf == false)
            {
                particlesGlam.SetActive(true);
            }
        }
        else
        {
            if (particlesGlam.activeSelf == true)
            {
                particlesGlam.SetActive(false);
            }
        }

        // The three volumes are the floor shares, so they add up to 1 whenever any dancer is
        // counted.
        soundManager.setSongVolumes(scorePop / totalDiscoFloor, scoreGlam / totalDiscoFloor, scoreGrey / totalDiscoFloor);
    }

    /// <summary>
    /// Counts down by nesting itself after each one-second wait; with 3 from Start, 3, 2 and 1
    /// appear a second apart, then the final text holds a second before play begins.
    /// </summary>
    IEnumerator waitAndShow(int value)
    {
        yield return new WaitForSeconds(1);

        if (value > 0)
        {
            startCountdown.text = value + string.Empty;
            yield return waitAndShow(value - 1);
        }
        else
        {
            startCountdown.text = "DANCEFLOOR!";
            yield return new WaitForSeconds(1);

            startGO.gameObject.SetActive(false);
            EventController.TriggerOnGameStart();
            gameActive = true;
        }
    }

    void Update()
    {
        if (gameActive)
        {
            timeCounter += Time.deltaTime;
            // The cast truncates, so the display reads 59 just after start and shows 0 once more
            // than 59 seconds of GAME_TIME have passed, which ends the round in that same frame.
            int timeLeft = (int)(GlobalValues.GAME_TIME - timeCounter);
            timeCountdown.text = timeLeft + string.Empty;

            if (timeLeft <= 0)
            {
                // Clearing the flag first makes the end event and end panel happen once.
                gameActive = false;
                EventController.TriggerOnGameEnd();
                showEndGame();
            }
        }
    }

    private void showEndGame()
    {
        endPanel.SetActive(true);

        soundManager.playAwesomeSound();

        // A tie shows the glam winner.
        if (scorePop > scoreGlam)
        {
            winnerGlam.gameObject.SetActive(false);
            winnerPop.gameObject.SetActive(true);
        }
        else
        {
            winnerGlam.gameObject.SetActive(true);
            winnerPop.gameObject.SetActive(false);
        }

    }

    public void onClickBack()
    {
        SceneLoader.loadScene(SceneType.MENU);
    }
}
