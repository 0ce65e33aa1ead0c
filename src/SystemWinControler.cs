/*
 * Builds the stage-win screen for stage index crrstg. Coin and player EXP come from GameManager
 * tables, and stone, item EXP and gem from this class's own tables. A first clear doubles coin,
 * EXP and gem, and VIP doubles coin and EXP again. The amounts are shown and added to
 * GameManager's totals, and the same EXP goes to each filled battle slot. Player and units level
 * up recursively up to level 40, and their bars are drawn. Stars then appear one by one, and
 * everything is saved last, after the level changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemWinControler : MonoBehaviour
{
    /// <summary>
    /// Indexed by GameManager.idPlayer, so valid ids are 0–8.
    /// </summary>
    string[] nameskinPlayer = new string[] { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02", "JS_07", "JS_04" };

    public int crrstg;
    public int stars;
    int EXPAll, bonusCoin, bonusItemEXP, bonusStone, bonusGem;
    public tk2dTextMesh textMeshExp, textMeshCoin, textMeshStone, textMeshItemEXP, textMeshGem,
        textMeshNumberItem, textMeshLevelPlayer;

    public tk2dSprite spriteItemManhGhep;
    public GameObject ManhGhep;


    public GameObject pointLeft, pointRight;

    public GameObject[] starsAll;

    public SkeletonAnimation skeletonPlayer, skeletonUnit1, skeletonUnit2;


    /// <summary>
    /// Together with BonusItemEXPStage and BonusGemStage below, indexed by crrstg: stage index 4
    /// gives 14 stone, 2 item EXP and 2 gems before any doubling.
    /// </summary>
    int[] BonusStoneStage = new int[] { 
        4, 8, 4, 8, 14, 20, 24, 30, 36,
        40, 40, 40, 40, 44, 44, 44, 48, 48,
        48, 54, 50, 50, 54, 58, 58, 62, 62,
        68, 68, 74, 80, 80, 84, 84, 88, 88,
        92, 92, 96, 100, 120, 120, 130, 130, 140,
        140,150, 150, 160, 170, 180, 180, 190, 190,
        200,200, 210, 210, 220, 220};




    int[] BonusItemEXPStage = new int[] { 
        2, 2, 2, 2, 2, 3, 3, 3, 3, 4, 
        4, 4, 4, 5, 5, 5, 6, 6, 6, 7, 
        6, 6, 7, 7, 7, 8, 8, 9, 9, 10,
        9,9, 9, 10, 10, 10, 11, 11, 11, 12,
        12, 13, 13, 14, 14, 15, 15, 16, 17, 18,
        20, 20, 21, 22, 23, 24, 25,26, 27, 28 };
    int[] BonusGemStage = new int[] { 
        1, 2, 1, 1, 2, 2, 3, 2, 2, 
        2, 2, 3, 2, 3, 3, 3, 3, 3, 3, 3,
        4,4, 4, 5, 5, 4, 4, 4, 4, 6,
        5,5, 5, 5, 6, 5, 5, 5, 5, 8,
        6,6, 6, 6, 6, 6, 6, 6, 6, 8,
        8,8, 8, 8, 10, 10, 10, 10, 10, 15
    };

    public tk2dTextMesh[] textMeshLevel;
    public tk2dClippedSprite clipEXPPLayer, clipEXP1, clipEXP2;
    public Transform btnHome;
    public GameObject btn;

    GameObject pointMidR;
    // Use this for initialization
    void Start()
    {
        // Needs an object tagged pointMidR; the button is reparented to it and centered on it.
        pointMidR = GameObject.FindGameObjectWithTag("pointMidR");
        // At tutorial step 1, the tutorial prefab is attached at the home button and given a
        // reference to this screen's object.
        if (GameManager.Tutorial==1)
        {
            GameObject tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = btnHome;
            tu.transform.localPosition = Vector3.zero;
            tu.GetComponent<TutorialController>().SystemWin = this.gameObject;
        }
        EXPAll = GameManager.BonusEXPStage[crrstg];
        bonusCoin = GameManager.BonusCoinStage[crrstg];
        bonusGem = BonusGemStage[crrstg];
        // Two stages share one shard item: stage indexes 4 and 5 both give shard 2.
        int idManhGhep = crrstg / 2;
        btn.transform.parent = pointMidR.transform;
        btn.transform.localPosition = Vector3.zero;


        //Nếu lần đầu hoàn thành mảnh ghép thì luôn được 2 mảnh
        if (GameManager.BonusFirstStage[crrstg] == -1)
        {
            bonusCoin *= 2;
            EXPAll *= 2;
            bonusGem *= 2;
            // Clearing the -1 flag means the first-clear doubling and the guaranteed shards happen
            // only once per stage.
            GameManager.BonusFirstStage[crrstg] = 0;
            ManhGhep.SetActive(true);
            ManhGhep.GetComponent<tk2dSprite>().SetSprite(GameManager.nameSpiteAllItem[idManhGhep]);
            textMeshNumberItem.text = "2";
            textMeshNumberItem.Commit();
            GameManager.numberCraft[idManhGhep] += 2;
        }
        else
        {
            // Integer Random.Range excludes 100, so the values 70–99 give a 30% chance of two
            // shards.
            int random = Random.Range(0, 100);
            if (random >= 70)
            {
                ManhGhep.SetActive(true);

                ManhGhep.GetComponent<tk2dSprite>().SetSprite(GameManager.nameSpiteAllItem[idManhGhep]);
                GameManager.numberCraft[idManhGhep] += 2;
                textMeshNumberItem.text = "2";
            }
            else
            {
                ManhGhep.SetActive(false);
                textMeshNumberItem.text = "";
            }
            textMeshNumberItem.Commit();
        }


        // VIP doubling stacks on the first-clear doubling, so a VIP first clear gets four times
        // the table's coin and EXP; stone, item EXP and gem are not VIP-doubled.
        if (GameManager.isVip)
        {
            bonusCoin *= 2;
            EXPAll *= 2;
        }
        bonusItemEXP = BonusItemEXPStage[crrstg];
        bonusStone = BonusStoneStage[crrstg];

        textMeshExp.text = "+ " + EXPAll.ToString();
        textMeshExp.Commit();
        textMeshCoin.text = bonusCoin.ToString();
        textMeshCoin.Commit();
        textMeshItemEXP.text = bonusItemEXP.ToString();
        textMeshItemEXP.Commit();
        textMeshStone.text = bonusStone.ToString();
        textMeshStone.Commit();
        textMeshGem.text = bonusGem.ToString();
        textMeshGem.Commit();



        // Totals are added before CheckLevelPlayer, which reads ExpPlayer, and before SaveAllGame.
        GameManager.ExpPlayer += EXPAll;
        GameManager.totalStone += bonusStone;
        GameManager.totalCoin += bonusCoin;
        GameManager.numberItems[1] += bonusItemEXP;
        GameManager.totalGem += bonusGem;


        skeletonPlayer.initialSkinName = nameskinPlayer[GameManager.idPlayer];
        skeletonPlayer.Reset();
        CheckUnit();
        CheckLevelPlayer();
        StartCoroutine(checkStars());
        SaveGameController.SaveAllGame();
    }
    /// <summary>
    /// Turns on the first stars entries 0.1 seconds apart; starsAll needs at least that many
    /// elements.
    /// </summary>
    IEnumerator checkStars()
    {
        for (int i = 0; i < stars; i++)
        {
            yield return new WaitForSeconds(0.1f);
            starsAll[i].SetActive(true);
        }

    }
    /// <summary>
    /// Levels up once per call and recurses while EXP still covers the current level's threshold,
    /// spawning an Uplevel effect each time; levelPlayer must be at least 1. For example, 250 EXP
    /// at level 1 with thresholds 100 and 120 ends at level 3 with 30 EXP. Reaching level 40 zeroes
    /// EXP and ends the chain.
    /// </summary>
    void CheckLevelPlayer()
    {
        if (GameManager.ExpPlayer >= GameManager.maxExpPLayer[GameManager.levelPlayer - 1] && GameManager.levelPlayer < 40)
        {
            GameManager.ExpPlayer -= GameManager.maxExpPLayer[GameManager.levelPlayer - 1];
            GameManager.levelPlayer++;
            Instantiate(Resources.Load("Uplevel"), skeletonPlayer.gameObject.transform.position, Quaternion.identity);
            if (GameManager.levelPlayer == 40)
            {
                GameManager.ExpPlayer = 0;
            }
            CheckLevelPlayer();

        }
        else
        {
            SetLevelPlayer();
        }
    }
    void SetLevelPlayer()
    {
        if (GameManager.levelPlayer == 40)
        {
            clipEXPPLayer.ClipRect = new Rect(0, 0, 1, 1);

        }
        else
        {
            // Below level 40 the bar's rect starts at -1 plus the EXP-to-threshold ratio, so a
            // ratio of 0.25 gives -0.75; at level 40 it starts at 0.
            clipEXPPLayer.ClipRect = new Rect(-1 + (GameManager.ExpPlayer / GameManager.maxExpPLayer[GameManager.levelPlayer - 1]), 0, 1, 1);

        }

        textMeshLevelPlayer.text = GameManager.levelPlayer.ToString();
        textMeshLevelPlayer.Commit();
    }
    /// <summary>
    /// The unit version of CheckLevelPlayer for unit IdUnit, without the level-up effect. When it
    /// stops, it refreshes both slots through SetLevelUnit, not just the slot for IdUnit.
    /// </summary>
    void Tinh(int IdUnit)
    {
        if (GameManager.EXPUnit[IdUnit] >= GameManager.maxEXPUnit[GameManager.levelUnit[IdUnit] - 1] && GameManager.levelUnit[IdUnit] < 40)
        {
            GameManager.EXPUnit[IdUnit] -= GameManager.maxEXPUnit[GameManager.levelUnit[IdUnit] - 1];
            GameManager.levelUnit[IdUnit]++;
            if (GameManager.levelUnit[IdUnit] == 40)
            {
                GameManager.EXPUnit[IdUnit] = 0;
            }
            Tinh(IdUnit);

        }
        else
        {
            SetLevelUnit();
        }
    }
    void SetLevelUnit()
    {
        // A slot value of -1 means no unit; otherwise it is the unit id that indexes levelUnit,
        // EXPUnit and the skeleton path.
        if (GameManager.unitBattle[0] != -1)
        {
            if (GameManager.levelUnit[GameManager.unitBattle[0]] == 40)
            {
                clipEXP1.ClipRect = new Rect(0, 0, 1, 1);

            }
            else
            {
                clipEXP1.ClipRect = new Rect(-1 + (GameManager.EXPUnit[GameManager.unitBattle[0]] / GameManager.maxEXPUnit[GameManager.levelUnit[GameManager.unitBattle[0]] - 1]), 0, 1, 1);

            }

            textMeshLevel[0].text = GameManager.levelUnit[GameManager.unitBattle[0]].ToString();
            textMeshLevel[0].Commit();

        }
        if (GameManager.unitBattle[1] != -1)
        {
            if (GameManager.levelUnit[GameManager.unitBattle[1]] == 40)
            {
                clipEXP2.ClipRect = new Rect(0, 0, 1, 1);

            }
            else
            {
                clipEXP2.ClipRect = new Rect(-1 + (GameManager.EXPUnit[GameManager.unitBattle[1]] / GameManager.maxEXPUnit[GameManager.levelUnit[GameManager.unitBattle[1]] - 1]), 0, 1, 1);

            }
            textMeshLevel[1].text = GameManager.levelUnit[GameManager.unitBattle[1]].ToString();
            textMeshLevel[1].Commit();
        }
    }
    /// <summary>
    /// Shows each filled slot's unit with its skeleton loaded from UnitSkeleton/&lt;id&gt; and
    /// flips ids below 4. It then gives the unit the full EXPAll, including any first-clear or VIP
    /// doubling, and levels it through Tinh.
    /// </summary>
    void CheckUnit()
    {

        if (GameManager.unitBattle[0] != -1)
        {
            pointLeft.SetActive(true);
            skeletonUnit1.skeletonDataAsset = (SkeletonDataAsset)Resources.Load("UnitSkeleton/" + GameManager.unitBattle[0]);
            skeletonUnit1.Reset();
            if (GameManager.unitBattle[0] < 4)
            {
                skeletonUnit1.skeleton.flipX = true;
            }
            GameManager.EXPUnit[GameManager.unitBattle[0]] += EXPAll;
            Tinh(GameManager.unitBattle[0]);

        }
        if (GameManager.unitBattle[1] != -1)
        {
            pointRight.SetActive(true);
            skeletonUnit2.skeletonDataAsset = (SkeletonDataAsset)Resources.Load("UnitSkeleton/" + GameManager.unitBattle[1]);
            skeletonUnit2.Reset();
            if (GameManager.unitBattle[1] < 4)
            {
                skeletonUnit2.skeleton.flipX = true;
            }
            GameManager.EXPUnit[GameManager.unitBattle[1]] += EXPAll;
            Tinh(GameManager.unitBattle[1]);

        }

    }
    public void OnclickHome()
    {
        SceneManager.LoadScene("LoadingShop");
    }
    void OnclickReStart()
    {
        // Replays the same stage index.
        GameManager.stage = crrstg;
        SceneManager.LoadScene("LoadingGamePlay");
    }
    void OnclickNext()
    {
        // Sets the next stage index; after the last stage, 59, it stays there.
        GameManager.stage = crrstg < 59 ? crrstg + 1 : 59;
        SceneManager.LoadScene("LoadingGamePlay");
    }

}
