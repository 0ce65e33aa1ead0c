/*
 * Shows the PVP leaderboard popup and the player's rank reward. Start grows the board and shows a
 * loading object, then GetTop fetches the top list. When that list arrives, GetTop waits for
 * GetMyRankHistory before SetTop fills the rows and CheckRankHistory decides whether the reward
 * controls show. CheckRankHistory stores the gem amount in _numberDiamon, which PostMyReceiveRank
 * later adds to GameManager.totalGem, so the check must run before a claim is posted.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using DG.Tweening;
using System;

public class RankingPVPController : MonoBehaviour {
	public GameObject board;
	public TextMesh[] textMeshnameTop;
	public TextMesh textMeshMyname;
	public tk2dTextMesh textmeshMyRank;
	public tk2dTextMesh[] textmeshLevel;

	private GameObject Loading;
	private string _userId,_nameL,_countryL,_avartarL;
	private int _levelL,_rankL;
	/// <summary>
	/// Filled by GetTop and capped at 20 entries; SetTop reads textMeshnameTop, textmeshLevel and
	/// Flag at the same positions as this list.
	/// </summary>
	private List<InfoPVPEnemy> listCompetitors = new List<InfoPVPEnemy>();

	public GameObject[] Flag;
	public GameObject myFlag;

	public GameObject btnReceive;
	/// <summary>
	/// Both stay 0 unless the rank history request returns a Success node; a zero _isReceive hides
	/// the claim controls in CheckRankHistory.
	/// </summary>
	private int _RankReward,_isReceive;
	private int _numberDiamon;
	public tk2dTextMesh textMeshDiamon;

	void Start () {
		// Starts at a tenth of full size and grows to full size over 0.25 seconds; OnclickClose
		// plays the same tween in reverse before destroying the popup.
		board.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		board.transform.DOScale (Vector3.one, 0.25f).SetEase (Ease.Linear);

		// Loading is shared by every request coroutine here, and each one destroys it when it
		// finishes, checking for null first because an earlier step may already have removed it.
		Loading=Instantiate (Resources.Load("LoadingConnection"), new Vector3(transform.position.x,transform.position.y,-3), Quaternion.identity) as GameObject;
		StartCoroutine (GetTop());
	}

	System.Collections.IEnumerator GetTop(){
		string url = "http://game-server.example/UserLogin.php?Top";
		WWW w = new WWW (url);
		yield return w;

		if (w.error != null) {
			Notifice (15, "default");
			if (Loading != null) {
				Destroy (Loading);
			}
			Destroy (gameObject);
		} else {
			JSONNode userNode = JSON.Parse (w.text);
			if (userNode ["Top"] != null) {
				// Each entry overwrites the shared _userId, _nameL and related fields before they
				// are copied into a new InfoPVPEnemy; entries after the 20th are parsed but not
				// kept.
				for (int i = 0; i < userNode ["Top"].Count; i++) {
					_userId = userNode ["Top"] [i] ["userID"].Value;
					_nameL = userNode ["Top"] [i] ["userName"].Value;
					_rankL = userNode ["Top"] [i] ["rank"].AsInt;
					_levelL = userNode ["Top"] [i] ["level"].AsInt;
					_countryL = userNode ["Top"] [i] ["country"].Value;
					_avartarL = userNode ["Top"] [i] ["avatar"].Value;
					if (listCompetitors.Count < 20) { //only 20
						listCompetitors.Add (new InfoPVPEnemy (_userId, _nameL, _rankL, _levelL, _countryL,_avartarL));
					}
				}
				// Waits for the player's reward state so that CheckRankHistory below sees the new
				// _RankReward and _isReceive values.
				yield return StartCoroutine (GetMyRankHistory ());
			} else if (userNode ["Warning"] != null) {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					Notifice (20, userNode ["Warning"] ["messageVN"].Value);
				} else {
					Notifice (20, userNode ["Warning"] ["messageEN"].Value);
				}
			}
		}
		// Runs after both the Top and the Warning branches; after a Warning the list is empty, so
		// only the player's own row gets filled.
		SetTop ();
		CheckRankHistory ();
		if (Loading != null) {
			Destroy (Loading);
		}
	}

	System.Collections.IEnumerator GetMyRankHistory(){
		string url ="http://game-server.example/UserLogin.php?RankUser&userID="+GameManager.UserID;
		WWW w = new WWW (url);
		yield return w;
		if (w.error != null) {
			Notifice (15, "default");
			if (Loading != null) {
				Destroy (Loading);
			}
			Destroy (gameObject);
		} else {
			JSONNode userNode = JSON.Parse (w.text);
			if (userNode ["Success"] != null) {
				_RankReward = userNode ["Success"] ["rankReward"].AsInt;
				_isReceive = userNode ["Success"] ["isReward"].AsInt;
			}else if (userNode ["Warning"] != null) {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					Notifice (20, userNode ["Warning"] ["messageVN"].Value);
				} else {
					Notifice (20, userNode ["Warning"] ["messageEN"].Value);
				}
				Destroy (gameObject);
			}
		}
		if (Loading != null) {
			Destroy (Loading);
		}
	}




	#region SET TOP

	void SetTop(){
		Debug.Log(listCompetitors.Count);
		for (int i = 0; i < listCompetitors.Count; i++) {
			textMeshnameTop [i].text = listCompetitors[i].Usename;
			textmeshLevel [i].text = "LV "+listCompetitors [i].Level.ToString();
			textmeshLevel [i].Commit ();
			Flag [i].GetComponent<FlagPVPController> ().GetFlag (listCompetitors [i].Avartar,"Layer2",30,new Vector3(0.3f,0.3f,0.3f));  
		}

		// The player's own row comes from GameManager values, not from the downloaded list.
		textmeshMyRank.text = GameManager.MyRanking.ToString();
		textmeshMyRank.Commit ();
		textMeshMyname.text = GameManager.Myname;
		myFlag.GetComponent<FlagPVPController> ().GetFlag (GameManager.UserID,"Layer2",22,new Vector3(0.35f,0.35f,0.35f));
	}
	#endregion

	public void OnclickClose(){
		AudioController.Instance.SoundBtnAll ();
		board.transform.DOScale (new Vector3 (0.1f, 0.1f, 0.1f), 0.25f).SetEase (Ease.Linear).OnComplete (Delete);
	}
	private void Delete(){
		Destroy (gameObject);
	}

	/// <summary>
	/// Spawns a notification 1.5 units above the popup at z -2; this class passes type 15 for
	/// network errors and 20 for server warnings.
	/// </summary>
	private void Notifice(int typeNoti,string message){
		GameObject noti;
		noti=Instantiate(Resources.Load ("Notifice"), new Vector3 (transform.position.x, transform.position.y + 1.5f, -2), Quaternion.identity) as GameObject;
		noti.GetComponent<NotificeController> ().type = typeNoti;
		noti.GetComponent<NotificeController> ().textMessage = message;
	}




	/// <summary>
	/// Shows the loading object again before posting the claim; PostMyReceiveRank removes it once
	/// the response arrives.
	/// </summary>
	private void OnclickReceiveBonusRank(){
		Loading=Instantiate (Resources.Load("LoadingConnection"), new Vector3(transform.position.x,transform.position.y,-3), Quaternion.identity) as GameObject;
		StartCoroutine (PostMyReceiveRank(GameManager.UserID));
	}

	/// <summary>
	/// Maps the reward rank to a gem count: 1 gives 100, 2 gives 80, 3 gives 70, 4 to 10 give 50,
	/// 11 to 50 give 30, 51 to 100 give 20, and anything else, including 0, gives 10. For example,
	/// rank 7 falls in the 4 to 10 band and gives 50.
	/// </summary>
	private void CheckRankHistory(){
		if (_isReceive == 0) {
			btnReceive.SetActive (false);
			textMeshDiamon.gameObject.SetActive (false);
		} else {
			if (_RankReward == 1) {
				_numberDiamon = 100;
			}else if(_RankReward == 2){
				_numberDiamon = 80;
			}else if (_RankReward == 3) {
				_numberDiamon = 70;
			}else if((_RankReward >= 4)&&(_RankReward < 11)){
				_numberDiamon = 50;
			}else if ((_RankReward >= 11)&&(_RankReward < 51)) {
				_numberDiamon = 30;
			}else if ((_RankReward >= 51)&&(_RankReward < 101)) {
				_numberDiamon = 20;
			}else {
				_numberDiamon = 10;
			}

			textMeshDiamon.text = _numberDiamon.ToString ();
			textMeshDiamon.Commit ();
		}
	}
	System.Collections.IEnumerator PostMyReceiveRank(string userID){
		WWWForm form = new WWWForm ();
		form.AddField ("postRankReward", "");
		form.AddField ("userID", userID);
		string url = "http://game-server.example/UserLogin.php";
		WWW w = new WWW (url, form);
		yield return w;
		Debug.Log (w.text);
		if (w.error != null) {
			Notifice(15,"default");
			if (Loading != null) {
				Destroy (Loading);
			}
		} else {
			JSONNode userNode = JSON.Parse (w.text);
			if (userNode ["Success"] != null) {
				// Adds the amount that CheckRankHistory computed earlier, then hides the claim
				// controls.
				GameManager.totalGem += _numberDiamon;
				textMeshDiamon.gameObject.SetActive (false);
				btnReceive.SetActive (false);
			} else if (userNode ["Warning"] != null) {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					// Warning text is only logged here and is not shown as a notification.
					Debug.Log (userNode ["Warning"] ["messageVN"].Value);
				} else {
					Debug.Log (userNode ["Warning"] ["messageEN"].Value);
				}
			}
			if (Loading != null) {
				Destroy (Loading);
			}
		}
	}
}
