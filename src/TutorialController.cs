/*
 * Drives the tutorial as a state machine keyed on two GameManager counters: Tutorial is the phase
 * and TutorialNoSave is the step within it. Each tap on the hand runs the single branch that
 * matches the current pair. That branch moves the counters forward before it calls the real button
 * handler on another controller, so that handler already sees the new step. A phase usually ends
 * by adding one to Tutorial and setting TutorialNoSave to 10, and the next tap closes the open
 * panel and restarts the step count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG;
using DG.Tweening;
public class TutorialController : MonoBehaviour
{
    /// <summary>
    /// Scene objects whose controllers are fetched with GetComponent on each tap and called in
    /// place of the player's own button presses.
    /// </summary>
    public GameObject MenuShop, BattleCon,CameraSelectMap,SkillCon,PlayerCon,SystemEquipCon;
    public BoxCollider Hand;
    public GameObject SystemTalent;
    public GameObject SystemWin,SystemUnitCon,systemUpgradeEXP,systemUpgradeItem;
    /// <summary>
    /// A pair with no matching branch does nothing. Phase 0 ends with step 9, and no branch handles
    /// phase 1 at step 9, so other code must change the step before taps have any effect.
    /// </summary>
    void OnclickHandtutorial()
    {
        if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave += 1;
            CameraSelectMap.GetComponent<CameraSelectMapController>().OnclickStage();
        }
        else if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave += 1;
            BattleCon.GetComponent<BattleController>().CheckSelectUnit(0);
        }
        else if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave += 1;
            BattleCon.GetComponent<BattleController>().CheckSelectSkill(0);
        }
        else if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 3)
        {
            GameManager.TutorialNoSave += 1;
            BattleCon.GetComponent<BattleController>().OnclickBattle();
        }
        else if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 4)
        {
            // During the battle steps, the hand's collider is switched off for 1.4 s so that a
            // fast second tap cannot fire the next attack step at once.
            StartCoroutine(CloseBox());
            GameManager.TutorialNoSave += 1;
            PlayerCon.GetComponent<PlayerController>().OnclickAttack();
        }
        else if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 5)
        {
            StartCoroutine(CloseBox());
            GameManager.TutorialNoSave += 1;
            PlayerCon.GetComponent<PlayerController>().OnclickSkill1();
        }
        else if(GameManager.Tutorial == 0 && GameManager.TutorialNoSave == 6)
        {
            StartCoroutine(CloseBox());
            // Step 9 ends phase 0, and Tutorial moves to 1 in the same tap.
            GameManager.TutorialNoSave = 9;
            GameManager.Tutorial += 1;
            PlayerCon.GetComponent<PlayerController>().OnclickUltimate();
        }
        else if(GameManager.Tutorial == 1  && GameManager.TutorialNoSave == 10)
        {
            // In phase 1, step 10 is reached only when another part of the code sets it, because
            // phase 0 leaves the step at 9.
            GameManager.TutorialNoSave = 0;

            SystemWin.GetComponent<SystemWinControler>().OnclickHome();

        }
        else if(GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave += 1;
            MenuShop.GetComponent<MenuShopController>().ClickBtnRight(0);
        }
        else if(GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave += 1;
            SkillCon.GetComponent<SkillController>().ShowSkillTutorial();
        }
        else if(GameManager.Tutorial == 1 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            SkillCon.GetComponent<SkillController>().OnclickUpgradeSkill();
        }
        else if(GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 10)
        {
            // Resumes at step 1, not 0, so the next tap goes straight to OnclickBtnAll(1) and
            // skips the ClickBtnRight step of phase 2.
            GameManager.TutorialNoSave = 1;
            SkillCon.GetComponent<SkillController>().OnTap();
        }
        else if(GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave += 1;
            MenuShop.GetComponent<MenuShopController>().ClickBtnRight(0);
        }
        else if(GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave += 1;
            SkillCon.GetComponent<SkillController>().OnclickBtnAll(1);
        }
        else if(GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave += 1;
            SystemUnitCon.GetComponent<SystemUnitController>().OnclickUpgradeEXP();
        }
        else if(GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 3)
        {
            GameManager.TutorialNoSave = 10;

            GameManager.Tutorial += 1;
            systemUpgradeEXP.GetComponent<UpgradeEXPController>().OnclickUpgradeExpUnit();
        }

        else if(GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 10)
        {
            // Phase 3 also resumes at step 1, so the next tap selects tab 2 without first calling
            // ClickBtnRight.
            GameManager.TutorialNoSave = 1;
            systemUpgradeEXP.GetComponent<UpgradeEXPController>().OnclickClose();
        }
        else if(GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave += 1;
            MenuShop.GetComponent<MenuShopController>().ClickBtnRight(0);
        }
        else if(GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave += 1;
            SkillCon.GetComponent<SkillController>().OnclickBtnAll(2);
        }
        else if(GameManager.Tutorial == 3 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave = 10;

            GameManager.Tutorial += 1;
            SystemTalent.GetComponent<SystemTalentController>().OnclickAddPointTalent();

        }

        else if(GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10)
        {
            // Phases 4 and 5 resume at step 0, so their ClickBtnRight step runs next.
            GameManager.TutorialNoSave = 0;
            SystemTalent.GetComponent<SystemTalentController>().OnclickClose();
        }
        else if(GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 0)
        {
            // Phases 4 and 5 pass tab indexes 2 and 1 to ClickBtnRight; phases 1 to 3 use 0.
            GameManager.TutorialNoSave += 1;
            MenuShop.GetComponent<MenuShopController>().ClickBtnRight(2);
        }else if(GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave += 1;
            systemUpgradeItem.GetComponent<SystemUpgradeController>().tutorialUpgrade();
        }else if(GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            systemUpgradeItem.GetComponent<SystemUpgradeController>().OnclickBtnUpgradeLevelCoin();
        }
        else if(GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 10)
        {
            GameManager.TutorialNoSave = 0;
            systemUpgradeItem.GetComponent<SystemUpgradeController>().OnclickClose();
        }
        else if(GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 0)
        {
            GameManager.TutorialNoSave += 1;
            MenuShop.GetComponent<MenuShopController>().ClickBtnRight(1);
        }
        else if(GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 1)
        {
            GameManager.TutorialNoSave += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().OnclickItemTutorial();
        }
        else if(GameManager.Tutorial == 5 && GameManager.TutorialNoSave == 2)
        {
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().EquipItemTutorial();
        }

        else if(GameManager.Tutorial == 6 && GameManager.TutorialNoSave == 10)
        {
            // Phases 6 to 9 use steps 10 and 11: the first tap selects an item, the second equips
            // it, and then the step returns to 10 for the next phase.
            GameManager.TutorialNoSave += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().OnclickItemTutorial1();
        }
        else if(GameManager.Tutorial == 6 && GameManager.TutorialNoSave == 11)
        {

            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().EquipItemTutorial1();
        }

        else if(GameManager.Tutorial == 7 && GameManager.TutorialNoSave == 10)
        {
            GameManager.TutorialNoSave += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().OnclickItemTutorial2();
        }
         else if(GameManager.Tutorial == 7 && GameManager.TutorialNoSave == 11)
        {
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().EquipItemTutorial2();
        }

        else if(GameManager.Tutorial == 8 && GameManager.TutorialNoSave == 10)
        {
            GameManager.TutorialNoSave += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().OnclickItemTutorial3();
        }else if(GameManager.Tutorial == 8 && GameManager.TutorialNoSave == 11)
        {
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().EquipItemTutorial3();
        }

        else if(GameManager.Tutorial == 9 && GameManager.TutorialNoSave == 10)
        {
            GameManager.TutorialNoSave += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().OnclickItemTutorial4();
        }else if(GameManager.Tutorial == 9 && GameManager.TutorialNoSave == 11)
        {
            GameManager.TutorialNoSave = 10;
            GameManager.Tutorial += 1;
            SystemEquipCon.GetComponent<SystemEquipController>().EquipItemTutorial4();
        }else if(GameManager.Tutorial == 10 && GameManager.TutorialNoSave == 10)
        {
            // Phase 10 is the last phase handled here. It closes the equip panel and sets the step
            // back to 0, and no branch covers a later phase.
            GameManager.TutorialNoSave = 0;
            SystemEquipCon.GetComponent<SystemEquipController>().OnclickClose();
        }
    }


    /// <summary>
    /// Switches the hand's collider off and on again after 1.4 s of scaled time.
    /// </summary>
    IEnumerator CloseBox()
    {
        Hand.enabled = false;
        yield return new WaitForSeconds(1.4f);
        Hand.enabled = true;
    }
}
