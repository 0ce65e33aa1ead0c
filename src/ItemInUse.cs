/*
 * Shows one item record in a slot. SetInfo looks the record up by id through DataController, keeps
 * it with its id, level and type, then has SetImage draw the upgrade label, sprite and stars. The
 * click handler opens the shared Dialog, sets its typeClick to 1 and asks it for this slot's
 * ItemID. The dialog therefore gets whatever ItemID holds at click time, which is the looked-up id
 * only after SetInfo has run.
 */
using UnityEngine;

public class ItemInUse : MonoBehaviour {

    public int ItemID;
    public int levelID;
    public int typeOfItem;
    /// <summary>
    /// Record from the last SetInfo; SetImage reads levelUpgrade and stars from it, so it must be
    /// set first.
    /// </summary>
    private ItemController Items;
    public tk2dSprite spriteItem;
    public tk2dTextMesh textMeshLevelUpgrade;
    /// <summary>
    /// Needs at least three star objects, used as indices 0 to 2.
    /// </summary>
    public GameObject[] starsAll;
    public GameObject Dialog;

    public void SetInfo(int id)
    {
        Items = DataController.GetListItemByID(id);
        ItemID = Items.ItemID;
        levelID = Items.levelID;
        typeOfItem = Items.typeOfItem;
        SetImage();
    }

    private void OnclickMyseft()
    {
        Dialog.SetActive(true);
        // typeClick is assigned before GetInfoItem is called, so it is already in place when the
        // dialog loads the item.
        Dialog.GetComponent<DialogItemController>().typeClick = 1;
        Dialog.GetComponent<DialogItemController>().GetInfoItem(ItemID);
    }

    private void SetImage()
    {
        // A levelUpgrade of 3 shows "+3"; zero or a negative value hides the label.
        if (Items.levelUpgrade > 0)
        {
            textMeshLevelUpgrade.gameObject.SetActive(true);
            textMeshLevelUpgrade.text = "+" + Items.levelUpgrade;
            // Commit rebuilds the tk2d text mesh so the new text appears.
            textMeshLevelUpgrade.Commit();
        }
        else
        {
            textMeshLevelUpgrade.gameObject.SetActive(false);
        }
        // typeOfItem picks the sprite-name array, and levelID indexes into it. Any other type
        // keeps the previous sprite, and a levelID past the array's end throws.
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

        // Each case sets all three objects, so stars left from an earlier item are switched off. A
        // star count of 0 or above 3 leaves the row as it was.
        switch(Items.stars){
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
