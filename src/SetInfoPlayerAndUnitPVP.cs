using UnityEngine;
using Spine.Unity;
using SimpleJSON;

public class SetInfoPlayerAndUnitPVP : MonoBehaviour {
	public GameObject Player,Unit1,Unit2,Flag;
	public SkeletonAnimation skePlayer, skeUnit1, skeUnit2;
	public tk2dTextMesh textmeshLevelPlayer,textmeshLevelUnit1,textmeshLevelUnit2;
	public TextMesh textmeshName;
	public tk2dTextMesh textmeshRank;

	SkeletonDataAsset SDAWeaponUnit1,SDAWeaponUnit2;
	string[] nameskinPlayer = {"JS_01","JS_09","JS_03","JS_06","JS_08","JS_05","JS_02","JS_07","JS_04"};

	public void SetInfoALL(InfoPVPCharacter listInfos, InfoPVPEnemy listInfoEnemy,int index){
		skePlayer.initialSkinName = nameskinPlayer [listInfos.idCha];
		skePlayer.Reset ();
		textmeshLevelPlayer.text = "LV " + listInfos.level.ToString ();
		textmeshLevelPlayer.Commit ();
		textmeshName.text = listInfoEnemy.Usename;
		textmeshRank.text = "RANK: "+listInfoEnemy.Rank.ToString ();
		textmeshRank.Commit ();
		Flag.GetComponent<FlagPVPController> ().GetFlagCountry (listInfoEnemy.Country,"Layer2",30,new Vector3(0.5f,0.5f,0.5f));

		if (listInfos.indexUnit [0] != -1) {
			Unit1.SetActive (true);
			SDAWeaponUnit1 =(SkeletonDataAsset)Resources.Load("UnitSkeleton/"+listInfos.indexUnit[0]);
			skeUnit1.skeletonDataAsset = SDAWeaponUnit1;
			skeUnit1.Reset ();
			if (listInfos.indexUnit [0] < 4) {
				skeUnit1.skeleton.flipX = true;
			}
			textmeshLevelUnit1.text = "LV " + listInfos.LevelUnit[listInfos.indexUnit[0]].ToString ();
		} else {
			Unit1.SetActive (false);
		}
		if (listInfos.indexUnit [1] != -1) {
			Unit2.SetActive (true);
			SDAWeaponUnit2 =(SkeletonDataAsset)Resources.Load("UnitSkeleton/"+listInfos.indexUnit[1]);
			skeUnit2.skeletonDataAsset = SDAWeaponUnit2;
			skeUnit2.Reset ();
			if (listInfos.indexUnit [1] < 4) {
				skeUnit2.skeleton.flipX = true;
			}
			textmeshLevelUnit2.text = "LV " + listInfos.LevelUnit[listInfos.indexUnit[1]].ToString ();
		} else {
			Unit2.SetActive (false);
		}
	}
}
