/*
 * Shows a random gift offer. Start scales the board in, then draws an integer from 0..9: values
 * 0..4 show a coin reward sized by stage progress, and 5..9 show a gem reward. It records which
 * kind was drawn in GameManager.BonusGift. OnclickWatch starts an ad video and closes the panel,
 * while OnclickNO just closes it.
 */
using UnityEngine;
using DG.Tweening;

public class GiftController : MonoBehaviour
{
    public GameObject board;
    int randomGift;
    int numberCoin;
    public GameObject Coin;
    public GameObject Gem;
    public tk2dTextMesh textMeshCoin;

    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        // Random.Range with integer bounds excludes the upper bound, so the result is 0..9. The
        // coin branch therefore covers 5 of the 10 values.
        randomGift = UnityEngine.Random.Range(0, 10);
        if (randomGift <= 4)
        {
            Coin.SetActive(true);
            // The coin amount rises by 3000 every 15 stages. For example, key_stage 20 falls in
            // 15..29 and gives 6000, and any value of 45 or more gives 12000.
            if (GameManager.key_stage < 15)
            {
                numberCoin = 3000;
            }
            else if ((GameManager.key_stage >= 15) && (GameManager.key_stage < 30))
            {
                numberCoin = 6000;
            }
            else if ((GameManager.key_stage >= 30) && (GameManager.key_stage < 45))
            {
                numberCoin = 9000;
            }
            else if (GameManager.key_stage >= 45)
            {
                numberCoin = 12000;
            }
                    textMeshCoin.text = "x " + numberCoin;
            textMeshCoin.Commit();
            // BonusGift records the drawn kind: 0 for coins, 1 for gems.
            GameManager.BonusGift = 0;
        }
        else
        {
            Gem.SetActive(true);
            GameManager.BonusGift = 1;
        }
    }

    void OnclickWatch()
    {
        AdsVideoController.ShowAds();
        Debug.Log("ShowAds");
        Destroy(gameObject);
    }

    void OnclickNO()
    {
        Destroy(gameObject);
    }
}
