/*
 * Sets up and ends a PVP battle scene. Awake prepares an interstitial ad, the music and the rating
 * callback. Start resets the shared GameManager battle flags and unit lists, builds the map and
 * sky for the current stage and spawns both sides' units. LosePVP and WinPVP mark the result,
 * wait, then open the matching result panel under pointMiddle and decide between a rating prompt
 * and a full-screen ad.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPVPController : MonoBehaviour {

	public GameObject BigSky;

	public Transform pointMiddle;

	int idMap;

	string[]  nameImageSky1 = new string[]{"prospect1-1","prospect2-1","prospect3-1","prospect4-1","prospect5-1","prospect6-1"};
	string[]  nameImageSky2 = new string[]{"prospect1-2","prospect2-2","prospect3-2","prospect4-2","prospect5-2","prospect6-2"};

	public tk2dSprite spriteSky1;
	public tk2dSprite spriteSky2;

	public AudioSource BGMusic_GamePlay;

	public GameObject playerEnemy;

	void Awake(){
		AdsVideoController.RequestInterstitial ();
		GameManager.isMSGamePlay = true;
		// Subscribes to the UniRate singleton; OnDestroy removes the handler so the singleton does
		// not call into a destroyed object.
		UniRate.Instance.OnUserAttemptToRate+= new UniRate.OnUserAttemptToRateDelegate(OnUserAttemptToRate);
		// A key_music of 0 mutes the track, but it is still played so unmuting later resumes it.
		if (GameManager.key_music == 0) {
			BGMusic_GamePlay.mute = true;
				} else {
			BGMusic_GamePlay.mute = false;
		}
		BGMusic_GamePlay.Play ();
	}

	void OnUserAttemptToRate ()
	{
		GameManager.rate = 1;
	}

	void OnDestroy(){
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
	}

	void InstanceUnit(){
		if (GameManager.unitBattle [0] != -1) {
			GameObject Unit = Instantiate (Resources.Load ("UnitPVP/" + GameManager.unitBattle [0]), new Vector3 (-4, -1.8f, 0), Quaternion.identity) as GameObject;
			GameManager.AllUnit.Add (Unit);
		}
		if (GameManager.unitBattle [1] != -1) {
			GameObject Unit = Instantiate (Resources.Load ("UnitPVP/" + GameManager.unitBattle [1]), new Vector3 (-4, -1.8f, 0), Quaternion.identity) as GameObject;
			GameManager.AllUnit.Add (Unit);
		}
	}

	void InstanceUnitEnemy(){
		if (GameManager.unitBattleEnemyPVP [0] != -1) {
			GameObject Unit = Instantiate (Resources.Load ("UnitPVPEnemy/" + GameManager.unitBattleEnemyPVP [0]), new Vector3 (4, -1.8f, 0), Quaternion.identity) as GameObject;
			GameManager.Enemy.Add (Unit);
		}
		if (GameManager.unitBattleEnemyPVP [1] != -1) {
			GameObject Unit = Instantiate (Resources.Load ("UnitPVPEnemy/" + GameManager.unitBattleEnemyPVP [1]), new Vector3 (4, -1.8f, 0), Quaternion.identity) as GameObject;
			GameManager.Enemy.Add (Unit);
		}
	}

	void Start(){
		GameManager.isWin = false;
		GameManager.isLose = false;
		GameManager.isStop = false;
		GameManager.isWild = false;
		GameManager.Enemy.Clear ();
		GameManager.AllUnit.Clear ();
		// Restores normal time, since the delays in AfterLose and AfterWinPVP use scaled time.
		Time.timeScale = 1;


		CheckUIMap ();
		InstanceUnit ();
		InstanceUnitEnemy ();

		// Added after the Clear above so the opponent's hero sits in GameManager.Enemy alongside
		// the spawned enemy units.
		GameManager.Enemy.Add (playerEnemy);
	}

	void CheckUIMap(){

		if (!GameManager.isEndless) {
			// The stage counter reaches 60 once the last stage is won; that shows the last map.
			idMap = GameManager.stage < 60 ? GameManager.stage/10 + 1 : 6;
		} else {
			// Endless mode is not capped: stageEndless 35 gives map 4. The sky arrays hold six
			// entries indexed by idMap - 1.
			idMap = GameManager.stageEndless / 10 + 1;
		}
		Instantiate (Resources.Load ("GamePlay/Map"+idMap), Vector3.zero, Quaternion.identity);

		spriteSky1.SetSprite (nameImageSky1 [idMap -1]);
		spriteSky2.SetSprite (nameImageSky2 [idMap -1]);
		// Map 1 shifts the second sky sprite, and maps 2 and 5 lower BigSky by 1.1.
		if (idMap == 1) {
			spriteSky2.gameObject.transform.localPosition = new Vector3 (7.66f, 0, 0);
		} else if(idMap == 2 || idMap == 5) {
			BigSky.transform.localPosition = new Vector3 (0, -1.1f, 0);
		}
	}

	public void LosePVP(){
		AfterNoContinue ();
	}

	void AfterNoContinue(){
		
		AudioController.Instance.SoundLose ();
		// The first result recorded stands: a loss is not marked once isWin is set.
		if (!GameManager.isWin) {
			GameManager.isLose = true;
		}
		// nhiem vu
		GameManager.progressMision[17]++;
		// het nhiem vu
	
		StartCoroutine (AfterLose ());
	}

	public void WinPVP(){
		AudioController.Instance.SoundWin ();
		if (!GameManager.isLose) {
			GameManager.isWin = true;
		}

		StartCoroutine (AfterWinPVP());
	}

	IEnumerator AfterLose(){
		yield return new WaitForSeconds (1);
		GameObject systemLose = Instantiate(Resources.Load("GamePlay/SystemLosePVP")) as GameObject;
		systemLose.transform.parent = pointMiddle;
		systemLose.transform.localPosition = Vector3.zero;
		CheckshowAdsFull ();
	}

	IEnumerator AfterWinPVP(){
		yield return new WaitForSeconds (2);
		GameObject systemWin = Instantiate(Resources.Load("GamePlay/SystemWinPVP")) as GameObject;
		systemWin.transform.parent = pointMiddle;
		systemWin.transform.localPosition = Vector3.zero;
		CheckshowAdsFull ();
	}

	void CheckshowAdsFull(){
		// Runs once per result and advances countAds each time. With countAds 15, key_stage 5 and
		// rate 0, the rating prompt wins over the ad. With countAds 6, only the ad branch can
		// fire, and only for non-VIP players past stage 4.
		if (GameManager.countAds % 5 == 0 && GameManager.key_stage >= 4&&GameManager.rate == 0) {
			UniRate.Instance.PromptIfNetworkAvailable();
		}
		else
		if (GameManager.key_stage > 4 && GameManager.countAds % 3 == 0 && !GameManager.isVip) {
			AdsVideoController.ShowAdFull ();
		}
		GameManager.countAds++;
	}
}
