/*
 * Sells equipment items by index and shows the stats of the item tapped. priceItem and nameItem
 * each hold 40 entries in eight sets of five, where the first item of a set costs twice each of
 * the other four. Indices below 20 are paid in coin and the rest in gem. Buying an item the first
 * time marks it owned, and buying it again adds 5 to its craft count. After each purchase the
 * manhghep markers are refreshed, and a failed one calls the coin or gem text colour change on the
 * menu shop controller.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class ShopItemController : MonoBehaviour {
    int idItem;
    private int[] priceItem = { 25000, 12500, 12500, 12500, 12500, 50000, 25000, 25000, 25000, 25000, 150000, 75000, 75000, 75000, 75000, 350000, 175000, 175000, 175000, 175000, 200, 100, 100, 100, 100, 300, 150, 150, 150, 150, 500, 250, 250, 250, 250, 700, 350, 350, 350, 350 };
    private string[] nameItem = { "Copper Blade", "Copper Armor", "Copper Shoes", "Copper Flag", "Amulet", "Star Blade", "Star Armor", "Star Shoes", "Star Flag", "Staff", "Samurai Blade", "Samurai Armor", "Samurai Pants", "Samurai Flag", "Fang Necklace", "Monkey King Stick", "Monkey King Armor", "Monkey King Pants", "Monkey King Flag", "Iron Bracelet"  , "Ninja Turtle Blade", "Ninja Turtle Armor", "Ninja Turtle Pants", "Ninja Turtle Flag", "Mask",
        "Panda Blade", "Panda Armor", "Panda Pants", "Panda Flag", "Bow Ties","Superman Stick", "Superman Armor", "Superman Pants", "Superman Flag", "Egg Chain",
        "Iron Man Stick", "Iron Man Armor", "Iron Man Pants", "Iron Man Flag", "Arc Reactor"};
    public GameObject[] manhghep;
    public GameObject[] systemItem;
    public GameObject selected;
    public tk2dTextMesh textMeshnameItem;
    public tk2dTextMesh[] textMeshBase;
    public tk2dTextMesh[] textMeshNumber;

    /// <summary>
    /// Holds the data of the item whose stats are on display.
    /// </summary>
    private ItemController Items;
    public ShopController _shopController;
    /// <summary>
    /// Each time the panel is enabled, the selection goes back to item 0 and its marker, ownership
    /// markers and stats are shown again.
    /// </summary>
    void OnEnable()
    {
        idItem = 0;
        OnTapItem();
        checkManhGhep();
        checkInfoItem(0);
    }
    void OnclickItem(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        idItem = uiitem.gameObject.GetComponent<IndexController>().index;
        OnTapItem();
        checkInfoItem(idItem);
    }
    public void OnTapItem()
    {
        AudioController.Instance.SoundBtnAll();
        // Reparents the marker under the selected tile, then resets local scale and position so it
        // sits at the tile's origin at unit size.
        selected.transform.parent = systemItem[idItem].transform;
        selected.transform.localScale = Vector3.one;
        selected.transform.localPosition = Vector3.zero;
    }
    void OnclickBuyItem()
    {
        AudioController.Instance.SoundBtnAll();
        // Buying idItem 5, Star Blade, costs 50000 coin and adds 50000 to progressMision[15].
        // Buying idItem 20 costs 200 gem and counts toward progressMision[16].
        if(idItem < 20)
        {
            if(GameManager.totalCoin >= priceItem[idItem])
            {
                GameManager.totalCoin -= priceItem[idItem];
                GameManager.progressMision[15] += priceItem[idItem];
                // An IdItem of -1 means not owned, and 0 marks it owned. An item already owned
                // gets 5 more in numberCraft instead.
                if (GameManager.IdItem[idItem] == -1) //chua mua
                {
                    GameManager.IdItem[idItem] = 0;
                }
                else
                {
                    GameManager.numberCraft[idItem] += 5;
                }
                checkManhGhep();
            }
            else
            {
                _shopController.MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
            }
        }
        else
        {
            if(GameManager.totalGem >= priceItem[idItem])
            {
                GameManager.totalGem -= priceItem[idItem];
                GameManager.progressMision[16] += priceItem[idItem];
                if (GameManager.IdItem[idItem] == -1) //chua mua
                {
                    GameManager.IdItem[idItem] = 0;
                }
                else
                {
                    GameManager.numberCraft[idItem] += 5;
                }
                checkManhGhep();
            }
            else
            {
                _shopController.MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
            }
        }
    }
    void checkManhGhep()
    {
        // Loops over systemItem.Length, so manhghep and GameManager.IdItem need at least that many
        // entries. Each marker is shown only for an owned item.
        for(int i = 0; i < systemItem.Length; i++)
        {
            if(GameManager.IdItem[i] == -1)
            {
                manhghep[i].SetActive(false);
            }
            else
            {
                manhghep[i].SetActive(true);
            }
        }
    }
    void checkInfoItem(int id) {
        // Shows the given id, not necessarily the selected one.
        Items = DataController.GetListItemByID(id);
        textMeshnameItem.text = nameItem[id];
        textMeshnameItem.Commit();
        // Types 0 and 4 show Atk and Crit, 1 shows Armor and HP, 2 shows Armor and IAS, and 3
        // shows HP and ICD. Crit, IAS and ICD get a % suffix. Any other type keeps the previous
        // labels, which are still committed.
        switch (Items.typeOfItem) {
            case 0:
                textMeshBase[0].text = "Base Atk:";
                textMeshBase[1].text = "Base Crit:";
                textMeshNumber[0].text = "+ " + Items.currentATK.ToString();
                textMeshNumber[1].text = "+ " + Items.currentCrit.ToString() + "%";
                break;
            case 1:
                textMeshBase[0].text = "Base Armor:";
                textMeshBase[1].text = "Base HP:";
                textMeshNumber[0].text = "+ " + Items.currentarmor.ToString();
                textMeshNumber[1].text = "+ " + Items.currentHP.ToString();
                break;
            case 2:
                textMeshBase[0].text = "Base Armor:";
                textMeshBase[1].text = "Base IAS:";
                textMeshNumber[0].text = "+ " + Items.currentarmor.ToString();
                textMeshNumber[1].text = "+ " + Items.currentIAS.ToString() + "%";
                break;
            case 3:
                textMeshBase[0].text = "Base HP:";
                textMeshBase[1].text = "Base ICD:";
                textMeshNumber[0].text = "+ " + Items.currentHP.ToString();
                textMeshNumber[1].text = "+ " + Items.currentICD.ToString() + "%";
                break;
            case 4:
                textMeshBase[0].text = "Base Atk:";
                textMeshBase[1].text = "Base Crit:";
                textMeshNumber[0].text = "+ " + Items.currentATK.ToString();
                textMeshNumber[1].text = "+ " + Items.currentCrit.ToString() + "%";
                break;
        }
        textMeshBase[0].Commit();
        textMeshBase[1].Commit();

        textMeshNumber[0].Commit();
        textMeshNumber[1].Commit();
    }
}
