/*
 * Back and restart load the loading scenes; continue sets Time.timeScale back to 1 and destroys
 * the pause panel's object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemPauseController : MonoBehaviour
{
    private void OnclickBack()
    {
        SceneManager.LoadScene("LoadingShop");
    }
    private void OnclickRestart()
    {
        SceneManager.LoadScene("LoadingGamePlay");
    }
    private void OnclickContinue()
    {
        Time.timeScale = 1;
        Destroy(gameObject);
    }

}
