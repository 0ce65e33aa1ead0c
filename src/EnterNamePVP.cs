/*
 * Registers a new PVP player under a name typed in by the player. On enable it looks up the
 * country and time zone from a geolocation web service and stores them in fields. OnclickAccept
 * later reads those fields when it posts the create-user request to the game server, with or
 * without an avatar. A successful reply marks the player logged in, shows the shop board and
 * stores the rank. Any server reply or error destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Xml.XPath;
using SimpleJSON;
using System;
using System.Net.Mail;
using Facebook.Unity;
using System.Collections.Generic;

public class EnterNamePVP : MonoBehaviour
{
    public tk2dTextMesh texhMeshCode;
    public tk2dUITextInput textIP;
    private string MytimeZone;
    private string Mycountry;
    public GameObject menuShopCon;
    private GameObject Loading;

    /// <summary>
    /// Each time the object is enabled, it shows a spinner and starts the location lookup again.
    /// </summary>
    void OnEnable()
	{
		Loading = (GameObject)Instantiate(Resources.Load("LoadingConnection"), new Vector3(transform.position.x, transform.position.y, -3), Quaternion.identity);
		StartCoroutine(GetLocalTime());
	}
	void OnclickAccept()
    {
        // The name is checked in order. An empty name gives notice 9. A length outside 4–10 gives
        // notice 8. Any character from delimiters gives notice 10. Example: "ab" gets notice 8,
        // "abc.def" gets notice 10, and "Player1" is sent.
        if (texhMeshCode.text != "")
        {
			if (texhMeshCode.text.Length>3 && texhMeshCode.text.Length <= 10)
			{
                bool check = false;
                if (texhMeshCode.text.IndexOfAny(delimiters) >= 0)
                {
                    check = true;
                }
               
                if (check == false)
                {
                    Loading = (GameObject)Instantiate(Resources.Load("LoadingConnection"), new Vector3(transform.position.x, transform.position.y, -3), Quaternion.identity);
                    GameManager.Myname = texhMeshCode.text;                   
                    // The avatar variant is used whenever GameManager.avatar holds a non-empty
                    // value.
                    if (GameManager.avatar != null && GameManager.avatar !="")
                    {
                        StartCoroutine(CreateNewUserNOTFB(GameManager.UserID, GameManager.Myname, 1, Mycountry, MytimeZone, GameManager.avatar));  

                    }
                    else
                    {
                        StartCoroutine(CreateNewUser(GameManager.UserID, GameManager.Myname, 1, Mycountry, MytimeZone));
                    }
                }
                else
                {
                    Notifice(10,"default");
                }
            }
			else
			{
                Notifice(8,"default");
			}
			// The input is cleared after every non-empty attempt, whether or not it passed.
			textIP.Text ="";
            texhMeshCode.text = "";
        }
		else
		{
            Notifice(9,"default");
        }
    }
    void Notifice(int typeNoti, string message)
    {
        GameObject notifice = (GameObject)Instantiate(Resources.Load("Notifice"), new Vector3(transform.position.x,transform.position.y+1.5f,-3), Quaternion.identity);
        notifice.GetComponent<NotificeController>().type = typeNoti;
        notifice.GetComponent<NotificeController>().textMessage = message;     
    }
    
    /// <summary>
    /// Posts CreateUser with name, level, country and time zone. A network error shows notice 15.
    /// On Success it sets the login flag, shows the shop board and reads the rank, and both Success
    /// and Warning show the server message in the device language. The object is destroyed after
    /// any reply.
    /// </summary>
    IEnumerator CreateNewUser(string userId, string nameL, int levelL, string countryL, string timeZoneL)
    {
        WWWForm form = new WWWForm();
        form.AddField("CreateUser", "");
        form.AddField("userID", userId);
        form.AddField("userName", nameL);
        form.AddField("level", levelL);
        form.AddField("country", countryL);
        form.AddField("timeZone", timeZoneL);

        string url = "http://game-server.example/UserLogin.php";
   
        WWW w = new WWW(url, form);

   
        yield return w;

        if (w.error != null)
        {          
            Notifice(15, "default");
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Destroy(gameObject);
        }
        else
        {
             
            var N = JSON.Parse(w.text);
            Debug.Log(w.text);
            if (N["Success"] != null)
            {
                GameManager.isLogin = true;
                menuShopCon.GetComponent<MenuShopController>().Showboard();
                GameManager.MyRanking = N["Success"]["rank"].AsInt;       
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    Notifice(20, N["Success"]["messageVN"].Value);
                }
                else
                {
                    Notifice(20, N["Success"]["messageEN"].Value);
                }
            }
            else if (N["Warning"] != null)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    Notifice(20, N["Warning"]["messageVN"].Value);
                }
                else
                {
                    Notifice(20, N["Warning"]["messageEN"].Value);
                }
            }
            Destroy(gameObject);
        }
        // Unity defers Destroy until the end of the frame, so this cleanup still runs after
        // Destroy(gameObject) above.
        if (Loading != null)
        {
            Destroy(Loading);
        }
    }
    /// <summary>
    /// Same flow as CreateNewUser, with the avatar value added to the form.
    /// </summary>
    IEnumerator CreateNewUserNOTFB(string userId, string nameL, int levelL, string countryL, string timeZoneL,string urlAvatar)
    {
        WWWForm form = new WWWForm();
        form.AddField("CreateUser", "");
        form.AddField("userID", userId);
        form.AddField("userName", nameL);
        form.AddField("level", levelL);
        form.AddField("country", countryL);
        form.AddField("timeZone", timeZoneL);
        form.AddField("avatar", urlAvatar);
        string url = "http://game-server.example/UserLogin.php";
        WWW w = new WWW(url, form);
        yield return w;

        if (w.error != null)
        {
            Notifice(15, "default");
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Destroy(gameObject);
        }
        else
        {             
            var N = JSON.Parse(w.text);
            Debug.Log(w.text);
            if (N["Success"] != null)
            {              
                GameManager.isLogin = true;
                menuShopCon.GetComponent<MenuShopController>().Showboard();
                GameManager.MyRanking = N["Success"]["rank"].AsInt;

                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    Notifice(20, N["Success"]["messageVN"].Value);
                }
                else
                {
                    Notifice(20, N["Success"]["messageEN"].Value);
                }
            }
            else if (N["Warning"] != null)
            {
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    Notifice(20, N["Warning"]["messageVN"].Value);
                }
                else
                {
                    Notifice(20, N["Warning"]["messageEN"].Value);
                }
            }

            Destroy(gameObject);
        }
        if (Loading != null)
        {
            Destroy(Loading);
        }
    }

    /// <summary>
    /// A network error shows notice 5 and destroys the object. Otherwise the country code is stored
    /// both here and in GameManager.MyCountry. An empty time zone is replaced with "2".
    /// </summary>
    IEnumerator GetLocalTime()
    {
        String url = "http://freegeoip.net/json/";
        WWW w = new WWW(url);
        yield return w;
        Debug.Log(w.text);
        if (w.error != null)
        {
            Debug.Log(w.error);
            Notifice(5, "default");
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Destroy(gameObject);
        }
        else
        {
            var N = JSON.Parse(w.text);

            if (N["time_zone"] == "")
            {
                MytimeZone = "2";
            }
            else
            {
                MytimeZone = N["time_zone"];
            }
            Mycountry = N["country_code"];
            GameManager.MyCountry = Mycountry;
            Debug.Log(Mycountry + " -- " + MytimeZone);
            if (Loading != null)
            {
                Destroy(Loading);
            }
        }
    }                            
    
   /// <summary>
   /// Symbol characters rejected in player names. Letters, digits and spaces are not listed, so
   /// they are allowed.
   /// </summary>
   char[] delimiters = new char[]
 {
     '[',']','{','}','!','@','#','$','%','^','&','*','(',')','-','+','_','=','<','>','?','`','~',
     ':', ';', ',', '.', '/', '|', '"', '\'', '\\'
 };
}
