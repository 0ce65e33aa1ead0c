/*
 * Sends the logged-in player's profile to a remote server whenever the Shop scene loads.
 * OnLevelWasLoaded checks the scene name and GameManager.isLogin, then starts SendInfoPVP and
 * PostMyLevel side by side. SendInfoPVP gathers the equipped items and a character summary and
 * uploads them through ES2Web into a file named by the user ID, info first and items second;
 * PostMyLevel posts the player level as a form.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SaveServerController : MonoBehaviour
{

    void Start()
    {
        // Keeps this object across scenes so its OnLevelWasLoaded sees each later load, including
        // the Shop scene.
        DontDestroyOnLoad(gameObject);
    }

    IEnumerator SendInfoPVP(string userID)
    {
        List<ItemController> lists = new List<ItemController>();
        for (int i = 0; i < DataController.ItemBags.Count; i++)
        {
            // Only items with isUse 1, the ones marked equipped by the equip dialog, are sent.
            if (DataController.ItemBags[i].isUse == 1)
            {
                lists.Add(DataController.ItemBags[i]);
            }
        }
        InfoPVPCharacter info = InfoPVPCharacter.Create(GameManager.levelPlayer, GameManager.idPlayer, GameManager.levelTalent1, GameManager.levelTalent2, GameManager.levelTalent3, GameManager.unitBattle, GameManager.levelUnit, GameManager.skillBattle, GameManager.levelSkill);
        // Each upload is awaited in turn, so the items upload starts only after the info upload
        // finishes.
        yield return StartCoroutine(UploadInfoPVP(info, "Info", userID));
        yield return StartCoroutine(UploadItemDataPVP(lists, "items", userID));
    }

    public IEnumerator UploadItemDataPVP(List<ItemController> _itemBag, string tag, string myFile)
    {
        string uploadServer = "http://game-server.example/ES2.php";
        uploadServer += "?webfilename=" + myFile + "&webusername=YOUR_ES2_USERNAME&webpassword=YOUR_ES2_PASSWORD";

        ES2Web web = new ES2Web(uploadServer + "&tag=" + tag);
        yield return StartCoroutine(web.Upload(_itemBag));

        // Error checking
        if (web.isError)
        {
            // Failures are only logged; nothing retries or tells the caller.
            Debug.LogError(web.errorCode + ":" + web.error);
        }
    }

    public IEnumerator UploadInfoPVP(InfoPVPCharacter _info, string tag, string myFile)
    {
        string uploadServer = "http://game-server.example/ES2.php";
        uploadServer += "?webfilename=" + myFile + "&webusername=YOUR_ES2_USERNAME&webpassword=YOUR_ES2_PASSWORD";

        ES2Web web = new ES2Web(uploadServer + "&tag=" + tag);
        yield return StartCoroutine(web.Upload(_info));

        // Error checking
        if (web.isError)
        {
            Debug.LogError(web.errorCode + ":" + web.error);
        }
    }
    #region send to server
    void OnLevelWasLoaded()
    {
        if (SceneManager.GetActiveScene().name == "Shop")
        {
            if (GameManager.isLogin)
            {
                StartCoroutine(SendInfoPVP(GameManager.UserID));
                StartCoroutine(PostMyLevel(GameManager.UserID, GameManager.levelPlayer));
            }
        }
    }

    IEnumerator PostMyLevel(string userID, int level)
    {
        WWWForm form = new WWWForm();
        form.AddField("updateLevelUser", "");
        form.AddField("userID", userID);
        form.AddField("level", level);
        string updateLevelURL = "http://game-server.example/UserLogin.php";
        WWW w = new WWW(updateLevelURL, form);
        yield return w;

        // A non-null error means the request failed; the response body is not read either way.
        if (w.error != null)
        {
            Debug.Log("Send level failed!");
        }
        else
        {
            Debug.Log("Send level successfuly!");
        }
    }

    #endregion
}
