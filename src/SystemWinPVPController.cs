/*
 * Builds the PVP victory panel and reports the win to the game server as a rank change. Setup
 * matches the defeat panel: a loading indicator, both heroes' skins, ally and enemy unit slots,
 * and names, flags and levels, all read from GameManager. The request starts before the slots are
 * filled. A coroutine runs synchronously up to its first yield, so the form is sent at once and
 * the UI setup finishes in the same frame.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;

public class SystemWinPVPController : MonoBehaviour {

	public tk2dTextMesh textMeshLevelPlayer;
	public GameObject pointLeft;
	public GameObject pointRight;
	public SkeletonAnimation skeletonPlayer;
	public SkeletonAnimation skeletonUnit1;
	public SkeletonAnimation skeletonUnit2;
	public tk2dTextMesh[] textMeshLevel;
	public GameObject MyFlag;
	public TextMesh textMeshmyName;

	// enemy unit

	public tk2dTextMesh textMeshLevelPlayerEnemy;
	public GameObject pointLeftEnemy;
	public GameObject pointRightEnemy;
	public SkeletonAnimation skeletonPlayerEnemy;
	public SkeletonAnimation skeletonUnit1Enemy;
	public SkeletonAnimation skeletonUnit2Enemy;
	public tk2dTextMesh[] textMeshLevelEnemy;
	public GameObject FlagEnemy;
	public TextMesh textMeshEnemyName;

	public GameObject systemButton;

	GameObject Loading;

	/// <summary>
	/// Skin names per hero id; the nine entries bound idPlayer and idPlayerEnemyPVP to 0 to 8.
	/// </summary>
	string[] nameskinPlayer = new string[]{"JS_01","JS_09","JS_03","JS_06","JS_08","JS_05","JS_02","JS_07","JS_04"};

	void Start(){
		Loading = Instantiate(Resources.Load("LoadingConnection"), new Vector3 (transform.position.x, transform.position.y, -3f), Quaternion.identity) as GameObject;
		skeletonPlayer.initialSkinName = nameskinPlayer [GameManager.idPlayer];
		// Reset is needed for the new initialSkinName to be applied to the skeleton.
		skeletonPlayer.Reset ();
		skeletonPlayerEnemy.initialSkinName = nameskinPlayer [GameManager.idPlayerEnemyPVP];
		skeletonPlayerEnemy.Reset ();
		// Runs up to the first yield right away, sending the request before CheckUnit and
		// SetLevelPlayer run.
		StartCoroutine (PostMyHistoryWin (GameManager.UserID,GameManager.rankPlayerEnemy));
		CheckUnit ();
		SetLevelPlayer ();
	}

	void SetLevelPlayer(){
		MyFlag.GetComponent<FlagPVPController> ().GetFlagCountry (GameManager.MyCountry, "Layer2", 30, new Vector3 (0.6f, 0.6f, 0.6f));
		FlagEnemy.GetComponent<FlagPVPController> ().GetFlagCountry (GameManager.yourCountryPVP, "Layer2", 30, new Vector3 (0.6f, 0.6f, 0.6f));
		textMeshLevelPlayer.text = "LV " + GameManager.levelPlayer.ToString();
		// Commit makes tk2dTextMesh rebuild with the new text. The same pairing is needed after
		// every text change below.
		textMeshLevelPlayer.Commit ();

		textMeshLevelPlayerEnemy.text = "LV " + GameManager.levelPlayerEnemy.ToString();
		textMeshLevelPlayerEnemy.Commit ();

		textMeshmyName.text = GameManager.Myname;
		textMeshEnemyName.text = GameManager.yourNamePVP;
	}

	void CheckUnit(){
		// -1 marks an empty slot, whose point is hidden. Otherwise the id picks both the
		// UnitSkeleton resource and the levelUnit entry; for example, id 5 loads UnitSkeleton/5
		// and shows levelUnit[5] without flipping.
		if (GameManager.unitBattle [0] != -1) {
			pointLeft.SetActive (true);
			skeletonUnit1.skeletonDataAsset = Resources.Load ("UnitSkeleton/" + GameManager.unitBattle [0]) as SkeletonDataAsset;
			skeletonUnit1.Reset ();
			// Units with ids below 4 face the other way. The flip follows Reset so it lands on the
			// rebuilt skeleton.
			if (GameManager.unitBattle [0] < 4) {
				skeletonUnit1.skeleton.flipX = true;
			}
			textMeshLevel [0].text = "LV " + GameManager.levelUnit [GameManager.unitBattle [0]].ToString();
			textMeshLevel [0].Commit ();
		} else {
			pointLeft.SetActive (false); 
		}
		if (GameManager.unitBattle [1] != -1) {
			pointRight.SetActive (true);
			skeletonUnit2.skeletonDataAsset = Resources.Load ("UnitSkeleton/" + GameManager.unitBattle [1])as SkeletonDataAsset;
			skeletonUnit2.Reset ();
			if (GameManager.unitBattle [1] < 4) {
				skeletonUnit2.skeleton.flipX = true;
			}
			textMeshLevel [1].text = "LV " + GameManager.levelUnit [GameManager.unitBattle [1]].ToString();
			textMeshLevel [1].Commit ();
		} else {
			pointRight.SetActive (false);
		}

		// Same handling for the opponent's two slots, with levels from levelUnitEnemyPVP.
		if (GameManager.unitBattleEnemyPVP [0] != -1) {
			pointLeftEnemy.SetActive (true);
			skeletonUnit1Enemy.skeletonDataAsset = Resources.Load ("UnitSkeleton/" + GameManager.unitBattleEnemyPVP [0]) as SkeletonDataAsset;
			skeletonUnit1Enemy.Reset ();
			if (GameManager.unitBattleEnemyPVP [0] < 4) {
				skeletonUnit1Enemy.skeleton.flipX = true;
			}
			textMeshLevelEnemy [0].text = "LV " + GameManager.levelUnitEnemyPVP [GameManager.unitBattleEnemyPVP [0]].ToString();
			textMeshLevelEnemy [0].Commit ();
		} else {
			pointLeftEnemy.SetActive (false); 
		}
		if (GameManager.unitBattleEnemyPVP [1] != -1) {
			pointRightEnemy.SetActive (true);
			skeletonUnit2Enemy.skeletonDataAsset = Resources.Load ("UnitSkeleton/" + GameManager.unitBattleEnemyPVP [1])as SkeletonDataAsset;
			skeletonUnit2Enemy.Reset ();
			if (GameManager.unitBattleEnemyPVP [1] < 4) {
				skeletonUnit2Enemy.skeleton.flipX = true;
			}
			textMeshLevelEnemy [1].text = "LV " + GameManager.levelUnitEnemyPVP [GameManager.unitBattleEnemyPVP [1]].ToString();
			textMeshLevelEnemy [1].Commit ();
		} else {
			pointRightEnemy.SetActive (false);
		}
	}

	public void OnclickHome (){
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LoadingShop");
	}

	/// <summary>
	/// Posts the ChangeRank form with the player's id and the opponent's rank. On an error,
	/// notification 15 is shown. In every finished case the loading indicator is destroyed and
	/// systemButton is enabled.
	/// </summary>
	IEnumerator PostMyHistoryWin(string userID,int rankCompretitor){
		WWWForm form = new WWWForm();
		form.AddField("ChangeRank","");
		form.AddField("userID",userID);
		form.AddField("rankCompretitor",rankCompretitor);
		string urlServer = "http://game-server.example/UserLogin.php";
		WWW w = new WWW(urlServer, form);
		yield return w;
		if(w.error != null)
		{
			Notifice (15);
			systemButton.SetActive (true);

			if (Loading != null) {
				Destroy (Loading);
			}
		}
		else{
			if (Loading != null) {
				Destroy (Loading);
			}
			var N = JSON.Parse (w.text);
			// Warning text goes only to the log, in Vietnamese or English by device language.
			if (N ["Success"] != null) {
				systemButton.SetActive (true);
			} else if (N ["Warning"] != null) {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					Debug.Log (N ["Warning"] ["messageVN"].Value);
				} else {
					Debug.Log (N ["Warning"] ["messageEN"].Value);
				}
			}
			systemButton.SetActive (true);
		}
	}

	/// <summary>
	/// Shows a notification of the given type 1.5 units above this panel, in front at z -3.
	/// </summary>
	void Notifice(int typeNoti){
		GameObject noti = Instantiate(Resources.Load("Notifice"), new Vector3 (transform.position.x, transform.position.y + 1.5f, -3f), Quaternion.identity) as GameObject;
		noti.GetComponent<NotificeController> ().type = typeNoti;
	}
}
