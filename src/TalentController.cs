/*
 * Shows the level of one talent as a row of segments. typetalent picks which GameManager level
 * array is read, and idtalent picks the entry in it. The first level-many objects in vach are
 * shown and the rest are hidden, so a level of 0 hides them all and a level at or above
 * vach.Length shows them all. The segments are drawn on Start, and SetAllTalent is public so the
 * row can be redrawn after a level changes.
 */
using UnityEngine;

public class TalentController : MonoBehaviour
{

    public int idtalent;
    public int typetalent;
    public GameObject[] vach;
    void Start()
    {
        SetAllTalent();
    }

    public void SetAllTalent()
    {

        // A typetalent other than 0, 1 or 2 matches no case and leaves every segment as it was.
        switch (typetalent)
        {
            case 0:
                for (int i = 0; i < vach.Length; i++)
                {
                    if (i < GameManager.levelTalent1[idtalent])
                    {
                        vach[i].SetActive(true);
                    }
                    else
                    {
                        vach[i].SetActive(false);
                    }
                }
                break;
            case 1:
                for (int i = 0; i < vach.Length; i++)
                {
                    if (i < GameManager.levelTalent2[idtalent])
                    {
                        vach[i].SetActive(true);
                    }
                    else
                    {
                        vach[i].SetActive(false);
                    }
                }
                break;
            case 2:
                for (int i = 0; i < vach.Length; i++)
                {

                    if (i < GameManager.levelTalent3[idtalent])
                    {
                        vach[i].SetActive(true);
                    }
                    else
                    {
                        vach[i].SetActive(false);
                    }
                }
                break;
        }
    }
}
