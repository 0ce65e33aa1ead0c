/*
 * Shows the mission board. It scales in on start and shrinks before being destroyed on close. One
 * tab of three is visible at a time, chosen by the index on the clicked button.
 */
using UnityEngine;
using DG.Tweening;
public class SystemMissionController : MonoBehaviour {

    public GameObject board;
    public GameObject[] BtnOn;
    public GameObject[] btnOFF;
    public GameObject[] systemMis;
	void Start () {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
	}

    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
    }
    void Delete()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    void OnclickBtnAll(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        // The index from the clicked button's IndexController picks the tab. Any value outside 0
        // to 2 turns all three tabs off.
        int index=uiitem.gameObject.GetComponent<IndexController>().index;
        for(int i=0;i<3;i++)
        {
            if(i==index)
            {
                BtnOn[i].SetActive(true);
                systemMis[i].SetActive(true);

                btnOFF[i].SetActive(false);
            }
            else
            {
               
                btnOFF[i].SetActive(true);
                BtnOn[i].SetActive(false);

                systemMis[i].SetActive(false);
            }
        }

    }
}
