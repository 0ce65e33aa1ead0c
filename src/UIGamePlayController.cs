/*
 * Runs the gameplay screen around one stage. Awake requests ads, listens for the rating prompt and
 * starts the music, muted when GameManager.key_music is 0. Start picks the stage from the normal
 * or endless counter, loads that map and its sky sprites, and shows the health item count. Win,
 * WinEndLess and a loss each start a delayed coroutine that parents a result panel under
 * pointMiddle, updates progress and calls CheckshowAdsFull. QuestionRecover freezes Time.timeScale
 * at 0 until OnclickOK or OnclickNO sets it back.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIGamePlayController : MonoBehaviour
{
    public GameObject BigSky;

    public GameObject Question;

    public GameObject arrow;

    public InstanceEnemy _InstanceEnemy;

    public MyHouseController MyHouse;

    public PlayerController _Player;

    public Transform pointMiddle;

    /// <summary>
    /// Map number, one per block of ten stages; it picks the map prefab and, as idMap - 1, the sky
    /// names, so it must stay between 1 and 6.
    /// </summary>
    private int idMap;

    /// <summary>
    /// Rating handed to the win panel and written to GameManager.star; a value outside 1 to 3
    /// leaves the saved rating as it was.
    /// </summary>
    public int Stars;

    /// <summary>
    /// Read once in Start, before AfterWin increments GameManager.stage, so the win panel and the
    /// star record refer to the stage just played.
    /// </summary>
    private int currentStage;

    public tk2dSprite spriteSky1;

    public tk2dSprite spriteSky2;

    public tk2dTextMesh textMeshHealth;

    public AudioSource BGMusic_GamePlay;

	/// <summary>
	/// Holds the id from trunggianSinh until AfterBossDie reads it two seconds later; a second call
	/// within that time overwrites it for both waiting coroutines.
	/// </summary>
	private int idtrunggian;

	private string[] nameImageSky1 = new string[6] { "prospect1-1", "prospect2-1", "prospect3-1", "prospect4-1", "prospect5-1", "prospect6-1" };

	private string[] nameImageSky2 = new string[6] { "prospect1-2", "prospect2-2", "prospect3-2", "prospect4-2", "prospect5-2", "prospect6-2" };

	private void Awake()
	{
		AdsVideoController.RequestInterstitial();
		AdsVideoController.RequestRewardBasedVideo();
		GameManager.isMSGamePlay = true;
		// Unsubscribed in OnDestroy so the rating singleton drops this handler when the scene
		// goes.
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
		if (GameManager.key_music == 0)
		{
			BGMusic_GamePlay.mute = true;
		}
		else
		{
			BGMusic_GamePlay.mute = false;
		}
		BGMusic_GamePlay.Play();
	}

	private void OnUserAttemptToRate()
	{
		GameManager.rate = 1;
	}

	private void OnDestroy()
	{
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
	}

	private void Start()
	{
		if (!GameManager.isEndless)
		{
			currentStage = GameManager.stage;
		}
		else
		{
			currentStage = GameManager.stageEndless;
		}
		// Restores normal speed in case a pause or recover question left time frozen when the
		// scene changed.
		Time.timeScale = 1f;
		CheckUIMap();
		CheckHealth();
	}

	public void CheckHealth()
	{
		textMeshHealth.text = GameManager.numberItems[2].ToString();
		textMeshHealth.Commit();
	}

	private void CheckUIMap()
	{
		if (!GameManager.isEndless)
		{
			// Integer division maps stages 0 to 9 to map 1 and stage 25 to map 3.
			idMap = GameManager.stage / 10 + 1;
		}
		else
		{
			idMap = GameManager.stageEndless / 10 + 1;
		}
		UnityEngine.Object.Instantiate(Resources.Load("GamePlay/Map" + idMap), Vector3.zero, Quaternion.identity);
		spriteSky1.SetSprite(nameImageSky1[idMap - 1]);
		spriteSky2.SetSprite(nameImageSky2[idMap - 1]);
		if (idMap == 1)
		{
			spriteSky2.gameObject.transform.localPosition = new Vector3(7.66f, 0f, 0f);
		}
		else if (idMap == 2 || idMap == 5)
		{
			BigSky.transform.localPosition = new Vector3(0f, -1.1f, 0f);
		}
	}

	public void Lose()
	{
		AfterNoContinue();
	}

	public void QuestionRecover()
	{
		Question.SetActive(true);
		// With the time scale at 0, physics and WaitForSeconds coroutines stop until one of the
		// two answers sets it back to 1.
		Time.timeScale = 0f;
	}

	private void OnclickOK()
	{
		// Reviving costs 50 gems; with fewer, nothing happens and the question stays open with
		// time still frozen.
		if (GameManager.totalGem >= 50)
        {
			GameManager.totalGem -= 50;
			Time.timeScale = 1f;
			Question.SetActive(false);
			_Player.Recover();
		}
	}

	private void OnclickNO()
	{
		Time.timeScale = 1f;
		Question.SetActive(false);
		AfterNoContinue();
	}

	private void AfterNoContinue()
	{
		AudioController.Instance.SoundLose();
		GameManager.isLose = true;
		// Each loss counts toward mission counter 17.
		GameManager.progressMision[17]++;
		StartCoroutine(AfterLose());
	}

	public void Win()
	{
		AudioController.Instance.SoundWin();
		GameManager.isWin = true;
		_Player.EndGame();
		StartCoroutine(AfterWin());
	}

	public void WinEndLess()
	{
		AudioController.Instance.SoundWin();
		GameManager.isWin = true;
		StartCoroutine(AfterWinEndLess());
	}

	private void OnclickPause()
	{
		Time.timeScale = 0f;
		GameObject pause = UnityEngine.Object.Instantiate(Resources.Load("GamePlay/SystemPause")) as GameObject;
		pause.transform.parent = pointMiddle;
		pause.transform.localPosition = Vector3.zero;
	}

	public void AfterBoss()
	{
		_InstanceEnemy.AfterKillBoos();
    }

	private IEnumerator AfterLose()
	{
		yield return new WaitForSeconds(1f);
		GameObject lose = UnityEngine.Object.Instantiate(Resources.Load("GamePlay/SystemLose")) as GameObject;
		lose.transform.parent = pointMiddle;
		lose.transform.localPosition = Vector3.zero;
		CheckshowAdsFull();
	}

	public void ShowArrow()
	{
		arrow.SetActive(true);
	}

	private IEnumerator AfterWin()
	{
		MyHouse.check();
		yield return new WaitForSeconds(2f);
		GameObject win = UnityEngine.Object.Instantiate(Resources.Load("GamePlay/SystemWin")) as GameObject;
		win.transform.parent = pointMiddle;
		win.transform.localPosition = Vector3.zero;
		win.GetComponent<SystemWinControler>().crrstg = currentStage;
		win.GetComponent<SystemWinControler>().stars = Stars;
		// The stage counter stops at 60, and key_stage only moves when the stage just played was
		// below 60; winning stage 5 with key_stage 5 makes both 6.
		if (GameManager.stage < 60)
		{
			GameManager.stage++;
		}
		if (GameManager.stage > GameManager.key_stage)
		{
			if (currentStage < 60)
			{
				GameManager.key_stage = GameManager.stage;
			}
		}
		// Only raises the saved rating, so replaying a stage for fewer stars keeps the best
		// result.
		switch (Stars)
		{
		case 1:
			if (GameManager.star[currentStage] < 1)
			{
				GameManager.star[currentStage] = 1;
			}
			break;
		case 2:
			if (GameManager.star[currentStage] < 2)
			{
				GameManager.star[currentStage] = 2;
			}
			break;
		case 3:
			if (GameManager.star[currentStage] < 3)
			{
				GameManager.star[currentStage] = 3;
			}
			break;
		}
		CheckshowAdsFull();
		// Reports GameManager.countEnemy to the leaderboard and ignores the outcome.
		Social.ReportScore(GameManager.countEnemy, InappController.leaderBoardID, delegate
		{
		});
	}

	private IEnumerator AfterWinEndLess()
	{
		yield return new WaitForSeconds(2f);
		GameObject winEndless = UnityEngine.Object.Instantiate(Resources.Load("GamePlay/SystemWinEndless")) as GameObject;
		winEndless.transform.parent = pointMiddle;
		winEndless.transform.localPosition = Vector3.zero;
		winEndless.GetComponent<SystemWinEndlessController>().crrstg = currentStage;
		if (GameManager.stageEndless < 60)
		{
			GameManager.stageEndless++;
		}
		if (GameManager.stageEndless > GameManager.key_endless)
		{
			if (currentStage < 60)
			{
				GameManager.key_endless = GameManager.stageEndless;
			}
		}
		CheckshowAdsFull();
		Social.ReportScore(GameManager.countEnemy, InappController.leaderBoardID, delegate
		{
		});
	}
	public void trunggianSinh(int id)
    {
		idtrunggian = id;
		StartCoroutine(AfterBossDie());
    }
	private IEnumerator AfterBossDie()
	{
		yield return new WaitForSeconds(2f);
		_InstanceEnemy.InstanceBossLastMap(idtrunggian);
	}

	private void CheckshowAdsFull()
	{
		// Every fifth call, once key_stage is at least 4 and the player has not rated, shows the
		// rating prompt; otherwise every even call with key_stage above 4 and no VIP shows a
		// full-screen ad. With rate 1 and countAds 10, the prompt is skipped and the ad shows.
		if (GameManager.countAds % 5 == 0 && GameManager.key_stage >= 4 && GameManager.rate == 0)
		{
			UniRate.Instance.PromptIfNetworkAvailable();
		}
        else
        {
			if (GameManager.key_stage > 4 && GameManager.countAds % 2 == 0 && !GameManager.isVip)
            {
				AdsVideoController.ShowAdFull();
			}
		}
		// Incremented on every call, so the 5 and 2 checks rotate through successive results.
		GameManager.countAds++;
	}
}
