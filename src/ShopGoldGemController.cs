/*
 * Sends the in-app purchase for the gold or gem pack picked by a button's IndexController index.
 * Indices 0 to 4 map to packs in ascending size, and any other index buys nothing.
 */
using UnityEngine;

public class ShopGoldGemController : MonoBehaviour {
    void OnclickBuyCoin(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        // The pack amount is part of each product identifier string, from the smallest pack at 0
        // to the largest at 4.
        switch (uiitem.gameObject.GetComponent<IndexController>().index)
        {
            case 0:
                InappController.Buy("com.welritec.sword.warrior.70000golds");
                break;
            case 1:
                InappController.Buy("com.welritec.sword.warrior.400000golds");
                break;
            case 2:
                InappController.Buy("com.welritec.sword.warrior.900000golds");
                break;
            case 3:
                InappController.Buy("com.welritec.sword.warrior.2100000golds");
                break;
            case 4:
                InappController.Buy("com.welritec.sword.warrior.4500000golds");
                break;
        }
    }


    /// <summary>
    /// Same layout as the coin handler, for the five diamond packs.
    /// </summary>
    void OnclickBuyGem(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        switch (uiitem.gameObject.GetComponent<IndexController>().index)
        {
            case 0:
                InappController.Buy("com.welritec.sword.warrior.100diamonds");
                break;
            case 1:
                InappController.Buy("com.welritec.sword.warrior.600diamonds");
                break;
            case 2:
                InappController.Buy("com.welritec.sword.warrior.1300diamonds");
                break;
            case 3:
                InappController.Buy("com.welritec.sword.warrior.2800diamonds");
                break;
            case 4:
                InappController.Buy("com.welritec.sword.warrior.6000diamonds");
                break;
        }        
    }
}
