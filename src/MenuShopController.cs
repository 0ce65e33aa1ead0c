/*
 * Runs the main menu scene. On start it hides map clouds by stage progress and shows the gift
 * button when a rewarded video is ready. On first launch it also seeds the item bag. It then
 * writes the player's combat stats into GameManager, unlocks skills by level, and copies level,
 * stage and enemy counts into mission progress. Each frame it refreshes the coin and gem text and
 * lights a red dot while any mission is finished but unclaimed. Buttons spawn menu prefabs from
 * Resources under pointMid; PVP fetches the user record from a server first, then opens either the
 * PVP board or the login board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using SimpleJSON;
using UnityEngine.Monetization;

public class MenuShopController : MonoBehaviour
{
    /// <summary>
    /// Target value for each mission index, in the same order as GameManager.progressMision. Its
    /// length of 33 bounds the Update loop, so receiveMision and progressMision need at least 33
    /// entries.
    /// </summary>
    private int[] maxOfMission = new int[33] {
        10, 20, 30, 40,
        10, 20, 30, 40, 50, 60,
        450, 1, 1, 1, 1,
        500000, 800, 10, 20, 100,
        150, 150, 150, 150, 150,
        150, 150, 150, 500, 1000,
        5000, 10000, 20000 };
    public Transform pointMid;
    private int attackPlayer;
    private int armorPlayer;
    private int IASPlayer;
    private int ICDPlayer;
    public GameObject[] Cloud;
    private int crratkPlayer;
    private int crrarmorPlayer;
    private int crrIASPlayer;
    private int crrICDPlayer;
    private int atkUplevel;
    private int armorUplevel;
    private int atkUpStar;
    private int armorUpStar;
    private int IASUpStar;
    private int ICDUpStar;
    private ItemController Items;
    public tk2dTextMesh textMeshCoin;
    public tk2dTextMesh textMeshGem;
    private GameObject tu;
    private GameObject Loading;
    public Transform btnCharacter;
    public Transform btnUpgrade;
    public Transform btnBag;

    private void Start()
    {
        // Restores normal time scale, in case it was changed before this scene loaded.
        Time.timeScale = 1;
        GameManager.isMSGamePlay = false;
        CheckMap();
        // Because && binds tighter than ||, the gift shows in two cases: when the
        // AdsVideoController video exists and is loaded, or when the Monetization "rewardedVideo"
        // placement is ready.
        if (AdsVideoController.rewardBasedVideo != null && AdsVideoController.rewardBasedVideo.IsLoaded() || Monetization.IsReady("rewardedVideo"))
        {
            _Gift.SetActive(true);
        }
        else
        {
            _Gift.SetActive(false);
            AdsVideoController.RequestRewardBasedVideo();
        }
        AdsVideoController.RequestRewardBasedVideo();
        if (GameManager.FirstTimeStartGame == 0)
        {
            // Seeds 40 items on first launch. The index i is split into eight blocks of five,
            // passing a type of 0-4 and a levelItem equal to the block number. For example, i = 23
            // gives AddItemToList(3, 4).
            for (int i = 0; i < 40; i++)
            {
                if (i < 5)
                {
                    AddItemToList(i, 0);
                }
                else if (i < 10)
                {
                    AddItemToList(i - 5, 1);
                }
                else if (i < 15)
                {
                    AddItemToList(i - 10, 2);
                }
                else if (i < 20)
                {
                    AddItemToList(i - 15, 3);
                }
                else if (i < 25)
                {
                    AddItemToList(i - 20, 4);
                }
                else if (i < 30)
                {
                    AddItemToList(i - 25, 5);
                }
                else if (i < 35)
                {
                    AddItemToList(i - 30, 6);
                }
                else
                {
                    AddItemToList(i - 35, 7);
                }
            }
            // Incrementing the counter keeps the seeding from running on later launches.
            GameManager.FirstTimeStartGame += 1;
        }
        SetTextInfoPlayer();
        checklevelPlayertoHaveSkill();
        // Missions 0-3 track player level, 4-9 track key_stage, and 28-32 track countEnemy. Other
        // indices keep whatever progress is already stored.
        for (int i = 0; i < 4; i++)
        {
            GameManager.progressMision[i] = GameManager.levelPlayer;
        }
        for (int i = 4; i < 10; i++)
        {
            GameManager.progressMision[i] = GameManager.key_stage;
        }
        for (int i = 28; i < 33; i++)
        {
            GameManager.progressMision[i] = GameManager.countEnemy;
        }
    }

    /// <summary>
    /// Coroutine that fetches the user record. On a network error it removes the loading overlay
    /// and shows notice type 5. On success, a UserData array fills rank, name, energy (stored as
    /// numberBattle) and country from its first element and opens the PVP board. A Needed key opens
    /// the login board instead. The overlay is destroyed on both success paths.
    /// </summary>
    IEnumerator GetUser(string userId)
    {
        string url = "http://game-server.example/UserLogin.php?GetUser&userID=" + userId;
        WWW w = new WWW(url);
        yield return w;
        if (w.error != null)
        {
            if (Loading != null)
            {
                Destroy(Loading);
            }
            GameObject Notifice = Instantiate(Resources.Load("Notifice")) as GameObject;
            Notifice.transform.parent = pointMid;
            Notifice.transform.localPosition = new Vector3(0, 1.5f, 0);
            Notifice.GetComponent<NotificeController>().type = 5;
        }
        else
        {
            JSONNode jsonArray = JSON.Parse(w.text);
            if (jsonArray["UserData"] != null)
            {
                GameManager.MyRanking = jsonArray["UserData"][0]["rank"].AsInt;
                GameManager.Myname = jsonArray["UserData"][0]["userName"].Value;
                GameManager.numberBattle = jsonArray["UserData"][0]["energy"].AsInt;
                GameManager.MyCountry = jsonArray["UserData"][0]["country"].Value;
                Showboard();
            }
            else if (jsonArray["Needed"] != null)
            {
                ShowLoginBoard();
            }
            if (Loading != null)
            {
                Destroy(Loading);
            }
        }
    }

    private void Update()
    {
        SetTextCoinAndGem();
        // Any mission that has reached its target but is still unclaimed turns on the red dot. The
        // loop breaks at the first one found.
        bool pointRedtmp = false;
        for (int i = 0; i < maxOfMission.Length; i++)
        {
            if (GameManager.receiveMision[i] == 0 && GameManager.progressMision[i] >= maxOfMission[i])
            {
                pointRedtmp = true;
                break;
            }
        }
        if (pointRedtmp == true)
        {
            pointRed.SetActive(true);
        }
        else
        {
            pointRed.SetActive(false);
        }
    }

    private void SetTextCoinAndGem()
    {
        textMeshCoin.text = GameManager.totalCoin.ToString();
        textMeshCoin.Commit();
        textMeshGem.text = GameManager.totalGem.ToString();
        textMeshGem.Commit();
    }

    /// <summary>
    /// Unlocks skill slots by player level: 3 unlocks slot 2, 6 slot 3, 9 slot 4, 12 slot 5, 15
    /// slot 1, 18 slot 6 and 20 slot 7. Only a level of 0 is raised to 1, so skills already
    /// upgraded keep their level.
    /// </summary>
    private void checklevelPlayertoHaveSkill()
    {
        if (GameManager.levelPlayer >= 3 && GameManager.levelSkill[2] == 0)
        {
            GameManager.levelSkill[2] = 1;
        }
        if (GameManager.levelPlayer >= 6 && GameManager.levelSkill[3] == 0)
        {
            GameManager.levelSkill[3] = 1;
        }
        if (GameManager.levelPlayer >= 9 && GameManager.levelSkill[4] == 0)
        {
            GameManager.levelSkill[4] = 1;
        }
        if (GameManager.levelPlayer >= 12 && GameManager.levelSkill[5] == 0)
        {
            GameManager.levelSkill[5] = 1;
        }
        if (GameManager.levelPlayer >= 18 && GameManager.levelSkill[6] == 0)
        {
            GameManager.levelSkill[6] = 1;
        }
        if (GameManager.levelPlayer >= 15 && GameManager.levelSkill[1] == 0)
        {
            GameManager.levelSkill[1] = 1;
        }
        if (GameManager.levelPlayer >= 20 && GameManager.levelSkill[7] == 0)
        {
            GameManager.levelSkill[7] = 1;
        }
    }

    private void CheckMap()
    {
        // Each ten stages reached hides one more cloud; for example, key_stage 25 hides Cloud[0]
        // and Cloud[1]. Cloud needs five entries once key_stage reaches 50.
        if (GameManager.key_stage >= 10)
        {
            Cloud[0].SetActive(false);
        }
        if (GameManager.key_stage >= 20)
        {
            Cloud[1].SetActive(false);
        }
        if (GameManager.key_stage >= 30)
        {
            Cloud[2].SetActive(false);
        }
        if (GameManager.key_stage >= 40)
        {
            Cloud[3].SetActive(false);
        }
        if (GameManager.key_stage >= 50)
        {
            Cloud[4].SetActive(false);
        }
    }

    /// <summary>
    /// Spawns a tutorial pointer over a button at z -5 and gives it this object. The pointer is
    /// kept in tu so ClickBtnRight can remove it when a menu opens. Tutorial3 and Tutorial4 do the
    /// same for other buttons.
    /// </summary>
    public void Tutorial2()
    {
        tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = btnCharacter;
        tu.transform.position = new Vector3(btnCharacter.position.x, btnCharacter.position.y, -5);
        tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        tu.GetComponent<TutorialController>().MenuShop = this.gameObject;
    }
    public void Tutorial3()
    {
        tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = btnUpgrade;
        tu.transform.position = new Vector3(btnUpgrade.position.x, btnUpgrade.position.y, -5);
        tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        tu.GetComponent<TutorialController>().MenuShop = this.gameObject;
    }
    public void Tutorial4()
    {
        tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
        tu.transform.parent = btnBag;
        tu.transform.position = new Vector3(btnBag.position.x, btnBag.position.y, -5);
        tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        tu.GetComponent<TutorialController>().MenuShop = this.gameObject;
    }

    void OnclickbtnRight(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        // The IndexController on the clicked button picks which "Menu/<id>" prefab opens.
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        ClickBtnRight(index);
    }

    void OnClickRank()
    {
        AudioController.Instance.SoundBtnAll();
        // Signs in through Google Play Games and opens the leaderboard only if sign-in succeeds.
        Social.localUser.Authenticate((bool success) =>
        {
            if (success == true)
            {
                ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(InappController.leaderBoardID);
            }
        });
    }

    void OnclickPVP()
    {
        // PVP needs level 15; below that, notice type 13 appears. A logged-in player sees a
        // loading overlay while GetUser runs; anyone else gets the login board.
        if (GameManager.levelPlayer >= 15)
        {
            if (GameManager.isLogin == true)
            {
                Loading = Instantiate(Resources.Load("LoadingConnection")) as GameObject;
                Loading.transform.parent = pointMid;
                Loading.transform.localPosition = Vector3.zero;
                StartCoroutine(GetUser(GameManager.UserID));
            }
            else
            {
                ShowLoginBoard();
            }
        }
        else
        {
            GameObject Notifice = Instantiate(Resources.Load("Notifice")) as GameObject;
            Notifice.transform.parent = pointMid;
            Notifice.transform.localPosition = new Vector3(0, 1.5f, 0);
            Notifice.GetComponent<NotificeController>().type = 13;
        }
    }

    public void ClickBtnRight(int id)
    {
        // Loads prefab "Menu/<id>" under pointMid. Ids 0, 2 and 5 receive a reference back to this
        // menu through their controllers. Opening any board also removes a pending tutorial
        // pointer.
        GameObject Showboardgame = Instantiate(Resources.Load("Menu/" + id)) as GameObject;
        Showboardgame.transform.parent = pointMid;
        Showboardgame.transform.localPosition = Vector3.zero;
        if (id == 0)
        {
            Showboardgame.GetComponent<SkillController>().MenuShopCon = this.gameObject;
        }
        else if (id == 2)
        {
            Showboardgame.GetComponent<SystemUpgradeController>().MenuShopCon = this.gameObject;
        }
        else if (id == 5)
        {
            Showboardgame.GetComponent<ShopController>().MenuShopCon = this.gameObject;
        }
        if (tu != null)
        {
            Destroy(tu);
        }
    }

    public void AddItemToList(int type, int levelItem)
    {
        // Looks up the template for this type and level and copies its stats into a new bag item,
        // then appends it to DataController.ItemBags. The Items field is overwritten on each call.
        Items = DataController.GetInfoItemBytype(type, levelItem);
        ItemController item = ItemController.Create(Items.ItemID, levelItem, type, 0, Items.stars, Items.currentHP, Items.currentATK, Items.currentarmor, Items.currentCrit, Items.currentIAS, Items.currentICD, Items.HPStar, Items.ATKStar, Items.armorStar, Items.CritStar, Items.IASStar, Items.ICDStar, Items.HPlv, Items.ATKlv, Items.armorlv, 0, Items.priceCoinUPlv, Items.priceGemUPlv);
        DataController.ItemBags.Add(item);
    }

    ItemController itemAll;
    float hpPlayer;
    private int percentHP = 0;
    private int percentATK = 0;
    private int percentARMOR = 0;
    private int percentcrit = 0;
    private int percentIAS = 0;
    private int percentICD = 0;
    private float critPlayer;
    float crrhpPlayer;
    private float crrcritPlayer;
    private float hpUplevel;
    private float hpUpStar;
    private float critUpStar;
    private int totalAtk;
    private int totalArmor;
    private float totalHP;
    private int IncreaseArmor;
    private float IncreaseHP;
    private int IncreaseAtk;

    public void SetTextInfoPlayer()
    {
        // Every accumulator is a field, so all are zeroed first; without this, repeated calls
        // would add onto the previous totals.
        hpPlayer = 0;
        attackPlayer = 0;
        armorPlayer = 0;
        critPlayer = 0;
        IASPlayer = 0;
        ICDPlayer = 0;
        hpUplevel = 0;
        hpUpStar = 0;
        atkUplevel = 0;
        atkUpStar = 0;
        armorUplevel = 0;
        armorUpStar = 0;
        critUpStar = 0;
        IASUpStar = 0;
        ICDUpStar = 0;
        percentHP = 0;
        percentATK = 0;
        percentARMOR = 0;
        percentcrit = 0;
        percentIAS = 0;
        percentICD = 0;
        totalHP = 0;
        totalArmor = 0;
        totalAtk = 0;
        IncreaseArmor = 0;
        IncreaseHP = 0;
        IncreaseAtk = 0;
        // Sums stats from five equipment slots, where -1 marks an empty slot.
        for (int i = 0; i < 5; i++)
        {
            if (GameManager.indexPosItem[i] != -1)
            {
                itemAll = DataController.GetListItemByID(GameManager.indexPosItem[i]);
                hpPlayer += itemAll.currentHP;
                attackPlayer += itemAll.currentATK;
                armorPlayer += itemAll.currentarmor;
                critPlayer += itemAll.currentCrit;
                IASPlayer += itemAll.currentIAS;
                ICDPlayer += itemAll.currentICD;

                hpUplevel += itemAll.HPlv;
                hpUpStar += itemAll.HPStar;

                atkUplevel += itemAll.ATKlv;
                atkUpStar += itemAll.ATKStar;

                armorUplevel += itemAll.armorlv;
                armorUpStar += itemAll.armorStar;

                critUpStar += itemAll.CritStar;
                IASUpStar += itemAll.IASStar;
                ICDUpStar += itemAll.ICDStar;
            }
        }

        SetPerCent();
        // Base stats grow with level. At level 10, base HP is 9*190 + 2497 = 4207, ATK is 9*5 + 66
        // = 111 and armor is 9*20 + 100 = 280, each plus the item totals. Crit is the level plus
        // item crit.
        crrhpPlayer = (int)hpPlayer + (GameManager.levelPlayer - 1) * 190 + 2497;
        crratkPlayer = (int)(attackPlayer + (GameManager.levelPlayer - 1) * 5f + 66f);
        crrarmorPlayer = (int)(armorPlayer + (GameManager.levelPlayer - 1) * 20f + 100f);
        crrcritPlayer = critPlayer + (GameManager.levelPlayer) * 1f;
        crrIASPlayer = IASPlayer + 100;
        crrICDPlayer = ICDPlayer + 200;

        totalHP = crrhpPlayer + hpUplevel + hpUpStar;
        totalArmor = crrarmorPlayer + armorUplevel + armorUpStar;
        totalAtk = crratkPlayer + atkUplevel + atkUpStar;

        // Percent bonuses apply to base plus level-up plus star values and are truncated to whole
        // numbers. For example, a total ATK of 200 at 15 percent adds 30.
        IncreaseArmor = (int)(totalArmor * percentARMOR / 100f);
        IncreaseHP = (int)(totalHP * percentHP / 100f);
        IncreaseAtk = (int)(totalAtk * percentATK / 100f);

        GameManager.HpPlayer = totalHP + IncreaseHP;
        GameManager.ArmorPlayer = totalArmor + IncreaseArmor;
        GameManager.DamagePlayer = totalAtk + IncreaseAtk;

        // Attack speed, cooldown and crit take their percent values as flat additions, not
        // multipliers.
        GameManager.IASPlayer = crrIASPlayer + IASUpStar + percentIAS;
        GameManager.ICDPlayer = crrICDPlayer + ICDUpStar + percentICD;
        GameManager.CritPlayer = crrcritPlayer + critUpStar + percentcrit;
    }

    private void SetPerCent()
    {
        // Talent tables give a percent chosen by each talent's level; the character id then adds a
        // fixed bonus. Ids outside 1-8 add nothing. percentIAS comes only from the character
        // bonus.
        percentATK = (int)GameManager.InfoTalent1[0][GameManager.levelTalent1[0]];
        percentHP = (int)GameManager.InfoTalent2[0][GameManager.levelTalent2[0]];
        percentcrit = (int)GameManager.InfoTalent1[6][GameManager.levelTalent1[6]];
        percentARMOR = (int)GameManager.InfoTalent2[6][GameManager.levelTalent2[6]];
        percentICD = (int)GameManager.InfoTalent1[5][GameManager.levelTalent1[5]];
        if (GameManager.idPlayer == 1)
        {
            percentHP += 20;
            percentICD += 10;
        }
        else if (GameManager.idPlayer == 2)
        {
            percentIAS += 10;
            percentICD += 20;
        }
        else if (GameManager.idPlayer == 3)
        {
            percentcrit += 5;
            percentIAS += 10;
        }
        else if (GameManager.idPlayer == 4)
        {
            percentATK += 10;
            percentHP += 20;
        }
        else if (GameManager.idPlayer == 5)
        {
            percentATK += 10;
            percentARMOR += 10;
        }
        else if (GameManager.idPlayer == 6)
        {
            percentHP += 30;
            percentARMOR += 10;
        }
        else if (GameManager.idPlayer == 7)
        {
            percentATK += 15;
            percentcrit += 5;
        }
        else if (GameManager.idPlayer == 8)
        {
            percentATK += 25;
            percentARMOR += 10;
        }
    }

    void OnclickSetting()
    {
        AudioController.Instance.SoundBtnAll();
        GameObject Setting = Instantiate(Resources.Load("Menu/Setting")) as GameObject;
        Setting.transform.parent = pointMid;
        Setting.transform.localPosition = Vector3.zero;
    }

    public GameObject _Gift;
    void OnclickGift()
    {
        AudioController.Instance.SoundBtnAll();
        _Gift.SetActive(false);
        GameObject Gift = Instantiate(Resources.Load("Menu/Gift"), Vector3.zero, Quaternion.identity) as GameObject;
        Gift.transform.parent = pointMid;
        Gift.transform.localPosition = Vector3.zero;
    }

    public void ChangeColortextCoin()
    {
        StartCoroutine(ChangeCoin());
    }
    public void ChangeColortextGem()
    {
        StartCoroutine(ChangeGem());
    }

    /// <summary>
    /// Flashes the text red for 0.25 seconds, then sets it back to white.
    /// </summary>
    IEnumerator ChangeCoin()
    {
        textMeshCoin.color = Color.red;
        yield return new WaitForSeconds(0.25f);
        textMeshCoin.color = Color.white;
    }
    IEnumerator ChangeGem()
    {
        textMeshGem.color = Color.red;
        yield return new WaitForSeconds(0.25f);
        textMeshGem.color = Color.white;
    }

    public void Showboard()
    {
        // The PVP board is the prefab "Menu/7".
        GameObject BoardPVP = Instantiate(Resources.Load("Menu/" + 7)) as GameObject;
        BoardPVP.transform.parent = pointMid;
        BoardPVP.transform.localPosition = Vector3.zero;
    }

    void ShowLoginBoard()
    {
        GameObject Login = Instantiate(Resources.Load("Menu/systemLogin")) as GameObject;
        Login.transform.parent = pointMid;
        Login.transform.localPosition = Vector3.zero;
        Login.GetComponent<DotaSave>().MenuShopCon = this.gameObject;
    }

    public GameObject pointRed;

    void OnclickRate()
    {
        AudioController.Instance.SoundBtnAll();
        UniRate.Instance.RateIfNetworkAvailable();
        // The rate flag is set whether or not the rating prompt actually appears.
        GameManager.rate = 1;
    }
}
