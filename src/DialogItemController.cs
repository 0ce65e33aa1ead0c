/*
 * Shows a detail dialog for one inventory item and lets the player equip or unequip it.
 * GetInfoItem is the entry point: it fetches the item record from DataController, copies its stats
 * into public fields, keeps the record in Items, then runs SetImage, SetBtn and SetTextMesh. Those
 * three read the copied fields and the cached record, so they only work after GetInfoItem has run.
 * The equip handlers set the item's isUse flag in DataController.ItemBags, hand the slot change to
 * systemEquip, and then hide the dialog.
 */
using UnityEngine;

public class DialogItemController : MonoBehaviour
{
    public int ItemID;
    public int levelID;
    public int typeOfItem;
    /// <summary>
    /// Not assigned in this class; it must be set before GetInfoItem because SetBtn reads it there.
    /// </summary>
    public int typeClick;
    public int attack;
    public int armor;
    public int levelUpgrade;
    public float hp;
    public float crit;
    public tk2dSprite spriteItem;
    /// <summary>
    /// Record fetched by GetInfoItem; SetTextMesh reads its per-level and star bonuses and SetImage
    /// its star count, none of which are copied into fields.
    /// </summary>
    ItemController Items;
    public SystemEquipController systemEquip;

    public GameObject BtnEquip;
    public GameObject BtnUnEquip;

    public GameObject[] starsAll;

    public tk2dTextMesh textMeshnameItem;
    public tk2dTextMesh textMeshLevelUpgrade;
    public tk2dTextMesh[] textMeshBase;//tên thuộc tính cơ bản
    public tk2dTextMesh[] textMeshNumber;//số lượng thuộc tính cơ bản
    /// <summary>
    /// Forty display names indexed by ItemID, in rows of five per set; an ItemID outside 0–39 makes
    /// SetTextMesh throw IndexOutOfRangeException.
    /// </summary>
    string[] nameItem = { "Copper Blade", "Copper Armor", "Copper Shoes", "Copper Flag", "Amulet",
        "Star Blade", "Star Armor", "Star Shoes", "Star Flag", "Staff",
        "Samurai Blade", "Samurai Armor", "Samurai Pants", "Samurai Flag", "Fang Necklace", 
        "Monkey King Stick", "Monkey King Armor", "Monkey King Pants", "Monkey King Flag", "Iron Bracelet",
        "Ninja Turtle Blade", "Ninja Turtle Armor", "Ninja Turtle Pants", "Ninja Turtle Flag", "Mask",
        "Panda Blade", "Panda Armor", "Panda Pants", "Panda Flag", "Bow Ties",
    "Superman Stick", "Superman Armor", "Superman Pants", "Superman Flag", "Egg Chain",
        "Iron Man Stick", "Iron Man Armor", "Iron Man Pants", "Iron Man Flag", "Arc Reactor"
    };
    public void GetInfoItem(int id)
    {
        Items = DataController.GetListItemByID(id);

        // The fields are copied before the Set calls below, which read levelID, typeOfItem,
        // levelUpgrade and typeClick rather than the record.
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        hp = Items.currentHP;
        attack = Items.currentATK;
        armor = Items.currentarmor;
        crit = Items.currentCrit;
        levelUpgrade = Items.levelUpgrade;
        SetImage();
        SetBtn();
        SetTextMesh();
    }
    private void SetTextMesh()
    {
        // Each tk2d text mesh is committed after its text changes so the new text is applied to
        // the mesh.
        textMeshnameItem.text = nameItem[ItemID];
        textMeshnameItem.Commit();
        // Picks the five label and value pairs by slot type: rows 0–1 are base stats, row 2 the
        // per-level bonus, rows 3–4 the star bonuses. Types 0 and 4 show the same attack and crit
        // rows, and a type outside 0–4 leaves the previous texts in place.
        switch (typeOfItem)
        {
            //hiển thị tên tương ứng khi kích vào zoom của vật phẩm
            case 0:
                textMeshBase[0].text = "Base Atk:";
                textMeshBase[1].text = "Base Crit:";
                textMeshBase[2].text = "Atk Up:";
                textMeshBase[3].text = "Atk Star:";
                textMeshBase[4].text = "Crit Star:";

                // Example: currentATK 25 gives "+ 25"; percentage stats append %, so currentCrit 5
                // shows "+ 5%".
                textMeshNumber[0].text = "+ " + Items.currentATK.ToString();
                textMeshNumber[1].text = "+ " + Items.currentCrit.ToString() + "%";

                textMeshNumber[2].text = "+ " + Items.ATKlv.ToString();
                textMeshNumber[3].text = "+ " + Items.ATKStar.ToString();
                textMeshNumber[4].text = "+ " + Items.CritStar.ToString() + "%";
                break;
            case 1:
                textMeshBase[0].text = "Base Armor:";
                textMeshBase[1].text = "Base HP:";
                textMeshBase[2].text = "Armor Up:";
                textMeshBase[3].text = "Armor Star:";
                textMeshBase[4].text = "HP Star:";

                textMeshNumber[0].text = "+ " + Items.currentarmor.ToString();
                textMeshNumber[1].text = "+ " + Items.currentHP.ToString();

                textMeshNumber[2].text = "+ " + Items.armorlv.ToString();
                textMeshNumber[3].text = "+ " + Items.armorStar.ToString();
                textMeshNumber[4].text = "+ " + Items.HPStar.ToString();

                break;
            case 2:
                textMeshBase[0].text = "Base Armor:";
                textMeshBase[1].text = "Base IAS:";
                textMeshBase[2].text = "Armor Up:";
                textMeshBase[3].text = "Armor Star:";
                textMeshBase[4].text = "IAS Star:";

                textMeshNumber[0].text = "+ " + Items.currentarmor.ToString();
                textMeshNumber[1].text = "+ " + Items.currentIAS.ToString() + "%";

                textMeshNumber[2].text = "+ " + Items.armorlv.ToString();
                textMeshNumber[3].text = "+ " + Items.armorStar.ToString();
                textMeshNumber[4].text = "+ " + Items.IASStar.ToString() + "%";
                break;
            case 3:
                textMeshBase[0].text = "Base HP:";
                textMeshBase[1].text = "Base ICD:";
                textMeshBase[2].text = "HP Up:";
                textMeshBase[3].text = "HP Star:";
                textMeshBase[4].text = "ICD Star:";

                textMeshNumber[0].text = "+ " + Items.currentHP.ToString();
                textMeshNumber[1].text = "+ " + Items.currentICD.ToString() + "%";

                textMeshNumber[2].text = "+ " + Items.HPlv.ToString();
                textMeshNumber[3].text = "+ " + Items.HPStar.ToString();
                textMeshNumber[4].text = "+ " + Items.ICDStar.ToString() + "%";
                break;
            case 4:
                textMeshBase[0].text = "Base Atk:";
                textMeshBase[1].text = "Base Crit:";
                textMeshBase[2].text = "Atk Up:";
                textMeshBase[3].text = "Atk Star:";
                textMeshBase[4].text = "Crit Star:";

                textMeshNumber[0].text = "+ " + Items.currentATK.ToString();
                textMeshNumber[1].text = "+ " + Items.currentCrit.ToString() + "%";

                textMeshNumber[2].text = "+ " + Items.ATKlv.ToString();
                textMeshNumber[3].text = "+ " + Items.ATKStar.ToString();
                textMeshNumber[4].text = "+ " + Items.CritStar.ToString() + "%";
                break;
        }
        // Both arrays need at least five entries; all five pairs are committed even when the
        // switch matched no case.
        for (int i = 0; i < 5; i++)
        {
            textMeshBase[i].Commit();
            textMeshNumber[i].Commit();
        }
    }

