/*
 * A pop-up panel with two tabs for one selected item: the level tab raises levelUpgrade with a
 * random roll, and the craft tab spends fragments to raise stars. Picking an item button stores
 * its index in IDItemCraft and builds previews, which fills Its and the cached prices. The buy
 * buttons read those cached prices, so an item has to be picked before they do anything; until
 * then IDItemCraft is -1 and they only show a notice. Purchases write to the shared GameManager
 * totals and to Its, and then redraw the previews, the item grid image and the player's totals.
 */
using UnityEngine;
using DG.Tweening;

public class SystemUpgradeController : MonoBehaviour
{

    /// <summary>
    /// Fragments needed to craft, indexed by the current star count: 10 at one star and 20 at two.
    /// Index 0 is not reached because stars start at 1, and index 3 is 0, so at three stars
    /// OnClickCraft falls through to notice 14.
    /// </summary>
    int[] numberStars = new int[4] { 0, 10, 20, 0 };
    /// <summary>
    /// Star multiplier, indexed by stars - 1. It is always applied as value * heso / 2 with integer
    /// division, so a base of 11 shows 11 at one star, 16 at two (33 / 2) and 27 at three (55 / 2).
    /// </summary>
    int[] hesoStars = new int[3] { 2, 3, 5 };
    /// <summary>
    /// Craft price per item, one row per ItemID and one column per stars - 1. Column 0 is paid in
    /// coins and column 1 in gems, while column 2 is shown at three stars but never charged. For
    /// example, ItemID 2 at one star costs 200 coins.
    /// </summary>
    public static int[][] priceUpStar = new int[][]
    {
        new int[] { 400, 5, 0 }, new int[] { 400, 5, 0 }, new int[] { 200, 4, 0 }, new int[] { 140, 3, 0 }, new int[] { 140, 3, 0 },
        new int[] { 800, 10, 0 }, new int[] { 800, 10, 0 }, new int[] { 400, 8, 0 }, new int[] { 300, 6, 0 }, new int[] { 300, 6, 0 },
        new int[] { 2500, 15, 0 }, new int[] { 2500, 15, 0 }, new int[] { 1300, 12, 0 }, new int[] { 1200, 10, 0 }, new int[] { 1200, 10, 0 },
        new int[] { 7500, 25, 0 }, new int[] { 7500, 25, 0 }, new int[] { 6000, 20, 0 }, new int[] { 4500, 18, 0 }, new int[] { 4500, 18, 0 },
        new int[] { 18000, 40, 0 }, new int[] { 18000, 40, 0 }, new int[] { 15000, 35, 0 }, new int[] { 12000, 30, 0 }, new int[] { 12000, 30, 0 },
        new int[] { 40000, 60, 0 }, new int[] { 40000, 60, 0 }, new int[] { 35000, 50, 0 }, new int[] { 32000, 45, 0 }, new int[] { 32000, 45, 0 },
        new int[] { 80000, 90, 0 }, new int[] { 80000, 90, 0 }, new int[] { 65000, 75, 0 }, new int[] { 60000, 60, 0 }, new int[] { 60000, 60, 0 },
        new int[] { 200000, 180, 0 }, new int[] { 200000, 180, 0 }, new int[] { 160000, 150, 0 }, new int[] { 120000, 130, 0 }, new int[] { 120000, 130, 0 }
    };

    [SerializeField]
    public GameObject board;
    [SerializeField]
    public GameObject[] BtnOn;
    [SerializeField]
    public GameObject[] btnOFF;
    [SerializeField]
    public GameObject[] systemUpgrade;
    [SerializeField]
    public GameObject[] BoxItemCraft;
    [SerializeField]
    public GameObject[] BoxAllItem;
    [SerializeField]
    public GameObject BoxItem;
    /// <summary>
    /// _item is the preview in BoxItem or in BoxItemCraft[0], and _item2 is the next-star preview
    /// in BoxItemCraft[1]. Purchases call SetData and SetDataNext on them again instead of
    /// rebuilding them.
    /// </summary>
    GameObject _item;
    GameObject _item2;
    [SerializeField]
    public GameObject MenuShopCon;
    [SerializeField]
    public GameObject dialogShop;

