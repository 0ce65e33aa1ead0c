/*
 * Runs a book panel with four tabbed pages and a character list. Start grows the board from one
 * tenth to full size over 0.25 s. A tab click shows the matching page and swaps its button to the
 * "on" look. A character click spawns a detail panel. OnclickClose shrinks the board again and
 * destroys the panel only once that tween completes.
 */
using UnityEngine;
using DG.Tweening;

public class BookController : MonoBehaviour
{
    public GameObject[] BtnOn;
    public GameObject[] btnOFF;
    public GameObject[] systemBook;
    public GameObject board;

    private void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
    }
    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }
    private void Delete()
    {
        Destroy(gameObject);
    }
    private void OnclickBtnBook(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnTap();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        // The count of 4 is fixed, so BtnOn, btnOFF and systemBook each need at least four
        // entries. An index outside 0..3 matches no i, so every page and every "on" button is
        // hidden.
        for(int i = 0;i < 4;i++)
        {
            if(i == index)
            {
                BtnOn[i].SetActive(true);
                systemBook[i].SetActive(true);
                btnOFF[i].SetActive(false);
            }
            else
            {
                btnOFF[i].SetActive(true);
                BtnOn[i].SetActive(false);
                systemBook[i].SetActive(false);
            }
        }
    }

    private void OnclickCharacter(tk2dUIItem uiitem)
    {
        int typeNumber = uiitem.gameObject.GetComponent<IndexHeroController>().indexType;
        int randomHero = uiitem.gameObject.GetComponent<IndexHeroController>().indexrandomHero;
        // The panel is loaded from Resources. Its two fields are written right after Instantiate
        // returns, before the new object's Start runs, which is where InfoCharacterController
        // reads them.
        GameObject infoCharacter = (GameObject)Instantiate(Resources.Load("Menu/InfoCharacter"), transform.position, Quaternion.identity);
        infoCharacter.GetComponent<InfoCharacterController>().randomType = typeNumber;
        infoCharacter.GetComponent<InfoCharacterController>().randomHero = randomHero;
    }

}
