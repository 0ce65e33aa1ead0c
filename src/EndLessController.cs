/*
 * Runs the endless-mode map picker. Start plays a scale-in tween, preselects the map that matches
 * the progress in GameManager.key_endless, and unlocks each map whose threshold that progress has
 * reached. A map click moves the Select marker onto that map and shows only its stage group. Reset
 * first shows the Question object. OnclickOK then charges gems, zeroes the progress, relocks the
 * maps and reselects map 0.
 */
using UnityEngine;
using DG.Tweening;

public class EndLessController : MonoBehaviour
{
    public GameObject board;
    public BoxCollider[] Map;
    public GameObject[] AllStageMap;
    public GameObject[] Locked;
    public GameObject Select;
    public GameObject Question;
    /// <summary>
    /// Index of the map preselected at start, in the range 0..5.
    /// </summary>
    int idMapEndless;


    private void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        // Each map covers ten steps of progress. For example, key_endless 37 gives 37 / 10 = 3,
        // and any value of 60 or more is clamped to the last map, 5.
        if (GameManager.key_endless < 60)
        { 
            idMapEndless = GameManager.key_endless / 10;
        }   
        else
        {
            idMapEndless = 5;
        }
       

        // Selection runs before CheckMap, so the preselected map's stage group is shown even
        // though the unlock pass has not yet enabled its collider.
        checkSelect(idMapEndless);
        CheckMap();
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
    private void OnclickMap(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int index = uiitem.gameObject.GetComponent<IndexController>().index;
        checkSelect(index);
    }
    private void checkSelect(int id)
    {
        // Select is moved under the map's object and then has its local scale and position reset.
        // Without the reset it would keep its world placement instead of sitting on the chosen
        // map's origin.
        Select.transform.parent = Map[id].gameObject.transform;
        Select.transform.localScale = Vector3.one;
        Select.transform.localPosition = Vector3.zero;
        // Exactly one stage group is left active: the one at id. An id outside the array leaves
        // all of them hidden, although Map[id] above would already have thrown.
        for (int i =0;i< AllStageMap.Length;i++)
        {
            if (i == id)
            {
                AllStageMap[i].SetActive(true);
            }
            else
            {
                AllStageMap[i].SetActive(false);
            }
        }
    }
    private void CheckMap()
    {
        // Maps unlock in steps of 10 progress. For example, key_endless 25 enables maps 1 and 2
        // only. Map 0 is never touched here, and this pass only unlocks, never relocks.
        if (GameManager.key_endless >= 10)
        {
            Map[1].enabled = true;
            Locked[1].SetActive(false);
        }
        if (GameManager.key_endless >= 20)
        {
            Map[2].enabled = true;
            Locked[2].SetActive(false);
        }
        if (GameManager.key_endless >= 30)
        {
            Map[3].enabled = true;
            Locked[3].SetActive(false);
        }
        if (GameManager.key_endless >= 40)
        {
            Map[4].enabled = true;
            Locked[4].SetActive(false);
        }
        if (GameManager.key_endless >= 50)
        {
            Map[5].enabled = true;
            Locked[5].SetActive(false);
        }
      
    }
    private void OnclickResetEndless()
    {
        AudioController.Instance.SoundBtnAll();
        Question.SetActive(true);
    }
    /// <summary>
    /// The reset costs 100 gems and runs only when totalGem is at least 100. Otherwise the question
    /// just closes. On reset, the selection returns to map 0 and maps 1..5 lock again.
    /// </summary>
    private void OnclickOK()
    {
        if(GameManager.totalGem >= 100)
        {
            GameManager.totalGem -= 100;
            GameManager.key_endless = 0;
            // The loop starts at 1, so map 0 stays selectable. Relocking is done here because
            // CheckMap, run with key_endless at 0, unlocks nothing and would not undo earlier
            // unlocks.
            for (int i = 1; i < Map.Length; i++)
            {
                Map[i].enabled = false;
                Locked[i].SetActive(true);
            }
            checkSelect(0);
            CheckMap();
        }
        Question.SetActive(false);
    }
    private void OnclickNO()
    {
        Question.SetActive(false);
    }
}
