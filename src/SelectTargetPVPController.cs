/*
 * Builds the PVP opponent-selection screen and prepares the chosen opponent's stats for battle.
 * Start does nothing when GameManager.MyRanking is 1. Otherwise GetMyCompetitor fetches the
 * opponent list, downloads each opponent's item list and character info one at a time, and then
 * posts the battle choice, which decrements GameManager.numberBattle. SetEnemyPVP shows one board
 * per opponent. OnclickGame uses the tapped board's index to copy that opponent's talents, units
 * and combined stats into GameManager fields, then loads the LoadingGamePVP scene.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using UnityEngine.SceneManagement;
using System;

public class SelectTargetPVPController : MonoBehaviour {
	private GameObject Loading;
	public GameObject[] boardEnemy;
	public GameObject boardPVP;
	private string _idComperit,_nameComperit,_countryComperit,_avartar;
	private int _rankComperit,_levelComperit;
	/// <summary>
	/// These three lists are parallel: position i in each belongs to the same opponent, and
	/// SetEnemyPVP and OnclickGame rely on that alignment.
	/// </summary>
	private List<InfoPVPEnemy> listsEnemyPVP = new List<InfoPVPEnemy>();
	private	List<List<ItemController>> listItems = new List<List<ItemController>>();
	private List<InfoPVPCharacter> listInfos = new List <InfoPVPCharacter> ();

	//PVP
	private int percentHP=0;private int percentATK=0;private int percentARMOR=0;private int percentcrit=0;
	/// <summary>
	/// Bonus percentages that SetPerCent writes and the end of SetWearPVP reads.
	/// </summary>
	private int percentIAS,percentICD;

	/// <summary>
	/// Base stats that SetWearPVP computes from the opponent's level plus the summed item values,
	/// before any percentage bonus is applied.
	/// </summary>
	private int crratkPlayer, crrarmorPlayer,crrIASPlayer,crrICDPlayer;
	private int IncreaseArmor= 0, IncreaseAtk= 0;
	private float critPlayer = 0, hpPlayer = 0,crrhpPlayer=0,crrcritPlayer = 0;
	private float hpUplevel, hpUpStar, critUpStar;
	private float IncreaseHP= 0;
	private float totalHP = 0;

	void Start () {
		// A player at rank 1 gets no request and no loading object.
		if (GameManager.MyRanking != 1) {
			Loading=Instantiate (Resources.Load("LoadingConnection"), new Vector3(transform.position.x,transform.position.y,-3), Quaternion.identity) as GameObject;
			StartCoroutine (GetMyCompetitor(GameManager.UserID));
		}
	}
	#region BATTLE PVP
	System.Collections.IEnumerator GetMyCompetitor(string userID){
		string url = "http://game-server.example/UserLogin.php?FindCompetitor&"+"userID="+userID;
		WWW w = new WWW (url);
		yield return w;
		if (w.error != null) {
			Notifice (15, "default");
			if (Loading != null) {
				Destroy (Loading);
			}
		} else {
			Debug.Log (w.text);
			JSONNode userNode = JSON.Parse (w.text);
			if (userNode ["Success"] != null) {
				for (int i = 0; i < userNode ["Success"].Count; i++) {
					_idComperit = userNode ["Success"] [i] ["userID"].Value;
					_nameComperit = userNode ["Success"] [i] ["userName"].Value;
					_rankComperit = userNode ["Success"] [i] ["rank"].AsInt;
					_levelComperit = userNode ["Success"] [i] ["level"].AsInt;
					_countryComperit = userNode ["Success"] [i] ["country"].Value;
					_avartar = userNode ["Success"] [i] ["avatar"].Value;
					listsEnemyPVP.Add (new InfoPVPEnemy (_idComperit, _nameComperit, _rankComperit, _levelComperit, _countryComperit,_avartar));
				}
				// Downloads run one after another. Each callback replaces an empty placeholder, so
				// if a callback never fires, the placeholder is what gets added and the list
				// indexes stay aligned.
				for (int i = 0; i < listsEnemyPVP.Count; i++) {
					List<ItemController> item = new List<ItemController> ();
					InfoPVPCharacter info = new InfoPVPCharacter();
					yield return StartCoroutine (DownloadItemData ((List<ItemController> a) => {
						item = a;
					}, "items", listsEnemyPVP[i].UseID+""));
					yield return  StartCoroutine (DownloadInfoChaPVP ((InfoPVPCharacter a) => {
						info = a;
					}, "Info", listsEnemyPVP[i].UseID+""));
					listItems.Add (item);
					listInfos.Add (info);
				}
				// The battle choice is posted only after every download has finished.
				yield return StartCoroutine (PostMyChoiceBattle (GameManager.UserID));
			}else if(userNode ["Needed"] != null){
				Notifice (20, "default");
			}else if (userNode ["Warning"] != null) {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					Notifice (20, userNode ["Warning"] ["messageVN"].Value);
				} else {
					Notifice (20, userNode ["Warning"] ["messageEN"].Value);
				}
				Destroy (gameObject);
			}
			// Runs on every non-error branch; after a Needed or Warning response the lists are
			// empty, so no board is shown.
			SetEnemyPVP ();
			if (Loading != null) {
				Destroy (Loading);
			}
		}
	}
	System.Collections.IEnumerator PostMyChoiceBattle(string userID){
		WWWForm form = new WWWForm ();
		form.AddField ("ChoiceBattle", "");
		form.AddField ("userID", userID);
		string url = "http://game-server.example/UserLogin.php";
		WWW w = new WWW (url, form);
		yield return w;
		if (w.error != null) {
			Notifice(5,"default");
		} else {
			JSONNode userNode = JSON.Parse (w.text);
			if (userNode ["Success"] != null) {
				// The server confirmed the choice, so the local battle count is decremented and
				// the board's counter is refreshed to match.
				GameManager.numberBattle--;
				boardPVP.GetComponent<BoardPVPController> ().SetNumberBattlePVP ();
			} else if (userNode ["Warning"] != null) {
				if (Application.systemLanguage == SystemLanguage.Vietnamese) {
					Notifice (20, userNode ["Warning"] ["messageVN"].Value);
				} else {
					Notifice (20, userNode ["Warning"] ["messageEN"].Value);
				}
			}
		}
	}
	/// <summary>
	/// Loads an opponent's saved item list through ES2Web, using the opponent ID as the file name
	/// and tag as the key. The result reaches the caller only through callback; on error the
	/// callback is skipped and this screen is destroyed.
	/// </summary>
	public System.Collections.IEnumerator DownloadItemData(Action<List<ItemController>> callback, string tag, string fileName){
		string downloadServer = "http://game-server.example/ES2.php";
		downloadServer+="?webfilename="+fileName+"&webusername=YOUR_ES2_USERNAME&webpassword=YOUR_ES2_PASSWORD";
		var web = new ES2Web (downloadServer+"&tag="+tag);
		yield return StartCoroutine(web.Download());
		if(web.isError == true){
			Debug.Log (web.error);
			if (Loading != null) {
				Destroy (Loading);
			}
			Destroy (gameObject);
		}else{
			callback(web.LoadList<ItemController>(tag));
		}
	}
	/// <summary>
	/// Same flow as DownloadItemData, but loads a single InfoPVPCharacter instead of a list.
	/// </summary>
	public System.Collections.IEnumerator DownloadInfoChaPVP(Action<InfoPVPCharacter> callback, string tag, string fileName){
		string downloadServer = "http://game-server.example/ES2.php";
		downloadServer+="?webfilename="+fileName+"&webusername=YOUR_ES2_USERNAME&webpassword=YOUR_ES2_PASSWORD";
		var web = new ES2Web (downloadServer+"&tag="+tag);
		yield return StartCoroutine(web.Download());
		if(web.isError == true){
			Debug.Log (web.error);
			if (Loading != null) {
				Destroy (Loading);
			}
			Destroy (gameObject);
		}else{
			callback(web.Load<InfoPVPCharacter>(tag));
		}
	}
	private void SetEnemyPVP(){
		for (int i = 0; i < listsEnemyPVP.Count; i++) {
			boardEnemy [i].SetActive (true);
			boardEnemy [i].GetComponent<SetInfoPlayerAndUnitPVP> ().SetInfoALL (listInfos [i], listsEnemyPVP [i],i);
		}
	}
	#endregion
	private void OnclickClose(){
		AudioController.Instance.SoundBtnAll ();
		Destroy (gameObject);
	}

	private void OnclickGame(tk2dUIItem uiitem){
		AudioController.Instance.SoundBtnAll ();
		// The tapped button's IndexController index matches the board position set in SetEnemyPVP,
		// so it also indexes the parallel lists.
		int index=uiitem.GetComponent<IndexController> ().index;
		SetWearPVP (listItems[index], listInfos[index],index);
		// SetWearPVP runs first so the enemy values are already in GameManager when the scene
		// changes.
		SceneManager.LoadScene ("LoadingGamePVP");
	}

	private void Notifice(int typeNoti,string message){
		GameObject noti;
		noti=Instantiate(Resources.Load ("Notifice"), new Vector3 (transform.position.x, transform.position.y + 1.5f, -2), Quaternion.identity) as GameObject;
		noti.GetComponent<NotificeController> ().type = typeNoti;
		noti.GetComponent<NotificeController> ().textMessage = message;
	}

	/// <summary>
	/// Copies the opponent's eight talent, unit and skill levels and its two equipped unit and
	/// skill indexes into GameManager. It then sums every item's stats and level and star bonuses,
	/// and applies the talent and class percentages. The locals hpUplevel, hpUpStar and critUpStar
	/// hide the fields of the same names.
	/// </summary>
	void SetWearPVP (List<ItemController> listsWp,InfoPVPCharacter listInfoCha,int index) {
		float hpItems = 0,hpUplevel = 0,hpUpStar = 0;int atkItems = 0,atkUplevel = 0,atkUpStar = 0, armorItems= 0,armorUplevel = 0,armorUpStar = 0;
		float critItems = 0,critUpStar = 0; int iasItems= 0,icdItems= 0,iasUpStar = 0, icdUpStar=0; 
		// Cleared here before SetPerCent assigns them again from the talent tables.
		percentHP = 0;percentATK = 0; percentARMOR = 0;percentcrit = 0;

		for (int i = 0; i < 8; i++) {
			GameManager.levelTalent1EnemyPVP [i] = listInfoCha.Talent1 [i];
			GameManager.levelTalent2EnemyPVP [i] = listInfoCha.Talent2 [i];
			GameManager.levelTalent3EnemyPVP[i] = listInfoCha.Talent3 [i];
			GameManager.levelUnitEnemyPVP [i] = listInfoCha.LevelUnit [i];
			GameManager.levelSkillEnemyPVP [i] = listInfoCha.LevelSkill [i];
		}
		for (int i = 0; i < 2; i++) {
			GameManager.unitBattleEnemyPVP [i] = listInfoCha.indexUnit [i];
			GameManager.skillBattleEnemyPVP [i] = listInfoCha.indexSkill [i];
		}
		GameManager.idPlayerEnemyPVP = listInfoCha.idCha;
		GameManager.levelPlayerEnemy = listInfoCha.level;
		GameManager.rankPlayerEnemy = listsEnemyPVP [index].Rank;

		GameManager.yourNamePVP = listsEnemyPVP [index].Usename;
		GameManager.yourCountryPVP = listsEnemyPVP [index].Country;
		if (listsWp.Count > 0) {
			for (int i = 0; i < listsWp.Count; i++) {
				Debug.Log (listsWp[i].ItemID);
				hpItems += listsWp [i].currentHP;
				atkItems += listsWp [i].currentATK;
				armorItems += listsWp [i].currentarmor;
				critItems += listsWp [i].currentCrit;
				iasItems += listsWp [i].currentIAS;
				icdItems += listsWp [i].currentICD;
				hpUplevel += listsWp [i].HPlv;
				hpUpStar += listsWp [i].HPStar;
				atkUplevel += listsWp [i].ATKlv;
				atkUpStar += listsWp [i].ATKStar;
				armorUplevel += listsWp [i].armorlv;
				armorUpStar += listsWp [i].armorStar;
				critUpStar += listsWp [i].CritStar;
				iasUpStar += listsWp [i].IASStar;
				icdUpStar += listsWp [i].ICDStar;
			}
		}
		SetPerCent (listInfoCha.idCha);
		// Base stats grow with level. At level 10 with no items, HP is 9*190+2497 = 4207, attack
		// is 9*5+66 = 111, armor is 9*20+100 = 280, crit is 10, IAS is 100 and ICD is 200.
		crrhpPlayer = ((int)hpItems+(listInfoCha.level-1)*190+2497);
		crratkPlayer = (atkItems)+(listInfoCha.level-1)*5+66;
		crrarmorPlayer = (armorItems)+(listInfoCha.level-1)*20+100;
		crrcritPlayer = critItems+listInfoCha.level;
		crrIASPlayer = iasItems+100;
		crrICDPlayer = icdItems+200;

		Debug.Log(hpItems +"- "+ hpUplevel +"- "+ hpUpStar+"- "+crrhpPlayer+"- "+crratkPlayer+"- "+atkUplevel+"- "+atkUpStar+"- "+crrarmorPlayer);
		float totalhp = crrhpPlayer + hpUplevel + hpUpStar;
		int totalarmor = crrarmorPlayer + armorUplevel + armorUpStar;
		int totalatk = crratkPlayer+atkUplevel+atkUpStar;

		// Armor and attack bonuses use integer division, and the HP bonus is truncated to a whole
		// number. For example, armor 280 at 10% gives 28, and HP 4207 at 20% gives 841 (841.4
		// truncated).
		IncreaseArmor = (totalarmor*percentARMOR)/100;
		IncreaseHP = (int)((totalhp*percentHP)/100f);
		IncreaseAtk = (totalatk*percentATK)/100;
		GameManager.HpEnemyPVP = totalhp + IncreaseHP;
		GameManager.ArmorEnemyPVP = totalarmor+IncreaseArmor;
		GameManager.DamageEnemyPVP = totalatk+ IncreaseAtk;
		// IAS, ICD and crit receive their percentages as flat additions, not as a share of the
		// total.
		GameManager.IASEnemyPVP = crrIASPlayer+iasUpStar+percentIAS;
		GameManager.ICDEnemyPVP = crrICDPlayer+icdUpStar+percentICD;
		GameManager.CritEnemyPVP = crrcritPlayer+critUpStar + percentcrit;
	}

	/// <summary>
	/// Reads talent table rows 0, 5 and 6 at the opponent's levels, first resetting any level past
	/// the end of its row to 0 in GameManager so the lookups stay in range. It then adds class
	/// bonuses by idPlayer; ids outside 1 to 8 keep only the talent values. For example, idPlayer 6
	/// adds 30 to percentHP and 10 to percentARMOR.
	/// </summary>
	void SetPerCent(int idPlayer){
		if (GameManager.levelTalent1EnemyPVP [0] >= GameManager.InfoTalent1 [0].Length) {
			GameManager.levelTalent1EnemyPVP [0] = 0;
		}
		if (GameManager.levelTalent2EnemyPVP [0] >= GameManager.InfoTalent2 [0].Length) {
			GameManager.levelTalent2EnemyPVP [0] = 0;
		}
		if (GameManager.levelTalent1EnemyPVP [6] >= GameManager.InfoTalent1 [6].Length) {
			GameManager.levelTalent1EnemyPVP [6] = 0;
		}
		if (GameManager.levelTalent2EnemyPVP [6] >= GameManager.InfoTalent2 [6].Length) {
			GameManager.levelTalent2EnemyPVP [6] = 0;
		}
		if (GameManager.levelTalent1EnemyPVP [5] >= GameManager.InfoTalent1 [5].Length) {
			GameManager.levelTalent1EnemyPVP [5] = 0;
		}
		percentATK = (int)GameManager.InfoTalent1[0][GameManager.levelTalent1EnemyPVP[0]];
		percentHP =(int)GameManager.InfoTalent2[0][GameManager.levelTalent2EnemyPVP[0]];
		percentcrit = (int)GameManager.InfoTalent1[6][GameManager.levelTalent1EnemyPVP[6]];
		percentARMOR = (int)GameManager.InfoTalent2[6][GameManager.levelTalent2EnemyPVP[6]];
		percentICD = (int)GameManager.InfoTalent1[5][GameManager.levelTalent1EnemyPVP[5]];
		switch (idPlayer) {
		case 1:
			percentHP+=20;
			percentICD+=10;
			break;
		case 2:
			percentIAS+=10;
			percentICD+=20;
			break;
		case 3:
			percentcrit+=5;
			percentIAS+=10;
			break;
		case 4:
			percentATK+=10;
			percentHP+=20;
			break;
		case 5:
			percentATK+=10;
			percentARMOR+=10;
			break;
		case 6:
			percentHP+=30;
			percentARMOR+=10;
			break;
		case 7:
			percentATK+=15;
			percentcrit+=5;
			break;
		case 8:
			percentATK+=25;
			percentARMOR+=10;
			break;
		}
	}

}
