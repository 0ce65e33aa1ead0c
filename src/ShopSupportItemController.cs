/*
 * Sells four support packs and keeps a marker on the tapped pack. Each pack has a fixed price in
 * coin or gem and a fixed reward. A purchase spends the currency, adds the spend to
 * progressMision[15] for coin or [16] for gem, and grants the reward. When funds fall short, it
 * calls the coin or gem text colour change on the menu shop controller.
 */
using UnityEngine;

public class ShopSupportItemController : MonoBehaviour {
    public GameObject[] systemItem;
    public GameObject selected;

    int idsupportItem;
    public ShopController _shopController;
    void OnEnable()
    {
        // Enabling the panel always resets the selection to pack 0 and moves the marker there.
        idsupportItem = 0;
        OnTapSupportItem();
    }
    void OnclickSupportItem(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        idsupportItem = uiitem.gameObject.GetComponent<IndexController>().index;
        OnTapSupportItem();
    }
    public void OnTapSupportItem()
    {
        AudioController.Instance.SoundBtnAll();
        selected.transform.parent = systemItem[idsupportItem].transform;
        selected.transform.localScale = Vector3.one;
        selected.transform.localPosition = Vector3.zero;
    }
    void OnclickBuySupportItem()
    {
        AudioController.Instance.SoundBtnAll();
        // Pack 0 costs 100000 coin for 100 stone. Pack 1 costs 150000 coin for 30 of
        // numberItems[1]. Pack 2 costs 200 gem for 10 of numberItems[0]. Pack 3 costs 120 gem for
        // 15 of numberItems[2]. Any other index does nothing.
        switch (idsupportItem)
        {
            case 0:
                if(GameManager.totalCoin >= 100000)
                {
                    GameManager.totalCoin -= 100000;
                    GameManager.progressMision[15] += 100000;
                    GameManager.totalStone += 100;
                }
                else
                {
                    _shopController.MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                }
                break;
            case 1:
                if (GameManager.totalCoin >= 150000)
                {
                    GameManager.totalCoin -= 150000;
                    GameManager.progressMision[15] += 150000;
                    GameManager.numberItems[1] += 30;
                }
                else
                {
                    _shopController.MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                }
                break;
            case 2:
                if (GameManager.totalGem >= 200)
                {
                    GameManager.totalGem -= 200;
                    GameManager.progressMision[16] += 200;
                    GameManager.numberItems[0] += 10;
                }
                else
                {
                    _shopController.MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
                }
                break;
            case 3:
                if (GameManager.totalGem >= 120)
                {
                    GameManager.totalGem -= 120;
                    GameManager.progressMision[16] += 120;
                    GameManager.numberItems[2] += 15;
                }
                else
                {
                    _shopController.MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
                }
                break;
        }
    }
}
