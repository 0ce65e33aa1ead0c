/*
 * Sets up one stage button on the map from GameManager progress. It enables the button once the
 * stage has been reached, shows the stage's star rating, and marks the current stage with an
 * arrow. A click opens the battle board for this stage.
 */
using UnityEngine;

public class StageController : MonoBehaviour
{
    public int IdStage;
    public GameObject starsAll;
    public tk2dSprite[] spriteStar;
    public Transform posMiddle;

    private void Start()
    {
        // Stages up to and including key_stage can be clicked; for example, key_stage 7 enables
        // ids 1 to 7.
        if (IdStage < GameManager.key_stage + 1)
        {
            GetComponent<BoxCollider>().enabled = true;
            // The listed ids keep their own sprite. All other ids switch between the unlocked and
            // locked button sprites.
            if (IdStage != 1 && IdStage != 8 && IdStage != 13 && IdStage != 18 && IdStage != 23 && IdStage != 29 && IdStage != 34
                && IdStage != 39 && IdStage != 44 && IdStage != 48 && IdStage != 54 && IdStage != 59)
            {
                GetComponent<tk2dSprite>().SetSprite("MainMenuScene_Button");
            }
        }
        else
        {
            GetComponent<BoxCollider>().enabled = false;
            if (IdStage != 1 && IdStage != 8 && IdStage != 13 && IdStage != 18 && IdStage != 23 && IdStage != 29 && IdStage != 34
                && IdStage != 39 && IdStage != 44 && IdStage != 48 && IdStage != 54 && IdStage != 59)
            {
                GetComponent<tk2dSprite>().SetSprite("MainMenuScene_Button2");
            }
        }

        // star is indexed by IdStage, so it needs more entries than the highest id. Ratings 1-3
        // light that many stars. Any other positive value still shows starsAll, with the sprites
        // left as set in the scene.
        if (GameManager.star[IdStage] > 0)
        {
            starsAll.SetActive(true);
            switch (GameManager.star[IdStage])
            {
                case 1:
                    spriteStar[0].SetSprite("MainMenu_StageStar");
                    spriteStar[1].SetSprite("MainMenu_StageGreyStar");
                    spriteStar[2].SetSprite("MainMenu_StageGreyStar");
                    break;
                case 2:
                    spriteStar[0].SetSprite("MainMenu_StageStar");
                    spriteStar[1].SetSprite("MainMenu_StageStar");
                    spriteStar[2].SetSprite("MainMenu_StageGreyStar");
                    break;
                case 3:
                    spriteStar[0].SetSprite("MainMenu_StageStar");
                    spriteStar[1].SetSprite("MainMenu_StageStar");
                    spriteStar[2].SetSprite("MainMenu_StageStar");
                    break;
            }
        }
        if (IdStage == GameManager.key_stage)
        {
            // The arrow is spawned at a world position just above the button and is not parented
            // to it.
            Instantiate(Resources.Load("Menu/ArrowStage"), transform.position + new Vector3(0, 0.6f, 0), Quaternion.identity);
        }
    }

    public void OnclickStage()
    {
        AudioController.Instance.SoundBtnAll();
        GameObject Stage = Instantiate(Resources.Load("Menu/Battle"), posMiddle.position, Quaternion.identity) as GameObject;
        Stage.transform.parent = posMiddle;
        Stage.transform.localPosition = Vector3.zero;
        // Clearing endless mode and recording IdStage makes the battle run as this map stage.
        GameManager.isEndless = false;
        GameManager.stage = IdStage;
    }
}
