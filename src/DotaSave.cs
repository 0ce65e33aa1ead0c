/*
 * Logs the player in with a fixed id, Google Play Games or Facebook, then asks the game server for
 * that user with GetUser. A found user fills GameManager's login fields and shows the shop board;
 * a user that still needs a name gets the name-entry menu. In both of those cases, and on a
 * network error, the object destroys itself.
 */
using UnityEngine;
using System.Collections;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using SimpleJSON;

public class DotaSave : MonoBehaviour
{
	public GameObject MenuShopCon;
	public void CheckData()
	{
		GameManager.UserID = "g00000000000000000001";
		StartCoroutine (GetUser ("g00000000000000000001"));
	}
	public void CheckDataGG()
	{
		// The callback sets the user id and avatar URL only on success; failure shows a native
		// message and nothing is fetched.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				GameManager.UserID = Social.localUser.id;
				StartCoroutine (GetUser (GameManager.UserID));
				GameManager.avatar = PlayGamesPlatform.Instance.GetUserImageUrl ();
			}else{
				new MobileNativeMessage("Login Fail","Please check your connection and try again!");
			}
		});
	}

	void OnLeaderboardUsersLoaded(IUserProfile[] profiles) {
		Debug.Log ("There was " + profiles.Length + " profiles loaded");
		foreach (IUserProfile profile in profiles) {
			Debug.Log ("PROFILE NAME = PROFILE" + profile.userName);
		}
	}
	void AuthCallback (ILoginResult result) {
		if (FB.IsLoggedIn) {
			GameManager.UserID= AccessToken.CurrentAccessToken.UserId;
			StartCoroutine (GetUser (GameManager.UserID));
		} else {
			new MobileNativeMessage("Login Fail","Please check your connection and try again!");
			Debug.Log(result.ToString());
		}
	}
	IEnumerator GetUser(string userId)
	{
		string _url = "http://game-server.example/UserLogin.php?" + "GetUser" + "&userID="+userId;
		WWW w = new WWW(_url);
		yield return w;
		if (w.error!= null)
		{
			Destroy(gameObject);
		}else
		{
			// Each field below is read from the first entry of the UserData array.
			var requestNode = JSON.Parse(w.text);
			if (requestNode ["UserData"] != null) {
				GameManager.isLogin = true;
				GameManager.MyRanking = requestNode["UserData"][0]["rank"].AsInt;
				GameManager.Myname = requestNode["UserData"][0]["userName"].Value;
				GameManager.numberBattle = requestNode["UserData"][0]["energy"].AsInt;
				GameManager.MyCountry = requestNode["UserData"][0]["country"].Value;
				Debug.Log (GameManager.MyCountry + " - " + GameManager.Myname + " - " + GameManager.MyRanking);
				MenuShopCon.GetComponent<MenuShopController>().Showboard();
				Destroy(gameObject);
			} else if (requestNode ["Needed"] != null) {
				// Hands MenuShopCon to the name prompt, since this object is destroyed right
				// after.
				GameObject _Name = Instantiate (Resources.Load ("Menu/name"), transform.position, Quaternion.identity) as GameObject;
				_Name.GetComponent<EnterNamePVP> ().menuShopCon = MenuShopCon;
				Destroy (gameObject);
			}
		}
	}
}
