/*
 * Sells VIP through InappController. BuySuccess then turns VIP on, makes sure key_Player[6] is
 * unlocked, adds stone, gem and coin, hides the VIP button on the map and removes this panel.
 */
using UnityEngine;
using DG;
using DG.Tweening;
public class VIPController : MonoBehaviour
{
    public GameObject cameraSelectMapCon;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void OnclickBuyVIP()
    {
        InappController.Buy(InappController.item_Vip);
    }
    void OnclickRestore()
    {
        InappController.RestorePurchases();
    }
    public void BuySuccess()
    {
        GameManager.isVip = true;
        // Changes the value only when it is -1; any other value is kept.
        if (GameManager.key_Player[6] == -1)
        {
            GameManager.key_Player[6] = 0;
        }
        // The rewards are added on each call, so calling BuySuccess twice grants them twice.
        GameManager.totalStone += 500;
        GameManager.totalGem += 200;
        GameManager.totalCoin +=50000;
        cameraSelectMapCon.GetComponent<CameraSelectMapController>().HiddenBtnVIP();
        Destroy(gameObject);
    }

    void OnclickClose()
    {
        Destroy(gameObject);
    }
}
