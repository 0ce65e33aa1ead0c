/*
 * Shows the lose screen with the player's chosen skin and loads either the shop or the gameplay
 * loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemLoseController : MonoBehaviour
{
    string[] nameskinPlayer = new string[] { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02", "JS_07", "JS_04" };

    public SkeletonAnimation skeletonPlayer;
    // Use this for initialization
    void Start()
    {
        // GameManager.idPlayer indexes the nine skin names, so it must be 0–8; Reset applies the
        // new skin.
        skeletonPlayer.initialSkinName = nameskinPlayer[GameManager.idPlayer];
        skeletonPlayer.Reset();
    }
    private void OnclickHome()
    {
        SceneManager.LoadScene("LoadingShop");
    }
    private void OnclickReStart()
    {
        SceneManager.LoadScene("LoadingGamePlay");
    }
}
