/*
 * Builds the endless-mode win screen for endless index crrstg. Coin comes from
 * GameManager.BonusCoinEndless and is doubled for VIP, gems come from this class's own table, and
 * item EXP and stone grow linearly with the index. A 30% roll also grants a talent point. The
 * amounts are shown, added to GameManager's totals and saved; no player or unit EXP is given.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemWinEndlessController : MonoBehaviour
{
        string[] nameskinPlayer = new string[] { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02", "JS_07", "JS_04" };
    
        public int crrstg;
        int  bonusCoin,  bonusItemEXP, bonusStone, bonusGem;
    /// <summary>
    /// Sixty entries, for indexes 0–59.
    /// </summary>
    int[] BonusGemStage = new int[] {
        1,1, 1, 1, 1, 1, 1, 1, 1, 1,
        2,2, 2, 2, 2, 2, 2, 2, 2, 2,
        3,3, 3, 3, 3, 3, 3, 3, 3, 3,
        4,4, 4, 4, 4, 4, 4, 4, 4, 4,
        5,5, 5, 5, 5, 6, 6, 6, 6, 6,
        7,7, 7, 7, 7, 8, 8, 10, 10, 15 };

    public tk2dTextMesh  textMeshCoin,  textMeshStone, textMeshItemEXP, textMeshGem;


    public SkeletonAnimation skeletonPlayer;

    public GameObject btn;
    GameObject pointMidR;


    public GameObject Talent;
    int randomTalent;
    // Use this for initialization
    void Start()
    {
        pointMidR = GameObject.FindGameObjectWithTag("pointMidR");

        // Random.Range(0, 100) returns 0–99, so a value of 70 or more is a 30% chance.
        randomTalent = Random.Range(0, 100);
        if (randomTalent >= 70)
        {
            GameManager.totalTalent += 1;
            Talent.SetActive(true);
        }
        bonusCoin = GameManager.BonusCoinEndless[crrstg];
        bonusGem = BonusGemStage[crrstg];
        btn.transform.parent = pointMidR.transform;
        btn.transform.localPosition = Vector3.zero;


        if (GameManager.isVip)
        {
            bonusCoin *= 2;
        }
        // Index 0 gives 2 item EXP and 5 stone; index 9 gives 20 and 50.
        bonusItemEXP = 2 * (crrstg + 1);
        bonusStone = 5 * (crrstg + 1);

        textMeshCoin.text = bonusCoin.ToString();
        textMeshCoin.Commit();
        textMeshItemEXP.text = bonusItemEXP.ToString();
        textMeshItemEXP.Commit();
        textMeshStone.text = bonusStone.ToString();
        textMeshStone.Commit();
        textMeshGem.text = bonusGem.ToString();
        textMeshGem.Commit();



        GameManager.totalStone += bonusStone;
        GameManager.totalCoin += bonusCoin;
        GameManager.numberItems[1] += bonusItemEXP;
        GameManager.totalGem += bonusGem;
     


        skeletonPlayer.initialSkinName = nameskinPlayer[GameManager.idPlayer];
        skeletonPlayer.Reset();
        SaveGameController.SaveAllGame();
    }

    private void OnclickHome()
    {
        SceneManager.LoadScene("LoadingShop");
    }

    private void OnclickNext()
    {
        // Advances the endless index by one with no upper bound.
        GameManager.stageEndless = crrstg + 1;
        SceneManager.LoadScene("LoadingGamePlay");
    }
}
