/*
 * Endless stage button. Only the button whose id equals key_endless can be clicked and shows
 * violet; earlier ones are red and disabled, and later ones are grey. A click opens the battle
 * board under the object tagged pointMid, turns on endless mode and records this id.
 */
using UnityEngine;

public class StageEndlessController : MonoBehaviour
{
    public int IdStageEndless;
    private GameObject posMiddle;

    private void Start()
    {
        // The scene needs an active object tagged pointMid when Start runs, since OnclickStage
        // parents the battle board to it.
        posMiddle = GameObject.FindGameObjectWithTag("pointMid");
        if (IdStageEndless == GameManager.key_endless)
        {
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<tk2dSprite>().SetSprite("Endless_VioletStageButton");
        }
        else if (IdStageEndless < GameManager.key_endless)
        {
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<tk2dSprite>().SetSprite("Endless_RedStageButton");
        }
        else
        {
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<tk2dSprite>().SetSprite("Endless_GreyButton");
        }
    }

    public void OnclickStage()
    {
        AudioController.Instance.SoundBtnAll();
        GameObject Stage = Instantiate(Resources.Load("Menu/Battle"), posMiddle.transform.position, Quaternion.identity) as GameObject;
        Stage.transform.parent = posMiddle.transform;
        Stage.transform.localPosition = Vector3.zero;
        GameManager.isEndless = true;
        GameManager.stageEndless = IdStageEndless;
        // stage is zeroed so no map stage id carries into the endless battle.
        GameManager.stage = 0;
    }
}
