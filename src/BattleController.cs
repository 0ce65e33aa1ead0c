/*
 * Runs the battle-preparation popup: it grows the board in, locks or unlocks unit and skill
 * buttons from their levels, and lets the player fill a limited number of unit and skill slots.
 * All selections, slot counts, currencies and tutorial progress live in GameManager's static
 * fields, so the popup mostly reads and writes that shared state and then redraws. Each pick
 * toggles a slot between an id and -1 (empty), then the matching check method shows the chosen
 * sprites and tick marks. Buying a second slot goes through a shared confirmation panel, and
 * currency is only spent when the player confirms.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.SceneManagement;

public class BattleController : MonoBehaviour
{
    public BoxCollider[] boxUnit;
    public BoxCollider[] boxSkill;
    public GameObject board;
    public GameObject BonusManhGhep;
    public tk2dSprite spritebonusManhGhep;

    public GameObject[] imageLockUnit;
    public GameObject[] imageTickUnit;
    public GameObject[] imageLockSkill;
    public GameObject[] imageTickSkill;

    public GameObject Bg_Notifice;
    private GameObject tu;

    public tk2dSprite[] UnitSelected;
    public tk2dSprite[] SkillSelected;
    public tk2dSprite slotSkill;
    public tk2dSprite slotUnit;

    public tk2dTextMesh textMeshBonusExp;
    public tk2dTextMesh textMeshBonusCoin;

    /// <summary>
    /// Indexed by unit id, which is the value stored in GameManager.unitBattle; the eight entries
    /// mean ids must stay within 0..7.
    /// </summary>
    private string[] nameSpriteUnit = { "Avatar_TaurenChieftain", "Avatar_Thrall", "Avatar_Malfurion", "Avatar_Illidan", "Avatar_Tyrande", "Avatar_Jaina", "Avatar_Naaru_normal", "Avatar_Uther_normal" };

    private string[] nameSpriteSkill = { "Skill_WhirlWind", "Skill_MirrorMaster", "Skill_RushKill", "Skill_HpTotem", "Skill_GENJYURO", "Skill_HillMash", "Skill_SoulSwallow", "Skill_HayCutter" };

    public Transform posUnit1;
    public Transform posSkill1;
    public Transform posBattle;

    /// <summary>
    /// Records which purchase the shared confirmation panel is for (0 is the unit slot, 1 is the
    /// skill slot); OnclickOK reads it after the player confirms.
    /// </summary>
    private int IdNotifice;
    // Use this for initialization
    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // The board starts at a tenth of its size and grows over 0.25 seconds, and the tutorial
        // pointer is spawned only once this finishes.
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack).OnComplete(FinishTutorial);
        if(GameManager.Tutorial == 0)
        {
            // At the first tutorial step the first unit and skill slots are emptied, so the player
            // picks from scratch.
            GameManager.unitBattle[0] = -1;
            GameManager.skillBattle[0] = -1;
        }
        // Lock states are set first; the pick checks then show sprites and ticks for slots that
        // are already filled.
        checkUnit();
        checkPickUnit();
        checkSkill();
        checkPickSkill();
        CheckSlot();
        checkBonusText();
    }

    private void FinishTutorial()
    {
        if(GameManager.Tutorial == 0)
        {
            tu = Instantiate(Resources.Load("Tutorial"), posUnit1.position, Quaternion.identity) as GameObject;
            tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            tu.GetComponent<TutorialController>().BattleCon = gameObject;
        }
    }
    void checkBonusText()
    {
        if (GameManager.isEndless == false)
        {

            // Two stages share one item image: stages 0 and 1 use image 0, and stage 5 uses image
            // 2.
            int indexImage = GameManager.stage / 2;
            textMeshBonusExp.text = GameManager.BonusEXPStage[GameManager.stage].ToString();
            textMeshBonusExp.Commit();
            textMeshBonusCoin.text = GameManager.BonusCoinStage[GameManager.stage].ToString();
            textMeshBonusCoin.Commit();
            BonusManhGhep.SetActive(true);
            spritebonusManhGhep.SetSprite(GameManager.nameSpiteAllItem[indexImage]);
        }
        else
        {
            // Endless mode shows zero experience, takes the coin reward from stageEndless and
            // hides the item bonus.
            textMeshBonusExp.text = "0";
            textMeshBonusExp.Commit();
            textMeshBonusCoin.text = GameManager.BonusCoinEndless[GameManager.stageEndless].ToString();
            textMeshBonusCoin.Commit();
            BonusManhGhep.SetActive(false);
        }
    }

    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        // The board shrinks with the same tween, then Delete destroys the whole popup.
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.OutBack).OnComplete(Delete);
    }

    void Delete()
    {
        Destroy(gameObject);
    }


    public void OnclickBattle()
    {
        // No data is passed, because the picks are already stored in GameManager.
        SceneManager.LoadScene("LoadingGamePlay");
    }

    void OnclickSelectUnit(tk2dUIItem uiitem)
    {
        int IdUnit = uiitem.gameObject.GetComponent<IndexController>().index;
        CheckSelectUnit(IdUnit);
    }

    /// <summary>
    /// Toggles a unit. If it is in one of the first totalUnitBattle slots, that slot is cleared;
    /// otherwise it goes into the first empty slot, and with no empty slot nothing changes. With
    /// two slots and unitBattle {3,-1}, picking 5 gives {3,5}, and picking 3 again gives {-1,5}.
    /// </summary>
    public void CheckSelectUnit(int id)
    {
        bool check = false;
        for (int i = 0; i < GameManager.totalUnitBattle; i++)
        {
            if (GameManager.unitBattle[i] == id)
            {
                GameManager.unitBattle[i] = -1;
                UnitSelected[i].gameObject.SetActive(false);
                imageTickUnit[id].SetActive(false);
                check = true;
                break;
            }
        }
        if (check == false)
        {
            for (int i = 0; i < GameManager.totalUnitBattle; i++)
            {
                if (GameManager.unitBattle[i] == -1)
                {
                    GameManager.unitBattle[i] = id;
                    imageTickUnit[id].SetActive(true);
                    break;
                }
            }
        }
        // checkPickUnit only switches displays on, so clearing a slot is handled in the loop
        // above.
        checkPickUnit();
        // In the tutorial the pointer, once spawned, moves on to the first skill button after any
        // unit click.
        if(GameManager.Tutorial == 0 && tu != null)
        {
            tu.transform.position = posSkill1.position;
        }
    }

    void checkUnit()
    {
        // Runs over levelUnit's length, so boxUnit and imageLockUnit need at least that many
        // entries; level 1 or higher unlocks the button.
        for (int i = 0; i < GameManager.levelUnit.Length; i++)
        {
            if (GameManager.levelUnit[i] >= 1)
            {
                boxUnit[i].enabled = true;
                imageLockUnit[i].SetActive(false);
            }
            else
            {
                boxUnit[i].enabled = false;
                imageLockUnit[i].SetActive(true);
            }

        }
    }

    void checkPickUnit()
    {
        // Only filled slots are updated; empty slots keep whatever state they already have.
        for (int i = 0; i < GameManager.totalUnitBattle; i++)
        {
            if (GameManager.unitBattle[i] != -1)
            {
                UnitSelected[i].gameObject.SetActive(true);
                UnitSelected[i].SetSprite(nameSpriteUnit[GameManager.unitBattle[i]]);
                imageTickUnit[GameManager.unitBattle[i]].SetActive(true);
            }
        }
    }

    void OnclickUnitPicked(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int IdUnit = uiitem.gameObject.GetComponent<IndexController>().index;
        // The index here is a slot number, not a unit id; the unit id stored in that slot chooses
        // which tick to hide.
        imageTickUnit[GameManager.unitBattle[IdUnit]].SetActive(false);
        GameManager.unitBattle[IdUnit] = -1;
        UnitSelected[IdUnit].gameObject.SetActive(false);
    }

    void OnclickSelectSkill(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int IdSkill = uiitem.gameObject.GetComponent<IndexController>().index;
        CheckSelectSkill(IdSkill);
    }

    /// <summary>
    /// Works the same way as CheckSelectUnit but for skills, limited to totalSkillBattle slots.
    /// </summary>
    public void CheckSelectSkill(int id)
    {
        bool check = false;
        for (int i = 0; i < GameManager.totalSkillBattle; i++)
        {
            if (GameManager.skillBattle[i] == id)
            {
                GameManager.skillBattle[i] = -1;
                SkillSelected[i].gameObject.SetActive(false);
                imageTickSkill[id].SetActive(false);
                check = true;
                break;
            }
        }
        if (check == false)
        {
            for (int i = 0; i < GameManager.totalSkillBattle; i++)
            {
                if (GameManager.skillBattle[i] == -1)
                {
                    GameManager.skillBattle[i] = id;
                    imageTickSkill[id].SetActive(true);
                    break;
                }
            }
        }
        checkPickSkill();
        // In the tutorial the pointer, once spawned, moves on to the battle button after a skill
        // click.
        if (GameManager.Tutorial == 0 && tu != null)
        {
            tu.transform.position = posBattle.position;
        }
    }

    void checkSkill()
    {
        // Level 1 or higher unlocks a skill button; boxSkill and imageLockSkill must cover every
        // entry of levelSkill.
        for (int i = 0; i < GameManager.levelSkill.Length; i++)
        {
            if (GameManager.levelSkill[i] >= 1)
            {
                boxSkill[i].enabled = true;
                imageLockSkill[i].SetActive(false);
            }
            else
            {
                boxSkill[i].enabled = false;
                imageLockSkill[i].SetActive(true);
            }
        }
    }

    void checkPickSkill()
    {
        for (int i = 0; i < GameManager.totalSkillBattle; i++)
        {
            if (GameManager.skillBattle[i] != -1)
            {
                SkillSelected[i].gameObject.SetActive(true);
                SkillSelected[i].SetSprite(nameSpriteSkill[GameManager.skillBattle[i]]);
                imageTickSkill[GameManager.skillBattle[i]].SetActive(true);
            }
        }
    }

    void OnclickSkillPicked(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int IdSkill = uiitem.gameObject.GetComponent<IndexController>().index;
        // Reads the skill id from the slot before clearing it, because the tick to hide is indexed
        // by that id.
        imageTickSkill[GameManager.skillBattle[IdSkill]].SetActive(false);
        GameManager.skillBattle[IdSkill] = -1;
        SkillSelected[IdSkill].gameObject.SetActive(false);
    }

    void OnclickBuySlotUnit()
    {
        AudioController.Instance.SoundBtnAll();
        // The 400 gems are only checked here; OnclickOK deducts them after the player confirms. If
        // the gems are short, notification type 7 is shown instead.
        if (GameManager.totalGem >= 400)
        {
            IdNotifice = 0;
            Bg_Notifice.SetActive(true);
        }
        else
        {
            showNoti(7);
        }
    }

    void OnclickBuySlotSkill()
    {
        AudioController.Instance.SoundBtnAll();
        // Coins are handled the same way: 700000 is checked here and spent in OnclickOK. A
        // shortfall shows notification type 6.
        if (GameManager.totalCoin >= 700000)
        {
            IdNotifice = 1;
            Bg_Notifice.SetActive(true);
        }
        else
        {
            showNoti(6);
        }
    }

    void OnclickOK()
    {
        AudioController.Instance.SoundBtnAll();
        // Any other value just closes the panel without spending.
        switch (IdNotifice)
        {
            case 0:
                GameManager.totalGem -= 400;
                // The count is set to 2 rather than increased, matching the single purchasable
                // extra slot.
                GameManager.totalUnitBattle = 2;
                CheckSlot();
                break;
            case 1:
                GameManager.totalCoin -= 700000;
                GameManager.totalSkillBattle = 2;
                CheckSlot();
                break;
        }
        Bg_Notifice.SetActive(false);
    }

    void OnclickNO()
    {
        AudioController.Instance.SoundBtnAll();
        Bg_Notifice.SetActive(false);
    }

    /// <summary>
    /// Called from Start and after each purchase. Once two slots exist, the buy frame gets its
    /// unlocked sprite and its collider is turned off, so it cannot be bought again.
    /// </summary>
    void CheckSlot()
    {
        if (GameManager.totalSkillBattle >= 2)
        {
            slotSkill.SetSprite("Character_SkillBG");
            slotSkill.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        if (GameManager.totalUnitBattle >= 2)
        {
            slotUnit.SetSprite("BattlePrepare_LockedMentorFrame2");
            slotUnit.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void showNoti(int typeNoti)
    {
        GameObject notifice = (GameObject)Instantiate(Resources.Load("Notifice"));
        // Places the notice 1.5 units above this popup at z -2; its type is set right after it is
        // created.
        notifice.transform.position = new Vector3(transform.position.x, transform.position.y + 1.5f, -2f);
        notifice.GetComponent<NotificeController>().type = typeNoti;
    }

}
