/*
 * Shows one mission row and pays its reward. The row has a clipped progress bar, a current/max
 * count, a name in Vietnamese or English, and a coin or gem icon. All state lives in GameManager
 * arrays indexed by typeOfMission: progressMision holds progress, and receiveMision is nonzero
 * once the reward has been claimed. The row redraws when enabled and again after each claim.
 */
using UnityEngine;

public class BonusMissionController : MonoBehaviour
{
    /// <summary>
    /// Index into GameManager's mission arrays. For typeCoinAndGem, 0 pays coins and any other
    /// value pays gems.
    /// </summary>
    public int typeOfMission;
    public int typeCoinAndGem;
    public int maxClip;
    public tk2dClippedSprite clip;
    public tk2dTextMesh texhMeshprogressMission;
    public tk2dTextMesh texhMeshMax;
    public tk2dTextMesh texhMeshCoin;
    public tk2dTextMesh texhMeshnameMission;
    public tk2dTextMesh texhMeshMission;
    public tk2dSprite spritecoinAndgem;
    public GameObject buttonReceive;
    public GameObject received;
    public int CoinReceive;

    private void OnEnable()
    {
        SetTextAndSprite();
    }

    private void OnclickReceive()
    {
        // The mission is marked received before the redraw, so SetTextAndSprite switches to the
        // received state and hides the button. This keeps the reward from being claimed twice from
        // this row.
        GameManager.receiveMision[typeOfMission]++;
        if (typeCoinAndGem == 0)
        {
            GameManager.totalCoin += CoinReceive;
        } else
        {
            GameManager.totalGem += CoinReceive;
        }
        SetTextAndSprite();
    }

    void SetTextAndSprite()
    {
        if (GameManager.receiveMision[typeOfMission] == 0)
        {
            // When maxClip is 0, any progress of 0 or more lands in this branch, so the division
            // below is not reached.
            if (GameManager.progressMision[typeOfMission] >= maxClip)
            {
                clip.ClipRect = new Rect(0, 0, 1, 1);
                buttonReceive.SetActive(true);
            }
            else
            {
                // Shifting the clip rectangle left shows a bar filled in proportion to progress.
                // For example, progress 15 with maxClip 60 gives x = -1 + 0.25 = -0.75.
                clip.ClipRect = new Rect(-1 + GameManager.progressMision[typeOfMission] * 1.0f / maxClip, 0, 1, 1);
                buttonReceive.SetActive(false);
            }
            received.SetActive(false);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                texhMeshnameMission.text = GameManager.nameMissionVN[typeOfMission];
            }
            else
            {
                texhMeshnameMission.text = GameManager.nameMissionEN[typeOfMission];
            }
            texhMeshnameMission.Commit();
            texhMeshCoin.text = "+" + CoinReceive.ToString();
            texhMeshCoin.Commit();
            texhMeshprogressMission.text = GameManager.progressMision[typeOfMission].ToString();
            texhMeshprogressMission.Commit();
            texhMeshMax.text = "/" + maxClip.ToString();
            texhMeshMax.Commit();
        }
        else
        {
            // Once received, the bar shows full and the button stays hidden. The reward amount
            // text is left as it was last set.
            buttonReceive.SetActive(false);
            received.SetActive(true);
            clip.ClipRect = new Rect(0, 0, 1, 1);
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                texhMeshnameMission.text = GameManager.nameMissionVN[typeOfMission];
            }
            else
            {
                texhMeshnameMission.text = GameManager.nameMissionEN[typeOfMission];
            }
            texhMeshnameMission.Commit();
            texhMeshprogressMission.text = GameManager.progressMision[typeOfMission].ToString();
            texhMeshprogressMission.Commit();
            texhMeshMax.text = "/" + maxClip.ToString();
            texhMeshMax.Commit();
        }
        if (typeCoinAndGem == 0)
        {
            spritecoinAndgem.SetSprite("Title_Coin");
        } else
        {
            spritecoinAndgem.SetSprite("Title_Diamond");
        }
    }
}
