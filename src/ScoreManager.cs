/*
 * Tracks the level score, the combo multiplier and kill streaks, and drives the multiplier badge
 * and score text. Awake exposes the instance as current. EnemyKilled and DamageTaken change the
 * multiplier and streak, and a ten-second timer in FixedUpdate resets them if no kill arrives.
 * Update rounds the float score for display, and SetLevelScore saves that rounded score, the best
 * streak and the elapsed time under keys tied to the active scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
    /// <summary>
    /// LifeTimerAdd appends to this list, with each value rounded to whole units.
    /// </summary>
    public List<int> EnemyLifeDuration = new List<int>();

    public float score;
    public int intScore;
    public string scoreTText;
    public int comboMulti;
    public int killStreak;

    public int highestKillStreak;

    public bool scorePowerup;

    public CanvasGroup scoreUI;
    public Text scoreText;
    public Image multiImage;

    public float comboTimer;
    public float levelTimer;

    public bool combo;

    public static ScoreManager current;
	// Use this for initialization
	void Awake () {
        current = this;
	}
	
	// Use this for initialization
	void Start () {
        scoreText = GameObject.Find("Score").GetComponent<Text>();

        multiImage = GameObject.Find("MultiImage").GetComponent<Image>();

        score = 0;

        comboMulti = 1;

        combo = false;
	}
	
	// Update is called once per frame
	void Update () {
        // The score is stored as a float and rounded only for display. SetLevelScore saves this
        // rounded value from the latest frame.
        intScore = Mathf.RoundToInt(score);
        scoreTText = intScore.ToString();

        scoreText.text = scoreTText;
	}

    void FixedUpdate() {
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so both timers count
        // scaled game seconds.
        comboTimer += Time.deltaTime;
        levelTimer += Time.deltaTime;

        // comboTimer is not cleared here, so this reset repeats on every fixed step until a kill
        // sets the timer back to 0.
        if (comboTimer >= 10) {
            if (scorePowerup) {
                comboMulti = 2;
            } else {
                comboMulti = 1;
            }
            combo = false;
            killStreak = 0;
            UpdateScoreMulti();
        }
    }
    public Sprite[] multisprites = new Sprite[4];
    /// <summary>
    /// The multiplier doubles on each kill up to a cap: 8 without the score power-up and 16 with
    /// it. Without the power-up, kills take it from 1 to 2, 4, then 8, where it stays. With the
    /// power-up, the reset value is 2, and kills take it to 4, 8 and then 16.
    /// </summary>
    public void EnemyKilled() {
        KillSpree();
        if (!scorePowerup) {
            if (!combo) {
                combo = true;
                if (comboMulti <= 8) {
                    comboMulti = comboMulti * 2;
                    UpdateScoreMulti();
                }
                comboTimer = 0;
            }
            else if (combo) {
                if (comboMulti != 8) {
                    comboMulti = comboMulti * 2;
                    UpdateScoreMulti();
                }
                comboTimer = 0;
            }
        }
        else if (scorePowerup) {
            if (!combo) {
                combo = true;
                if (comboMulti <= 16) {
                    comboMulti = comboMulti * 2;
                    UpdateScoreMulti();
                }
                comboTimer = 0;
            }
            else if (combo) {
                if (comboMulti != 16) {
                    comboMulti = comboMulti * 2;
                    UpdateScoreMulti();
                }
                comboTimer = 0;
            }
        }
    }

    /// <summary>
    /// The streak always resets on damage. The multiplier drops back to 1, or to 2 with the
    /// power-up, only while a combo is active.
    /// </summary>
    public void DamageTaken() {
        killStreak = 0;
        if (combo) {
            if (scorePowerup) {
                comboMulti = 2;
            } else {
                comboMulti = 1;
            }
            comboTimer = 0;
            combo = false;
            UpdateScoreMulti();
        }
    }

    /// <summary>
    /// EnemyKilled calls this before the multiplier changes. It keeps the running streak and the
    /// highest streak, and the highest streak is what SetLevelScore saves.
    /// </summary>
    public void KillSpree() {
        killStreak = killStreak + 1;
        if (killStreak > highestKillStreak) {
            highestKillStreak = killStreak;
        }
        if (killStreak == 2) { //DOUBLE KILL
        }
        else if (killStreak == 3) { //TRIPPLE KILL
            return;
        }
        else if (killStreak == 4) { //QUADKILL
            return;
        }
        else if (killStreak == 5) { //PENTAKILL
            return;
        }
        else if (killStreak == 6) { //HEXAKILL
            return;
        }
        else if (killStreak == 7) { //HASEENOUGH
            return;
        }
        else if (killStreak == 8) { //SLAYER
            return;
        }
        else if (killStreak == 9) { //TITAN
            return;
        }
        else if (killStreak == 10) { //GODLIKE
        }
    }

    public void SetLevelScore() {
        // Each key is the active scene's name plus a suffix, so every level keeps its own saved
        // result, and a later call overwrites it.
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "Score", intScore);
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name + "KillStreak", highestKillStreak);
        PlayerPrefs.SetFloat(SceneManager.GetActiveScene().name + "CompletionTime", levelTimer);
    }

    public void LifeTimerAdd(float timer) {
        // The duration is rounded to the nearest whole number, so for example 3.4 is stored as 3.
        int intTimer = Mathf.RoundToInt(timer);

        EnemyLifeDuration.Add(intTimer);
    }

    /// <summary>
    /// The values 2, 4, 8 and 16 map to sprites 0 to 3, so multisprites needs four entries. Any
    /// other value, such as 1, hides the badge by making it fully transparent.
    /// </summary>
    public void UpdateScoreMulti() {
        if (comboMulti == 2) {
            multiImage.sprite = multisprites[0];
            multiImage.color = Color.white;
        }
        else if (comboMulti == 4) {
            multiImage.sprite = multisprites[1];
            multiImage.color = Color.white;
        }
        else if (comboMulti == 8) {
            multiImage.sprite = multisprites[2];
            multiImage.color = Color.white;
        }
        else if(comboMulti == 16) {
            multiImage.sprite = multisprites[3];
            multiImage.color = Color.white;
        }
        else {
            multiImage.color = Color.clear;
        }
    }
}
