/*
 * Shows one item in an upgrade or craft view, in two modes. SetData shows the record as stored;
 * SetDataNext shows it with one more star, capped at three. Both look the record up by id through
 * DataController and copy id, level, type and upgrade level into fields. They then call SetImage
 * for the label and sprite, and SetStars for the star row. SetImage reads only those copied
 * fields, so it can be called again after changing the public levelID or typeOfItem.
 */
using UnityEngine;

public class ItemUpgradeAndCraft : MonoBehaviour {

    public int ItemID;
    public int levelID;
    public int typeOfItem;
    /// <summary>
    /// Private copy, so only SetData and SetDataNext change the "+N" label value.
    /// </summary>
    private int levelUpgrade;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshLevelUpgrade;
    /// <summary>
    /// Last record looked up; only its stars are read afterwards, within the same call.
    /// </summary>
    private ItemController Items;
    public GameObject[] starsAll;

    public void SetData(int id)
    {
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        levelUpgrade = Items.levelUpgrade;
        SetImage();
        SetStars(Items.stars);
    }

    public void SetDataNext(int id)
    {
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        levelUpgrade = Items.levelUpgrade;
        SetImage();
        // Preview of the next star: 2 stars shows 3, 3 or more shows 3, and 0 shows 1.
        if (Items.stars < 3)
        {
            SetStars(Items.stars + 1);
        }
        else
        {
            SetStars(3);
        }
    }

    public void SetImage()
    {
        // Same rule as the in-use slot: above zero shows "+N", otherwise the label is hidden.
        if (levelUpgrade > 0)
        {
            textMeshLevelUpgrade.gameObject.SetActive(true);
            textMeshLevelUpgrade.text = "+" + levelUpgrade;
            textMeshLevelUpgrade.Commit();
        }
        else
        {
            textMeshLevelUpgrade.gameObject.SetActive(false);
        }
        // typeOfItem 0 to 4 selects the name array and levelID indexes it. Other types keep the
        // old sprite, and an out-of-range levelID throws.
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
    }

    private void SetStars(int stars)
    {
        // Only 1, 2 and 3 change the row. Each case sets all three objects, so a preview drawn
        // after a higher count turns the extra stars off.
        switch (stars)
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
}