    private void SetBtn()
    {
        // 0 shows Equip and hides Unequip, 1 does the reverse; any other value leaves both buttons
        // as they were.
        switch (typeClick)
        {
            case 0:
                BtnEquip.SetActive(true);
                BtnUnEquip.SetActive(false);
                break;
            case 1:
                BtnEquip.SetActive(false);
                BtnUnEquip.SetActive(true);
                break;
        }
    }

    public void SetImage()
    {
        // levelID indexes the sprite-name array for the item's slot type, so it must be within
        // that array's length; a type outside 0–4 keeps the current sprite.
        switch (typeOfItem)
        {
            case 0:
                spriteItem.SetSprite(GameManager.namespriteWeapon[levelID]);
                break;
            case 1:
                spriteItem.SetSprite(GameManager.namespriteArmor[levelID]);
                break;
            case 2:
                spriteItem.SetSprite(GameManager.namespriteLeg[levelID]);
                break;
            case 3:
                spriteItem.SetSprite(GameManager.namespriteFlag[levelID]);
                break;
            case 4:
                spriteItem.SetSprite(GameManager.namespriteHead[levelID]);
                break;
        }
        // The upgrade badge reads "+3" for levelUpgrade 3 and is hidden at 0 or below.
        if (levelUpgrade > 0)
        {
            textMeshLevelUpgrade.gameObject.SetActive(true);
            textMeshLevelUpgrade.text = "+" + levelUpgrade.ToString();
            textMeshLevelUpgrade.Commit();
        }
        else
        {
            textMeshLevelUpgrade.gameObject.SetActive(false);
        }

        // Items.stars of 1–3 turns on that many of the first three star objects; any other count,
        // including 0, leaves them as the previous item left them. This reads the cached record,
        // so calling SetImage before GetInfoItem has set Items throws NullReferenceException.
        switch (Items.stars)
        {
            case 1:
                starsAll[0].SetActive(true);
                starsAll[1].SetActive(false);
                starsAll[2].SetActive(false);
                break;
            case 2:
                starsAll[0].SetActive(true);
                starsAll[1].SetActive(true);
                starsAll[2].SetActive(false);
                break;
            case 3:
                starsAll[0].SetActive(true);
                starsAll[1].SetActive(true);
                starsAll[2].SetActive(true);
                break;
        }

    }

    /// <summary>
    /// Hides the whole dialog object; both click handlers end here.
    /// </summary>
    void OnTap()
    {
        gameObject.SetActive(false);
    }
    public void OnclickEquip()
    {
        // indexPosItem holds, per slot type, -1 for an empty slot and otherwise a value passed to
        // InstanceItemClose the same way OnclickUnEquip passes an ItemID, so the item already in
        // the slot is closed before the new one is put in.
        if (GameManager.indexPosItem[typeOfItem] == -1)
        {
            // ItemBags is indexed by ItemID here, so list position and ItemID must coincide.
            DataController.ItemBags[ItemID].isUse = 1;
            systemEquip.InstanceItemInUse(ItemID, typeOfItem);
        }
        else
        {
            systemEquip.InstanceItemClose(GameManager.indexPosItem[typeOfItem], typeOfItem);
            DataController.ItemBags[ItemID].isUse = 1;
            systemEquip.InstanceItemInUse(ItemID, typeOfItem);
        }
        OnTap();
    }

    void OnclickUnEquip()
    {
        // Unlike OnclickEquip, this method does not change the item's isUse flag itself.
        systemEquip.InstanceItemClose(ItemID, typeOfItem);
        OnTap();
    }
}
