/*
 * Fills one opponent card. It picks the hero skin from the character id and shows level, name,
 * rank and country flag. For each of the two unit slots, it either loads that unit's skeleton from
 * Resources by its index or hides the slot when the index is -1.
 */
using UnityEngine;
using Spine.Unity;
using SimpleJSON;

public class SetInfoPlayerAndUnitPVP : MonoBehaviour {
	public GameObject Player,Unit1,Unit2,Flag;
	public SkeletonAnimation skePlayer, skeUnit1, skeUnit2;
	public tk2dTextMesh textmeshLevelPlayer,textmeshLevelUnit1,textmeshLevelUnit2;
	public TextMesh textmeshName;
	public tk2dTextMesh textmeshRank;

	/// <summary>
	/// Indexed directly by InfoPVPCharacter.idCha, so only ids 0 to 8 have a skin here.
	/// </summary>
	string[] nameskinPlayer = {"JS_01","JS_09","JS_03","JS_06","JS_08","JS_05","JS_02","JS_07","JS_04"};

	public void SetInfoALL(InfoPVPCharacter info, InfoPVPEnemy infoEnemy,int index){
		skePlayer.initialSkinName = nameskinPlayer [info.idCha];
		skePlayer.Reset ();
		textmeshLevelPlayer.text = "LV " + info.level.ToString ();
		textmeshLevelPlayer.Commit ();
		textmeshName.text = infoEnemy.Usename;
		textmeshRank.text = "RANK: "+infoEnemy.Rank.ToString ();
		textmeshRank.Commit ();
		Flag.GetComponent<FlagPVPController> ().GetFlagCountry (infoEnemy.Country,"Layer2",30,new Vector3(0.5f,0.5f,0.5f));

		if (info.indexUnit [0] != -1) {
			Unit1.SetActive (true);
			skeUnit1.skeletonDataAsset = (SkeletonDataAsset)Resources.Load("UnitSkeleton/"+info.indexUnit[0]);
			skeUnit1.Reset ();
			// Unit indexes below 4 are mirrored horizontally; for example, index 2 is flipped and
			// index 5 is not. The level shown comes from LevelUnit at the unit's own index.
			if (info.indexUnit [0] < 4) {
				skeUnit1.skeleton.flipX = true;
			}
			textmeshLevelUnit1.text = "LV " + info.LevelUnit[info.indexUnit[0]].ToString ();
		} else {
			Unit1.SetActive (false);
		}
		if (info.indexUnit [1] != -1) {
			Unit2.SetActive (true);
			skeUnit2.skeletonDataAsset = (SkeletonDataAsset)Resources.Load("UnitSkeleton/"+info.indexUnit[1]);
			skeUnit2.Reset ();
			if (info.indexUnit [1] < 4) {
				skeUnit2.skeleton.flipX = true;
			}
			textmeshLevelUnit2.text = "LV " + info.LevelUnit[info.indexUnit[1]].ToString ();
		} else {
			Unit2.SetActive (false);
		}
	}
}
