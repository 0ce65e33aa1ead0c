/*
 * Runs the character shop board: it grows the board in, opens the saved tab, and lets the player
 * buy, pick, preview and flip character cards, paying from the coin and gem totals held in
 * GameManager. tk2d buttons pass their IndexController index to the click handlers, which change
 * GameManager state and then refresh the BUY/PICK labels. The card flip spans several handlers and
 * tween callbacks that share indexCharacter (the card showing its item face, or -1) and indexOld
 * (the card being turned back). Closing resets the saved tab, shrinks the board, then destroys
 * this object.
 */
using UnityEngine;
using DG.Tweening;

public class ShopController : MonoBehaviour {
    public GameObject board;
    public GameObject[] BtnOn;
    public GameObject[] btnOFF;
    public GameObject[] systemShop;
    public GameObject[] AllPlayer;
    public GameObject[] systemCharacter;
    public GameObject[] pricePlayer;
    public GameObject[] PL;
    public GameObject[] itemPlayer;
    public GameObject[] btnBuy;
    public GameObject SelectPlayer;
    public GameObject MenuShopCon;
    public tk2dTextMesh[] textMeshBuyPlayer;
    /// <summary>
    /// Prices by character id. Ids 0 to 2 are paid in coin and ids 3 and up in gem, so id 1 costs
    /// 10000 coin and id 4 costs 200 gem.
    /// </summary>
    private int[] numberPricePlayer = { 0, 10000, 100000, 130, 200, 400, 800, 1200, 2000 };
    private int indexCharacter = -1;
    /// <summary>
    /// Scales the board from 0.1 to full size over 0.25 s, refreshes the character buttons, then
    /// shows the tab stored in GameManager.indexShop.
    /// </summary>
    void Start () {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        checkTextMeshPlayer();
        ClickBtnShop(GameManager.indexShop);
	}
    /// <summary>
    /// A key_Player value of -1 shows "BUY" with its price, and any other value shows "PICK"
    /// without one. The button of the character in GameManager.idPlayer is hidden, so the one in
    /// use can't be picked again. Commit applies the changed text to the mesh.
    /// </summary>
    void checkTextMeshPlayer() {
        for(int i = 0; i < textMeshBuyPlayer.Length; i++)
        {
            if(GameManager.key_Player[i] == -1)
            {
                textMeshBuyPlayer[i].text = "BUY";
                pricePlayer[i].SetActive(true);
            }
            else
            {
                textMeshBuyPlayer[i].text = "PICK";
                pricePlayer[i].SetActive(false);
            }
            if(i == GameManager.idPlayer)
            {
                btnBuy[i].SetActive(false);
            }
            else
            {
                btnBuy[i].SetActive(true);
            }
            textMeshBuyPlayer[i].Commit();
        }
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        GameManager.indexShop = 0;
        // Delete runs only when the shrink tween completes, so the board is seen closing before
        // the object goes away.
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }
    void Delete()
    {
        Destroy(gameObject);
    }
    void OnclickbtnShop(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnTap();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        ClickBtnShop(id);
    }
    void ClickBtnShop(int id)
    {
        // Handles exactly five tabs. The matching tab gets its panel and "on" button and the
        // others get their "off" button, so an id outside 0 to 4 leaves every panel hidden.
        for (int i = 0; i < 5; i++)
        {
            if (i == id)
            {
                BtnOn[i].SetActive(true);
                systemShop[i].SetActive(true);
                btnOFF[i].SetActive(false);
            }
            else
            {
                btnOFF[i].SetActive(true);
                BtnOn[i].SetActive(false);
                systemShop[i].SetActive(false);
            }
        }
    }
    void OnclickBuyPlayer(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        // A character not owned yet is bought. One already owned is made the current character.
        if(GameManager.key_Player[id] == -1) //chua mua
        {
            if (id < 3)
            {
                // With 15000 coin, buying id 1 leaves 5000, adds 10000 to progressMision[15] and
                // marks the character owned. Too little coin changes nothing.
                if(GameManager.totalCoin >= numberPricePlayer[id])
                {
                    GameManager.totalCoin -= numberPricePlayer[id];
                    GameManager.progressMision[15] += numberPricePlayer[id];
                    GameManager.key_Player[id] = 0;//dung de check player
                    checkTextMeshPlayer();
                }
            }
            else
            {
                // Gem purchases count toward progressMision[16] instead of 15.
                if(GameManager.totalGem >= numberPricePlayer[id])
                {
                    GameManager.totalGem -= numberPricePlayer[id];
                    GameManager.progressMision[16] += numberPricePlayer[id];
                    GameManager.key_Player[id] = 0;
                    checkTextMeshPlayer();
                }
            }

        }
        else
        {
            // Sets the current character, then refreshes the buttons so its PICK button hides, and
            // updates the info text on the menu.
            GameManager.idPlayer = id;
            checkTextMeshPlayer();
            MenuShopCon.GetComponent<MenuShopController>().SetTextInfoPlayer();
        }
    }
    void OnclickCharacter(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        // Ids 0 to 5 share one attack animation. Ids 6 and 7 have their own, and every id above 7
        // uses the Ironman one.
        if (id < 6) //chua den gapanda
        {
            AllPlayer[id].GetComponent<AllAnimShopController>().ShowAttack();
        }
        else if (id == 6)
        {
            AllPlayer[id].GetComponent<AllAnimShopController>().ShowAttackPanda();
        }
        else if (id == 7)
        {
            AllPlayer[id].GetComponent<AllAnimShopController>().ShowAttackUltraman();
        }
        else
        {
            AllPlayer[id].GetComponent<AllAnimShopController>().ShowAttackIronman();
        }
        SelectPlayer.transform.position = systemCharacter[id].transform.position;
        // CheckQuay has to run before indexCharacter is cleared, because it reads that field to
        // find the flipped card it turns back.
        CheckQuay();
        indexCharacter = -1;
    }
    int indexOld;
    void OnclickRotate(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        // Turns card id edge-on, and RotateAgain2 then turns it back face-up through indexOld.
        // indexCharacter is cleared so a pending RotateAgain does nothing.
        systemCharacter[id].transform.DORotate(new Vector3(0, 90, 0), 0.25f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(RotateAgain2);
        indexOld = id;
        indexCharacter = -1;
    }
    void OnclickInfoCharacter(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        // Starts flipping card id to its item face, and RotateAgain finishes it. CheckQuay first
        // turns back any card already flipped, and only then does indexCharacter take the new id.
        systemCharacter[id].transform.DORotate(new Vector3(0, 90, 0), 0.25f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(RotateAgain);
        CheckQuay();
        indexCharacter = id;
    }
    void CheckQuay()
    {
        // Turns the flipped card edge-on and hands it to RotateAgain2 through indexOld.
        // RotateAgain2 then shows PL again and hides the item face.
        if (indexCharacter != -1)
        {
            systemCharacter[indexCharacter].transform.DORotate(new Vector3(0, 90, 0), 0.25f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(RotateAgain2);
            PL[indexCharacter].SetActive(false);
            itemPlayer[indexCharacter].SetActive(true);
            indexOld = indexCharacter;
        }
    }
    /// <summary>
    /// Second half of the flip to details: hides PL and shows the item face, unless a tap in the
    /// meantime cleared the flipped id and turned the card back.
    /// </summary>
    void RotateAgain() //xoay xoay
    {
        if (indexCharacter == -1) return;
        systemCharacter[indexCharacter].transform.DORotate(Vector3.zero, 0.25f, RotateMode.Fast).SetEase(Ease.Linear);
        PL[indexCharacter].SetActive(false);
        itemPlayer[indexCharacter].SetActive(true);
    }
    void RotateAgain2()
    {
        systemCharacter[indexOld].transform.DORotate(Vector3.zero, 0.25f, RotateMode.Fast).SetEase(Ease.Linear);
        PL[indexOld].SetActive(true);
        itemPlayer[indexOld].SetActive(false);
        // After turning back a card, indexOld follows indexCharacter so that it points at the card
        // now flipped, or at -1.
        indexOld = indexCharacter;
    }
}
