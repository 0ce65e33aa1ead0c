/*
 * Shows the player's PVP match history on a popup board. Start grows the board open, spawns a
 * loading object and starts GetMyHistory, which downloads JSON and turns each History entry into
 * an InfoHistoryPVP in listsHistory. It then calls Setboard and SetHistory to fill one prefab row
 * per entry. Rows are matched by index across the parallel inspector arrays, so each array needs
 * at least as many slots as there are entries. Closing shrinks the board and then destroys it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using DG.Tweening;


public class HistoryPVPController : MonoBehaviour {

	public GameObject board;

	private List<InfoHistoryPVP> listsHistory = new List<InfoHistoryPVP> ();

	/// <summary>
	/// Scratch values for the entry being parsed, overwritten on each loop pass.
	/// </summary>
	private string _nameComperit,_countryComperit;
	private int _rankComperit,_victory,_isAttack;

	public GameObject[] HistoryBoard;
	public tk2dTextMesh[] RankEnemy;
	public GameObject[] spriteRank;
	public tk2dSprite[] spriteWin;
	public TextMesh[] nameEnemy;
	public Transform[] YOU;
	public Transform[] ENemy;
	public GameObject[] Flag;
	private GameObject Loading;

	// Use this for initialization
	void Start () {
		// Starts at a tenth of full size and grows linearly to full size over 0.25 seconds.
		board.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
		board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);

		Loading = Instantiate (Resources.Load ("LoadingConnection"), 
			new Vector3 (this.transform.position.x, this.transform.position.y, -3f), 
			Quaternion.identity) as GameObject;

		StartCoroutine (GetMyHistory (GameManager.UserID));
	}

	public void OnclickClose(){
		AudioController.Instance.SoundBtnAll ();
		// Delete runs from OnComplete, so the object is destroyed only after the shrink finishes.
		board.transform.DOScale (new Vector3 (0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
	}
		
	private void Delete(){
		Destroy (this.gameObject);
	}
		
	private IEnumerator GetMyHistory(string userID)
	{
		string URL = "http://game-server.example/UserLogin.php?History&userID=" + userID;

		WWW w = new WWW (URL);
		yield return w;
		// On a network error only a notice is shown and no rows are filled.
		if (w.error != null) {
			Notifice (15, "default");
			if (Loading != null) {
				Destroy (Loading);
			}
		} else {
			// An empty body means no history, so a notice in the system language is shown and the
			// list stays empty.
			if (w.text != "") {
				JSONNode data = JSON.Parse(w.text);

				if (data ["History"] != null) {
					// Each History element supplies its User fields, for example element 0 becomes
					// the first row.
					for (int i = 0; i < data ["History"].Count; i++) {
						this._nameComperit = data ["History"][i]["User"]["name"].Value;
						this._rankComperit = data ["History"][i]["User"]["rank"].AsInt;
						this._countryComperit = data ["History"][i]["User"]["country"].Value;
						this._victory = data ["History"][i]["User"]["victory"].AsInt;
						this._isAttack = data ["History"][i]["User"]["attack"].AsInt;
 
						this.listsHistory.Add(new InfoHistoryPVP(this._nameComperit,this._rankComperit,this._countryComperit,this._victory,this._isAttack));

					}
				}else if (data ["Warning"] != null) {
					// The warning text is taken from messageVN or messageEN depending on the
					// system language.
					if (Application.systemLanguage == SystemLanguage.Vietnamese) {
						Notifice (20, data ["Warning"]["messageVN"].Value);
					} else {
						Notifice (20, data ["Warning"]["messageEN"].Value);
					}
					Destroy(this.gameObject);
				}
			} else {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					Notifice (20, "Bạn chưa có lịch sử");
				} else {
					Notifice (20, "You don't have history");
				}
			}
			Setboard ();
			SetHistory ();
			if (Loading != null) {
				Destroy (Loading);
			}
		}
	}

	private void Setboard(){
		// Entry i activates HistoryBoard slot i, so more entries than slots throws
		// IndexOutOfRangeException.
		for (int i = 0; i < this.listsHistory.Count; i++) {
			HistoryBoard [i].SetActive (true);
		}
	}

	private void SetHistory(){
		for (int i = 0; i < this.listsHistory.Count; i++) {
			this.nameEnemy [i].text = this.listsHistory [i].nameComperit;		

			this.Flag [i].GetComponent<FlagPVPController> ().GetFlagCountry (this.listsHistory [i].countryComperit, "Layer2", 30, new Vector3 (0.6f, 0.6f, 0.6f));

			// Example: victory 0 and attack 0 gives a loss with a down arrow and the rank. Victory
			// 1 and attack 1 gives a win with an up arrow and the rank. Mixed values hide the
			// arrow and show "-".
			if (this.listsHistory [i].victory == 0) {
				this.spriteWin [i].SetSprite ("PvPRecord_Lose");
				if (this.listsHistory [i].isAttack == 0) {
					this.spriteRank [i].SetActive (true);		
					this.spriteRank [i].GetComponent<tk2dSprite> ().SetSprite ("down");
					this.RankEnemy [i].text = this.listsHistory [i].rankComperit.ToString();
					this.ENemy[i].localPosition = new Vector3 (-2.9f, 0f, 0f);
					this.YOU[i].localPosition = new Vector3 (0.3f, 0f, 0f);
				} else {
					this.spriteRank [i].SetActive (false);
					this.RankEnemy [i].text = "-";
				}
			} else {
				this.spriteWin [i].SetSprite ("PvPRecord_Win");
				// Whenever isAttack is 0, ENemy moves to x -2.9 and YOU to x 0.3. Otherwise both
				// keep their prefab positions.
				if (this.listsHistory [i].isAttack == 0) {
					this.spriteRank [i].SetActive (false);
					this.RankEnemy [i].text = "-";
					this.ENemy[i].localPosition = new Vector3 (-2.9f, 0f, 0f);
					this.YOU[i].localPosition = new Vector3 (0.3f, 0f, 0f);
				} else {
					this.spriteRank [i].SetActive (true);
					this.spriteRank [i].GetComponent<tk2dSprite> ().SetSprite ("up");
					this.RankEnemy [i].text = this.listsHistory [i].rankComperit.ToString();
				}
			}
		}
	}


	//Định nghĩa Notifice
	private void Notifice(int typeNoti, string message){
		// The notice appears 1.5 units above this object at z -2.
		GameObject Notifice = Instantiate (Resources.Load ("Notifice"),
			new Vector3 (transform.position.x, transform.position.y + 1.5f, -2.0f),
			Quaternion.identity) as GameObject;
		Notifice.GetComponent<NotificeController> ().type = typeNoti;
		Notifice.GetComponent<NotificeController> ().textMessage = message;
	}
}
