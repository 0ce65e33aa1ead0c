/*
 * Sells units, plays a preview attack when one is tapped and moves the selection marker onto it.
 * Units 0 to 2 are priced in coin and the rest in gem. A purchase sets levelUnit to 1 and counts
 * the spend toward progressMision[15] or [16]. The buy button and price stay visible only while a
 * unit's level is 0.
 */
using UnityEngine;

public class ShopUnitController : MonoBehaviour {
    /// <summary>
    /// Unit 0 costs nothing, so any non-negative coin balance is enough to buy it. Unit 5, for
    /// example, costs 400 gem.
    /// </summary>
    int[] numberPriceUnit = { 0, 70000, 150000, 200, 300, 400, 600, 800 };
    public GameObject[] AllUnit;
    public GameObject[] systemUnit;
    public GameObject[] priceUnit;
    public GameObject[] btnBuyUnit;
    public GameObject SelectUnit;
    void Start()
    {
        checkTextMeshUnit();
    }
    void OnclickUnit(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        AllUnit[id].GetComponent<AllAnimShopController>().ShowAttack();
        SelectUnit.transform.position = systemUnit[id].transform.position;
    }
    void OnclickBuyUnit(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        if(id < 3)
        {
            if(GameManager.totalCoin >= numberPriceUnit[id])
            {
                GameManager.totalCoin -= numberPriceUnit[id];
                GameManager.progressMision[15] += numberPriceUnit[id];
                GameManager.levelUnit[id] = 1;
            }
            
        }
        else
        {
            if(GameManager.totalGem >= numberPriceUnit[id])
            {
                GameManager.totalGem -= numberPriceUnit[id];
                GameManager.progressMision[16] += numberPriceUnit[id];
                GameManager.levelUnit[id] = 1;
            }
        }
        // Refreshes the buttons whether or not the purchase went through. A failed purchase leaves
        // them as they were.
        checkTextMeshUnit();
    }
    void checkTextMeshUnit()
    {
        // Loops over btnBuyUnit.Length, so priceUnit and GameManager.levelUnit need at least that
        // many entries.
        for(int i = 0; i < btnBuyUnit.Length; i++)
        {
            if(GameManager.levelUnit[i] == 0)
            {
                btnBuyUnit[i].SetActive(true);
                priceUnit[i].SetActive(true);
            }
            else
            {
                btnBuyUnit[i].SetActive(false);
                priceUnit[i].SetActive(false);
            }
        }
    }
}
