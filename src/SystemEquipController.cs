/*
 * Shows the hero's equipment board. It scales the board in, dresses the Spine skeleton in the
 * selected hero's skin, shows each bag item marked in use in its slot, and recomputes the hero's
 * stats. Equipping and unequipping go through InstanceItemInUse and InstanceItemClose, which
 * record the item for each slot in GameManager.indexPosItem and rerun the stat pass. That pass
 * reads indexPosItem, item data and talent tables, and writes the final stats into GameManager. At
 * tutorial step 5, a pointer is created after the opening tween, and the tutorial methods move it
 * across the item, equip and close buttons.
 */
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

public class SystemEquipController : MonoBehaviour {
    /// <summary>
    /// Indexed by GameManager.idPlayer, so with nine entries the valid ids are 0 to 8.
    /// </summary>
    private string[] nameskinPlayer = { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02", "JS_07", "JS_04" };
    public GameObject board;
    /// <summary>
    /// One slot object per item type; typeOfItem and the type arguments index this array.
    /// </summary>
    public GameObject[] BG_item;
    /// <summary>
    /// Twelve labels: 0 to 5 show the base value of HP, attack, armor, IAS, ICD and crit, and 6 to
    /// 11 show the bonus added to each, in the same order.
    /// </summary>
    public tk2dTextMesh[] TexhMeshInfoPlayer;
    private int attackPlayer, armorPlayer, IASPlayer, ICDPlayer;
    private int crratkPlayer, crrarmorPlayer, crrIASPlayer, crrICDPlayer;
    private int atkUplevel, armorUplevel;
    private int atkUpStar, armorUpStar, IASUpStar, ICDUpStar;
    private int IncreaseArmor, IncreaseAtk;
    private int totalAtk, totalArmor;
    private int percentHP, percentATK, percentARMOR, percentcrit, percentIAS, percentICD;
    private float critPlayer, hpPlayer;
    private float crrhpPlayer, crrcritPlayer;
    private float hpUplevel;
    private float hpUpStar, critUpStar;
    private float IncreaseHP;
    private float totalHP;
    /// <summary>
    /// Scratch reference to the item being summed in the stat pass; it is reassigned for each
    /// filled slot.
    /// </summary>
    private ItemController itemAll;
    public DialogItemController dialog;

    //Equip obj
    public SkeletonAnimation skeletonPlayer;
    /// <summary>
    /// Tutorial pointer; it is set only by TutorialFinish, and the tutorial step methods below
    /// dereference it.
    /// </summary>
    GameObject tu;

    // Use this for initialization
    void Start()
    {

        // Start at a tenth of full size and grow to full size over 0.25 s; the tutorial pointer is
        // placed only once the board has finished growing.
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).OnComplete(TutorialFinish);
        skeletonPlayer.initialSkinName = nameskinPlayer[GameManager.idPlayer];
        skeletonPlayer.Reset();
        // Slot visuals here come from the isUse flags in the bag, while the stat pass reads
        // GameManager.indexPosItem.
        for (int a = 0; a <DataController.ItemBags.Count; a++)
        {
            if (DataController.ItemBags[a].isUse == 1)
            {
                BG_item[DataController.ItemBags[a].typeOfItem].SetActive(true);
                BG_item[DataController.ItemBags[a].typeOfItem].GetComponent<ItemInUse>().SetInfo(DataController.ItemBags[a].ItemID);
            }
        }
        SetTextInfoPlayer();

    }
    /// <summary>
    /// The board shrinks back over 0.25 s before the object is destroyed in Delete.
    /// </summary>
    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }
    /// <summary>
    /// Parents the pointer to the first item button at z = -3, and gives TutorialController this
    /// object so the tutorial can call the step methods below.
    /// </summary>
    public void TutorialFinish()
    {
        if (GameManager.Tutorial == 5)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = btnItem1.transform;
            tu.transform.position = new Vector3(btnItem1.transform.position.x, btnItem1.transform.position.y, -3);
            tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            tu.GetComponent<TutorialController>().SystemEquipCon = gameObject;
        }
    }
    void Delete()
    {
        Destroy(this.gameObject);
    }
    /// <summary>
    /// Records the item id for slot type and refreshes the stats; the slot visual is set before the
    /// stats are recomputed.
    /// </summary>
    public void InstanceItemInUse(int id, int type)
    {
        BG_item[type].SetActive(true);
        BG_item[type].GetComponent<ItemInUse>().SetInfo(id);

        GameManager.indexPosItem[type] = id;
        SetTextInfoPlayer();
    }
    /// <summary>
    /// Here id indexes the DataController.ItemBags list directly, and -1 marks the slot as empty
    /// for the stat pass.
    /// </summary>
    public void InstanceItemClose(int id, int type)
    {
        BG_item[type].SetActive(false);
        DataController.ItemBags[id].isUse = 0;

        GameManager.indexPosItem[type] = -1;
        SetTextInfoPlayer();
    }
    /// <summary>
    /// Every accumulator is a field that persists between calls, so each is zeroed first; without
    /// this, each recompute would add onto the previous totals.
    /// </summary>
    private void SetTextInfoPlayer()
    {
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
        // Five equipment slots; a slot holding -1 contributes nothing.
        for (int a = 0; a < 5; a++)
        {
            if (GameManager.indexPosItem[a] != -1)
            {
                itemAll = DataController.GetListItemByID(GameManager.indexPosItem[a]);
                hpPlayer += itemAll.currentHP;
                attackPlayer += itemAll.currentATK;
                armorPlayer += itemAll.currentarmor;
                critPlayer += itemAll.currentCrit;
                IASPlayer += itemAll.currentIAS;
                ICDPlayer += itemAll.currentICD;
                //Up lvl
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
        // Base stats grow with hero level. For example, at level 3 with 500 HP from items, HP is
        // 500 + 2 * 190 + 2497 = 3377; attack adds 5 per level over 66, and armor adds 20 per
        // level over 100.
        crrhpPlayer = (int)hpPlayer + (GameManager.levelPlayer - 1) * 190 + 2497;
        crratkPlayer = attackPlayer + (GameManager.levelPlayer - 1) * 5 + 66;
        crrarmorPlayer = armorPlayer + (GameManager.levelPlayer - 1) * 20 + 100;
        // Crit gains +1 per hero level; percentcrit is added once, in the final stat below.
        crrcritPlayer = critPlayer + GameManager.levelPlayer;
        // IAS and ICD have flat bases of 100 and 200 and no per-level growth.
        crrIASPlayer = IASPlayer + 100;
        crrICDPlayer = ICDPlayer + 200;

        // Level and star bonuses from items are added after the base values, so the percentage
        // bonuses below apply to them too.
        totalHP = crrhpPlayer + hpUplevel + hpUpStar;
        totalArmor = crrarmorPlayer + armorUplevel + armorUpStar;
        totalAtk = crratkPlayer + atkUplevel + atkUpStar;

        // Attack and armor use integer division, which drops the fraction: 255 attack at 10% gives
        // 2550 / 100 = 25. HP is computed in float, then truncated.
        IncreaseArmor = totalArmor * percentARMOR / 100;
		IncreaseHP = (int)(totalHP * percentHP / 100f);
        IncreaseAtk = totalAtk * percentATK / 100;
        TexhMeshInfoPlayer[0].text = crrhpPlayer.ToString();
        TexhMeshInfoPlayer[1].text = crratkPlayer.ToString();
        TexhMeshInfoPlayer[2].text = crrarmorPlayer.ToString();
        TexhMeshInfoPlayer[3].text = crrIASPlayer.ToString();
        TexhMeshInfoPlayer[4].text = crrICDPlayer.ToString();
        TexhMeshInfoPlayer[5].text = crrcritPlayer.ToString();

        // Bonus labels show everything above the base value: the percentage increase plus the item
        // level and star bonuses.
        TexhMeshInfoPlayer[6].text = "(+" + (IncreaseHP + hpUplevel + hpUpStar) + ")";
        TexhMeshInfoPlayer[7].text = "(+" + (IncreaseAtk + atkUplevel + atkUpStar) + ")";
        TexhMeshInfoPlayer[8].text = "(+" + (IncreaseArmor + armorUplevel + armorUpStar) + ")";
        // The IAS bonus text also adds the current value of talent 4 in tree 1;
        // GameManager.IASPlayer below does not include that term.
        TexhMeshInfoPlayer[9].text = "(+" + (percentIAS + IASUpStar + GameManager.InfoTalent1[4][GameManager.levelTalent1[4]]) + ")";
        TexhMeshInfoPlayer[10].text = "(+" + (percentICD + ICDUpStar) + ")";
        TexhMeshInfoPlayer[11].text = "(+" + (percentcrit + critUpStar) + ")";

        // These GameManager values are the totals handed to the rest of the game: base plus item
        // bonuses plus percentage increase.
        GameManager.HpPlayer = totalHP + IncreaseHP;
        GameManager.ArmorPlayer = totalArmor + IncreaseArmor;
        GameManager.DamagePlayer = totalAtk + IncreaseAtk;
        GameManager.IASPlayer = crrIASPlayer + IASUpStar + percentIAS;
        GameManager.ICDPlayer = crrICDPlayer + ICDUpStar + percentICD;
        GameManager.CritPlayer = crrcritPlayer + critUpStar + percentcrit;
    }
    /// <summary>
    /// Percentages come from talent tables indexed by each talent's current level: tree 1 slots 0,
    /// 5 and 6 give attack, ICD and crit, and tree 2 slots 0 and 6 give HP and armor.
    /// </summary>
    void SetPerCent()
    {
        // The cast truncates any fractional table value.
        percentATK = (int)GameManager.InfoTalent1[0][GameManager.levelTalent1[0]];
        percentHP = (int)GameManager.InfoTalent2[0][GameManager.levelTalent2[0]];

        percentcrit = (int)GameManager.InfoTalent1[6][GameManager.levelTalent1[6]];
        percentARMOR = (int)GameManager.InfoTalent2[6][GameManager.levelTalent2[6]];
        percentICD = (int)GameManager.InfoTalent1[5][GameManager.levelTalent1[5]];

        // Hero-specific bonuses are added onto the talent values. percentIAS is only added to
        // here, so it relies on the caller having zeroed it. Hero 0 has no case and gets no bonus;
        // hero 4 with a 5% attack talent ends at 15%.
        switch (GameManager.idPlayer)
        {
            case 1:
                percentHP += 20;
                percentICD += 10;
                break;
            case 2:
                percentIAS += 10;
                percentICD += 20;
                break;
            case 3:
                percentcrit += 5;
                percentIAS += 10;
                break;
            case 4:
                percentATK += 10;
                percentHP += 20;
                break;
            case 5:
                percentATK += 10;
                percentARMOR += 10;
                break;
            case 6:
                percentHP += 30;
                percentARMOR += 10;
                break;
            case 7:
                percentATK += 15;
                percentcrit += 5;
                break;
            case 8:
                percentATK += 25;
                percentARMOR += 10;
                break;
        }
        
    }
    //TUtorial
    public void OnclickItemTutorial()
    {
        // Step 1 of the tutorial: open the first item's info, then point at the equip button. Each
        // later pair repeats this for the next item button.
        btnItem1.GetComponent<InfoItemController>().OnclickItem();
        tu.transform.position = btnEquip.position;
    }
    /// <summary>
    /// Equips through the dialog, then points the tutorial pointer at the next item button.
    /// </summary>
    public void EquipItemTutorial()
    {
        dialog.OnclickEquip();
        tu.transform.position = btnItem2.transform.position;
    }
    //2
    public void OnclickItemTutorial1()
    {
        btnItem2.GetComponent<InfoItemController>().OnclickItem();
        tu.transform.position = btnEquip.position;
    }
    public void EquipItemTutorial1()
    {
        dialog.OnclickEquip();
        tu.transform.position = btnItem3.transform.position;
    }
    //3
    public void OnclickItemTutorial2()
    {
        btnItem3.GetComponent<InfoItemController>().OnclickItem();
        tu.transform.position = btnEquip.position;
    }
    public void EquipItemTutorial2()
    {
        dialog.OnclickEquip();
        tu.transform.position = btnItem4.transform.position;
    }
    //4
    public void OnclickItemTutorial3()
    {
        btnItem4.GetComponent<InfoItemController>().OnclickItem();
        tu.transform.position = btnEquip.position;
    }
    public void EquipItemTutorial3()
    {
        dialog.OnclickEquip();
        tu.transform.position = btnItem5.transform.position;
    }
    //5
    public void OnclickItemTutorial4()
    {
        btnItem5.GetComponent<InfoItemController>().OnclickItem();
        tu.transform.position = btnEquip.position;
    }
    public void EquipItemTutorial4()
    {
        // After the fifth item is equipped, the pointer moves to the close button.
        dialog.OnclickEquip();
        tu.transform.position = btnClose.position;
    }

    /// <summary>
    /// Targets for the tutorial pointer, visited in order from item 1 to item 5, with the equip
    /// button between each one and the close button last.
    /// </summary>
    public GameObject btnItem1, btnItem2, btnItem3, btnItem4, btnItem5;
    public Transform btnEquip, btnClose;
}