    public tk2dSprite spriteManhGhep;
    public tk2dSprite spriteCoinAndGemCraft;
    public tk2dTextMesh NumberManhGhepMax;
    public tk2dTextMesh NumberManhGhepProgress;
    public tk2dTextMesh textMeshStoneNeed;
    public tk2dTextMesh textMeshStoneAll;
    public tk2dTextMesh textMeshCoinNeed;
    public tk2dTextMesh textMeshGemNeed;
    public tk2dTextMesh textMeshInfoUpLvNow;
    public tk2dTextMesh textMeshInfoUpLvAfter;
    public tk2dTextMesh textMeshpriceCraft;
    public tk2dTextMesh[] textMeshInfoUpStarNow;
    public tk2dTextMesh[] textMeshInfoUpStarAfter;

    ItemController Its;
    /// <summary>
    /// Selected tab: 0 is level upgrade and 1 is craft. It stays 0 until a tab button is clicked,
    /// so item clicks build level previews by default.
    /// </summary>
    int IdbtnBig;
    /// <summary>
    /// Index of the selected item, or -1 when none is selected. Every buy handler checks for -1
    /// before it touches Its.
    /// </summary>
    int IDItemCraft;
    /// <summary>
    /// The costs and the roll are cached by SettextUpgradelevel and Settext, and the buy handlers
    /// read them later, so they always reflect the most recently displayed item.
    /// </summary>
    int numberStoneNeed;
    int priceCoin;
    int priceGem;
    int hesoGem;
    int hesoCoin;
    int priceCraft;
    int randompercent;
    /// <summary>
    /// The tutorial pointer exists only if TutorialFinish ran while Tutorial was 4. Later steps
    /// move it between buttons.
    /// </summary>
    GameObject tu;
    public Transform btnItem1;
    public Transform btnUpgradeCoin;
    public Transform btnUpgradeClose;
    void Start()
    {

        IDItemCraft = -1;
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The board grows from 0.1 to full size over 0.25 s, and the tutorial pointer is placed
        // only after the growth ends, so that btnItem1 is at its final position.
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).OnComplete(TutorialFinish);
        SettextStone();
    }
    public void TutorialFinish()
    {
        // At tutorial step 4 this attaches a pointer to the first item button and gives the
        // pointer a reference back to this panel.
        if (GameManager.Tutorial == 4)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = btnItem1;
            tu.transform.position = new Vector3(btnItem1.position.x, btnItem1.position.y, -2f);
            tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            tu.GetComponent<TutorialController>().systemUpgradeItem = gameObject;
        }
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        // The closing animation runs first, and Delete destroys the panel when it finishes.
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
        // Leaving at tutorial step 5 lets the shop menu continue the tutorial.
        if (GameManager.Tutorial == 5)
        {
            MenuShopCon.GetComponent<MenuShopController>().Tutorial4();
        }
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    private void OnclickbtnUpgrade(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        // The tab index comes from the IndexController on the clicked button.
        IdbtnBig = uiitem.gameObject.GetComponent<IndexController>().index;

        // Only two tabs are handled. The chosen one gets its On button and panel, and the other
        // gets its Off button.
        for (int i = 0; i < 2; i++)
        {
            if (i == IdbtnBig)
            {
                BtnOn[i].SetActive(true);
                systemUpgrade[i].SetActive(true);
                btnOFF[i].SetActive(false);
            }
            else
            {
                btnOFF[i].SetActive(true);
                BtnOn[i].SetActive(false);
                systemUpgrade[i].SetActive(false);
            }
        }
        // The tab being opened is cleared. On the level tab that is the preview and the stat
        // lines; on the craft tab it is the fragment icon, the price, both previews and the star
        // stat lines.
        if (IdbtnBig == 0)
        {
            if (BoxItem.transform.childCount > 0)
            {
                Destroy(BoxItem.transform.GetChild(0).gameObject);
            }
            textMeshInfoUpLvNow.text = "";
            textMeshInfoUpLvNow.Commit();
            textMeshInfoUpLvAfter.text = "";
            textMeshInfoUpLvAfter.Commit();
        }
        else
        {
            spriteManhGhep.gameObject.SetActive(false);
            textMeshpriceCraft.text = "";
            textMeshpriceCraft.Commit();
            for (int i = 0; i < BoxItemCraft.Length; i++)
            {
                if (BoxItemCraft[i].transform.childCount > 0)
                {
                    Destroy(BoxItemCraft[i].transform.GetChild(0).gameObject);
                }
            }
            for (int i = 0; i < textMeshInfoUpStarNow.Length; i++)
            {
                textMeshInfoUpStarAfter[i].text = "";
                textMeshInfoUpStarAfter[i].Commit();
                textMeshInfoUpStarNow[i].text = "";
                textMeshInfoUpStarNow[i].Commit();
            }
        }
        // The selection is reset, so the buy buttons show notice 3 until an item is picked in the
        // new tab.
        IDItemCraft = -1;
    }

    void SettextStone()
    {
        textMeshStoneAll.text = GameManager.totalStone.ToString();
        textMeshStoneAll.Commit();
        textMeshStoneNeed.text = "0";
        textMeshStoneNeed.Commit();
    }
    public void InstanceItemUpgrade()
    {
        if (BoxItem.transform.childCount > 0)
        {
            Destroy(BoxItem.transform.GetChild(0).gameObject);
        }
        // Any old preview is removed and a fresh one is parented to BoxItem. The costs and stat
        // text are then recomputed.
        _item = Instantiate(Resources.Load("ItemUpgrade"), BoxItem.transform.position, Quaternion.identity) as GameObject;
        _item.GetComponent<ItemUpgradeAndCraft>().SetData(IDItemCraft);
        _item.transform.parent = BoxItem.transform;
        SettextUpgradelevel();
    }
    void SettextUpgradelevel()
    {
        Its = DataController.GetListItemByID(IDItemCraft);
        // levelID selects the stone cost and the gem step. A levelID outside 0–7 keeps the values
        // from the previous call.
        switch (Its.levelID)
        {
            case 0: numberStoneNeed = 5; hesoGem = 1; break;
            case 1: numberStoneNeed = 10; hesoGem = 1; break;
            case 2: numberStoneNeed = 20; hesoGem = 1; break;
            case 3: numberStoneNeed = 40; hesoGem = 2; break;
            case 4: numberStoneNeed = 60; hesoGem = 2; break;
            case 5: numberStoneNeed = 90; hesoGem = 4; break;
            case 6: numberStoneNeed = 120; hesoGem = 5; break;
            case 7: numberStoneNeed = 150; hesoGem = 6; break;

        }
        textMeshStoneNeed.text = numberStoneNeed.ToString();
        textMeshStoneNeed.Commit();
        // The coin multiplier rises by one every three levels: levels 0–2 give 1 and levels 3–5
        // give 2. At level 7 it is 7 / 3 + 1 = 3, so priceCoin is three times priceCoinUPlv.
        hesoCoin = Its.levelUpgrade / 3 + 1;
        priceCoin = Its.priceCoinUPlv * hesoCoin;
        // The gem cost grows linearly. With priceGemUPlv 10, level 5 and hesoGem 2, it is 10 + 4 *
        // 2 = 18.
        priceGem = Its.priceGemUPlv + (Its.levelUpgrade - 1) * hesoGem;
        
        textMeshCoinNeed.text = priceCoin.ToString();
        textMeshCoinNeed.Commit();
        textMeshGemNeed.text = priceGem.ToString();
        textMeshGemNeed.Commit();

        // The shown stat is the table value at the current level times the star multiplier over
        // two, which is the same formula CheckInfoUpLevel uses for the stored stats.
        textMeshInfoUpLvNow.text = "+ " + GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade] * hesoStars[Its.stars - 1] / 2;
        textMeshInfoUpLvNow.Commit();
        // Mission slot 18 keeps the highest upgrade level seen on any item shown here.
        if (Its.levelUpgrade > GameManager.progressMision[18])
        {
            GameManager.progressMision[18] = Its.levelUpgrade;
        }
        // 20 is the level cap, so at 20 no "after" value is shown. Each DataInfoItem row is read
        // at indices 0 through 20.
        if (Its.levelUpgrade < 20)
        {
            textMeshInfoUpLvAfter.text = "+ " + GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade+1] * hesoStars[Its.stars - 1] / 2;
            textMeshInfoUpLvAfter.Commit();
        }
        else
        {
            textMeshInfoUpLvAfter.text = "";
            textMeshInfoUpLvAfter.Commit();
        }
    }

    
    public void OnclickItemUpgrade(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        // The same item buttons serve both tabs, and IdbtnBig decides which preview is built.
        IDItemCraft = uiitem.gameObject.GetComponent<IndexController>().index;
        if (IdbtnBig == 0)
        {
            InstanceItemUpgrade();
        }
        else
        {
            InstanceItemCraft(); 
        }
    }
    
    public void tutorialUpgrade()
    {
        // This path selects item 0 directly, without a button click, and then moves the pointer
        // onto the coin upgrade button.
        IDItemCraft = 0;
        InstanceItemUpgrade();
        tu.transform.position =btnUpgradeCoin.position;
    }
    public void InstanceItemCraft()
    {
        for (int i = 0; i < BoxItemCraft.Length; i++)
        {
            if (BoxItemCraft[i].transform.childCount > 0)
            {
                Destroy(BoxItemCraft[i].transform.GetChild(0).gameObject);
            }
        }
        // The left box shows the item as it is now.
        _item = Instantiate(Resources.Load("ItemUpgrade"), BoxItemCraft[0].transform.position, Quaternion.identity) as GameObject;
        _item.GetComponent<ItemUpgradeAndCraft>().SetData(IDItemCraft);
        _item.transform.parent = BoxItemCraft[0].transform;

        _item2 = Instantiate(Resources.Load("ItemUpgrade"), BoxItemCraft[1].transform.position, Quaternion.identity) as GameObject;
        // The right box shows the item at its next star count.
        _item2.GetComponent<ItemUpgradeAndCraft>().SetDataNext(IDItemCraft);
        _item2.transform.parent = BoxItemCraft[1].transform;

        spriteManhGhep.gameObject.SetActive(true);
        spriteManhGhep.SetSprite(GameManager.nameSpiteAllItem[IDItemCraft]);
        Settext();
    }
    void Settext()
    {

        Its = DataController.GetListItemByID(IDItemCraft);
        NumberManhGhepProgress.text = GameManager.numberCraft[IDItemCraft].ToString();
        NumberManhGhepProgress.Commit();
        // Needed fragments are looked up by the current star count through numberStars.
        NumberManhGhepMax.text = numberStars[Its.stars].ToString();
        NumberManhGhepMax.Commit();
        // This is cached for OnClickCraft. The currency follows the star count, as the icon choice
        // below shows.
        priceCraft = priceUpStar[Its.ItemID][Its.stars-1];
        textMeshpriceCraft.text = priceCraft.ToString();
        textMeshpriceCraft.Commit();
        // Only the one-star craft is paid in coins; any other star count shows the diamond slot.
        if (Its.stars == 1)
        {
            spriteCoinAndGemCraft.SetSprite("UpLevel_CoinSlot");
        }
        else
        {
            spriteCoinAndGemCraft.SetSprite("UpLevel_DiamondSlot");
        }
        if (Its.typeOfItem == 1)
        {
            textMeshInfoUpStarNow[0].text = "+ " + GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars - 1].ToString();
            textMeshInfoUpStarNow[1].text = "+ " + GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars - 1].ToString();
            // Star tables are indexed by stars - 1 for the current value. At three stars the
            // "after" column repeats column 2, because there is no higher entry.
            if (Its.stars < 3)
            {
                textMeshInfoUpStarAfter[0].text = "+ " + GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars].ToString();
                textMeshInfoUpStarAfter[1].text = "+ " + GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars].ToString();
            }
            else
            {
                textMeshInfoUpStarAfter[0].text = "+ " + GameManager.DataInfoItemUpStar1[Its.ItemID][2].ToString();
                textMeshInfoUpStarAfter[1].text = "+ " + GameManager.DataInfoItemUpStar2[Its.ItemID][2].ToString();
            }
        }
        else
        {
            textMeshInfoUpStarNow[0].text = "+ " + GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars-1].ToString();
            // Only item type 1 shows its second star stat as a flat value; every other type gets a
            // percent sign.
            textMeshInfoUpStarNow[1].text = "+ " + GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars-1].ToString()+" %";
            if (Its.stars < 3)
            {
                textMeshInfoUpStarAfter[0].text = "+ " + GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars].ToString();
                textMeshInfoUpStarAfter[1].text = "+ " + GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars].ToString()+" %";
            }
            else
            {
                textMeshInfoUpStarAfter[0].text = "+ " + GameManager.DataInfoItemUpStar1[Its.ItemID][2].ToString();
                textMeshInfoUpStarAfter[1].text = "+ " + GameManager.DataInfoItemUpStar2[Its.ItemID][2].ToString()+" %";
            }
        }
        for (int i = 0; i < 2; i++)
        {
            textMeshInfoUpStarNow[i].Commit();
            textMeshInfoUpStarAfter[i].Commit();
        }
    }
    void OnClickCraft()
    {
        AudioController.Instance.SoundBtnAll();
        if (IDItemCraft != -1)
        {
            // A craft needs fewer than three stars and enough fragments. With one star, 10
            // fragments are needed and the coin price is checked.
            if (Its.stars < 3 && GameManager.numberCraft[IDItemCraft] >= numberStars[Its.stars])
            {
                if (Its.stars == 1)
                {
                    if (GameManager.totalCoin >= priceCraft)
                    {
                        GameManager.totalCoin -= priceCraft;
                        GameManager.progressMision[15] += priceCraft;
                        CheckCraft();
                        ShowNotifice(2);
                        MenuShopCon.GetComponent<MenuShopController>().SetTextInfoPlayer();
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                    }
                }
                else if (Its.stars == 2)
                {
                    if (GameManager.totalGem >= priceCraft)
                    {
                        GameManager.totalGem -= priceCraft;
                        GameManager.progressMision[16] += priceCraft;
                        CheckCraft();
                        ShowNotifice(2);
                        MenuShopCon.GetComponent<MenuShopController>().SetTextInfoPlayer();
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
                    }
                }
            }
            else
            {
                // The failure notice is chosen by cause. Too few fragments shows notice 16 and
                // opens the shop on page 2; otherwise the item is at three stars and notice 14 is
                // shown.
                if (GameManager.numberCraft[IDItemCraft] < numberStars[Its.stars])
                {
                    ShowNotifice(16);
                    GameManager.indexShop = 2;
                    dialogShop.SetActive(true);
                }
                else
                {
                    ShowNotifice(14);
                }
            }

        }
        else
        {
            ShowNotifice(3);
        }


    }
    void CheckCraft()
    {
        // The fragments spent equal the requirement at the current star count.
        GameManager.numberCraft[IDItemCraft] -= numberStars[Its.stars];
        switch (Its.typeOfItem)
        {
            case 0:
                // Each type writes two star bonuses, equal to the table value at column stars (the
                // next star) minus column 0. Types 0 and 4 write ATK and Crit, 1 writes armor and
                // HP, 2 writes armor and IAS, and 3 writes HP and ICD.
                Its.ATKStar = GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar1[Its.ItemID][0];
                Its.CritStar = GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar2[Its.ItemID][0];
                break;//ATK
            case 1:
                Its.armorStar = GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar1[Its.ItemID][0];
                Its.HPStar = GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar2[Its.ItemID][0];
                break;//Armor
            case 2:
                Its.armorStar = GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar1[Its.ItemID][0];
                Its.IASStar = GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar2[Its.ItemID][0];
                break;
            case 3:
                Its.HPStar = GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar1[Its.ItemID][0];
                Its.ICDStar = GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar2[Its.ItemID][0];
                break;
            case 4:
                Its.ATKStar = GameManager.DataInfoItemUpStar1[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar1[Its.ItemID][0];
                Its.CritStar = GameManager.DataInfoItemUpStar2[Its.ItemID][Its.stars] - GameManager.DataInfoItemUpStar2[Its.ItemID][0];
                break;
        }
        // The star is raised only after the bonuses are taken from the old index.
        Its.stars++;
        // The level-part stat is recomputed with the new multiplier and the new star bonus, so
        // that base + level part + star bonus still equals the displayed total.
        CheckInfoUpLevelAfterCraft();
        _item.GetComponent<ItemUpgradeAndCraft>().SetData(IDItemCraft);
        _item2.GetComponent<ItemUpgradeAndCraft>().SetDataNext(IDItemCraft);
        BoxAllItem[IDItemCraft].GetComponent<InfoItemController>().SetImage();
        Settext();
    }
    public void OnclickBtnUpgradeLevelCoin()
    {
        AudioController.Instance.SoundBtnAll();
        if (IDItemCraft != -1)
        {
            // If levelUpgrade is already 20 while resources suffice, none of the branches below
            // runs. Stones are tested before coins, so a player short of both sees the stone
            // notice and the shop on page 3.
            if (Its.levelUpgrade < 20 && GameManager.totalStone >= numberStoneNeed && GameManager.totalCoin >= priceCoin)
            {
                GameManager.totalStone -= numberStoneNeed;
                GameManager.totalCoin -= priceCoin;
                GameManager.progressMision[15] += priceCoin;
                // The stones and coins are spent whether the roll succeeds or not; the stats are
                // rewritten for levelUpgrade + 1 only on success.
                // Random.Range with int arguments excludes the upper bound, so the roll is 0..99
                // and a table entry of 100 always succeeds while 5 succeeds one time in twenty.
                // The chance is looked up by the level before the increment.
                randompercent = Random.Range(0, 100);
                if (randompercent < percenCoin[Its.levelUpgrade])
                {
                    CheckInfoUpLevel();
                    Its.levelUpgrade++;
                    ShowNotifice(0);
                }
                else
                {
                    ShowNotifice(1);
                }

                
                // After any roll, the previews, the grid image, the stone count, the costs for the
                // new level and the player totals are all redrawn.
                _item.GetComponent<ItemUpgradeAndCraft>().SetData(IDItemCraft);
                BoxAllItem[IDItemCraft].GetComponent<InfoItemController>().SetImage();
                SettextStone();
                SettextUpgradelevel();
                MenuShopCon.GetComponent<MenuShopController>().SetTextInfoPlayer();

            }
            else if (GameManager.totalStone < numberStoneNeed)
            {
                ShowNotifice(4);
                GameManager.indexShop = 3;
                dialogShop.SetActive(true);
            }
            else if (GameManager.totalCoin < priceCoin)
            {
                MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
            }

        }
        else
        {
            ShowNotifice(3);
        }
        // At tutorial step 5, substep 10, the pointer moves on to the close button.
        if (GameManager.Tutorial == 5&&GameManager.TutorialNoSave==10)
        {
            tu.transform.position = btnUpgradeClose.position;
        }
    }
	/// <summary>
	/// Coin success chance in percent, indexed by levelUpgrade. Only indices 0–19 are used, because
	/// level 20 is blocked. Level 10, for example, succeeds 40 times in 100.
	/// </summary>
	int[] percenCoin = new int[21]{100 , 94, 88, 82, 76, 70, 64, 58, 52, 46,40,
    35,30,25,20,16,14,12,10,5,5
	};
	/// <summary>
	/// Gem success chance, at or above the coin chance at every level. Level 10 gives 60 and level
	/// 19 gives 25.
	/// </summary>
	int[] percenGem = new int[21]{100 , 96, 92, 88, 84, 80, 76, 72, 68, 64,
	60,56,52,48,44,40,35,30,25,25,25};
    public void OnclickBtnUpgradeLevelGem()
    {
        AudioController.Instance.SoundBtnAll();
        if (IDItemCraft != -1)
        {
            // This mirrors the coin path, except that gems are checked and charged and mission
            // slot 16 counts the gems spent.
            if (Its.levelUpgrade < 20 && GameManager.totalStone >= numberStoneNeed && GameManager.totalGem >= priceGem)
            {
                GameManager.totalGem -= priceGem;
                GameManager.progressMision[16] += priceGem;
                GameManager.totalStone -= numberStoneNeed;
                randompercent = Random.Range(0, 100);
                if (randompercent < percenGem[Its.levelUpgrade])
                {
                    CheckInfoUpLevel();
                    Its.levelUpgrade++;
                    ShowNotifice(0);
                }
                else
                {
                    ShowNotifice(1);
                }

                
                _item.GetComponent<ItemUpgradeAndCraft>().SetData(IDItemCraft);
                BoxAllItem[IDItemCraft].GetComponent<InfoItemController>().SetImage();
                SettextStone();
                SettextUpgradelevel();
                MenuShopCon.GetComponent<MenuShopController>().SetTextInfoPlayer();
            }
            else if (GameManager.totalStone < numberStoneNeed)
            {
                ShowNotifice(4);
                GameManager.indexShop = 3;
                dialogShop.SetActive(true);
            }
            else if (GameManager.totalGem < priceGem)
            {
                MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
            }

        }
        else
        {
            ShowNotifice(3);
        }
    }

    /// <summary>
    /// This stores the level part of the main stat for the level about to be reached. It is the
    /// next-level table value times the star multiplier over two, minus the base at index 0 and
    /// minus the star bonus, so it must run before levelUpgrade is incremented. For example, a next
    /// value of 14 at two stars with base 10 and ATKStar 3 gives 21 - 10 - 3 = 8.
    /// </summary>
    void CheckInfoUpLevel()
    {
        switch (Its.typeOfItem)
        {
            case 0:
                Its.ATKlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade + 1] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.ATKStar;//ATK
                break;
            case 1:
                Its.armorlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade + 1] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.armorStar;
                break;//Armor
            case 2:
                Its.armorlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade + 1] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.armorStar;
                break;
            case 3:
                Its.HPlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade + 1] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.HPStar;
                break;
            case 4:
                Its.ATKlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade + 1] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.ATKStar;//ATK
                break;
        }

    }
    /// <summary>
    /// This uses the same formula at the current level. It runs after a craft, because the star
    /// multiplier and star bonus changed while the level did not.
    /// </summary>
    void CheckInfoUpLevelAfterCraft()
    {
        switch (Its.typeOfItem)
        {
            case 0:
                Its.ATKlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.ATKStar;//ATK
                break;
            case 1:
                Its.armorlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.armorStar;
                break;//Armor
            case 2:
                Its.armorlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.armorStar;
                break;
            case 3:
                Its.HPlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.HPStar;
                break;
            case 4:
                Its.ATKlv = GameManager.DataInfoItem[Its.ItemID][Its.levelUpgrade] * hesoStars[Its.stars - 1] / 2 - GameManager.DataInfoItem[Its.ItemID][0] - Its.ATKStar;//ATK
                break;
        }

    }
    /// <summary>
    /// This spawns a notice under this panel, 2 units above its centre and in front of it. The type
    /// code selects the message.
    /// </summary>
    void ShowNotifice(int numbertype)
    {
        GameObject notifice = Instantiate(Resources.Load("Notifice")) as GameObject;
        notifice.transform.parent = this.transform;
        notifice.transform.localPosition = new Vector3(0, 2f, -2f);
        notifice.GetComponent<NotificeController>().type = numbertype;
    }
    void OnclickCloseDialog()
    {
        dialogShop.SetActive(false);
    }
    /// <summary>
    /// The panel closes through the normal animated path, and then the shop menu is sent to page 5.
    /// </summary>
    void OnclickShop()
    {
        OnclickClose();
        MenuShopCon.GetComponent<MenuShopController>().ClickBtnRight(5);
    }
}
