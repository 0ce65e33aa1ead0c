/*
 * Runs the PVP preparation board, which lets the player fill a small number of battle slots with
 * units and skills, buy extra slots, and buy more battles. All selection state lives in
 * GameManager statics: unitBattle and skillBattle hold one id per slot, with -1 meaning empty, and
 * totalUnitBattle and totalSkillBattle say how many slots are open. Start pops the board in and
 * copies that state into lock, tick and slot visuals. Each purchase first opens the Bg_Notifice
 * dialog and records the action in IdNotifice, and OnclickOK then carries it out. The battle
 * refill goes through the ResetEnergyPVP server request.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Xml.XPath;
using SimpleJSON;
using System;

public class BoardPVPController : MonoBehaviour
{
    /// <summary>
    /// boxUnit, imageLockUnit and imageTickUnit are indexed by unit id. UnitSelected is indexed by
    /// battle slot. The same split holds for the skill arrays.
    /// </summary>
    public BoxCollider[] boxUnit;
    public BoxCollider[] boxSkill;
    public GameObject board;
    public GameObject[] imageLockUnit;
    public GameObject[] imageTickUnit;
    public GameObject[] imageLockSkill;
    public GameObject[] imageTickSkill;
    public GameObject Bg_Notifice;
    public tk2dSprite[] UnitSelected;
    public tk2dSprite[] SkillSelected;

    public tk2dSprite slotSkill;
    public tk2dSprite slotUnit;
    public tk2dTextMesh textMeshQuestion;
    public tk2dTextMesh textMeshnumberBattle;

    public tk2dTextMesh textmeshMyRank;
    public tk2dTextMesh textmeshMyName;

    /// <summary>
    /// Maps a unit id, the value stored in GameManager.unitBattle, to its avatar sprite, so the
    /// order must match the ids.
    /// </summary>
    private string[] nameSpriteUnit = new string[]{
                    "Avatar_TaurenChieftain",
                    "Avatar_Thrall",
                    "Avatar_Malfurion",
                    "Avatar_Illidan",
                    "Avatar_Tyrande",
                    "Avatar_Jaina",
                    "Avatar_Naaru_normal",
                    "Avatar_Uther_normal"
    };
    /// <summary>
    /// Maps a skill id, the value stored in GameManager.skillBattle, to its sprite, in id order.
    /// </summary>
    private string[] nameSpriteSkill = new string[]{
                    "Skill_WhirlWind",
                    "Skill_MirrorMaster",
                    "Skill_RushKill",
                    "Skill_HpTotem",
		    "Skill_GENJYURO",
		    "Skill_HillMash",
		    "Skill_SoulSwallow",
                    "Skill_HayCutter"
    };
    //bien kiem tra
    private int IdNotifice;
    /// <summary>
    /// Spinner created by OnclickOK case 2 and destroyed by ResetEnergyPVP on every outcome.
    /// </summary>
    private GameObject Loading;

    void Start()
    {
        // Starts at a tenth of full size and tweens to full size with an overshoot over 0.25 s;
        // OnclickClose plays the reverse.
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.OutBack);
        // The board keeps no state of its own, so every visual is rebuilt here from GameManager.
        checkUnit();
        checkPickUnit();
        checkSkill();
        checkPickSkill();
        CheckSlot();
        SetNumberBattlePVP();
        // Appending an empty string turns the number into text.
        textmeshMyRank.text = GameManager.MyRanking+"";
        textmeshMyRank.Commit();

        textmeshMyName.text = GameManager.Myname+"";
        textmeshMyName.Commit();
    }
    public void SetNumberBattlePVP()
    {
        textMeshnumberBattle.text = GameManager.numberBattle + "";
        textMeshnumberBattle.Commit();
    }
    /// <summary>
    /// Posts a ResetEnergy request for the user. A network error shows notice 15 and closes the
    /// whole board. On Success the 80-gem cost and the new count of 10 battles are applied locally,
    /// not read from the reply. A Warning reply only shows the server's message, and the board
    /// stays open.
    /// </summary>
    IEnumerator ResetEnergyPVP(string userId)
    {
        WWWForm form = new WWWForm();
        form.AddField("ResetEnergy", "");
        form.AddField("userID", userId);

        string url = "http://game-server.example/UserLogin.php";

        WWW w = new WWW(url, form);
        yield return w;

        if (w.error != null)
        {
            Notifice(15, "default");
            if (Loading != null)
            {
                Destroy(Loading);
            }
            Destroy(gameObject);
        }
        else
        {

            var N = JSON.Parse(w.text);
            // The reply is told apart by which top-level key it carries, Success or Warning.
            if (N["Success"] != null)
            {
                GameManager.totalGem -= 80;
                GameManager.numberBattle = 10;
                SetNumberBattlePVP();
            }
            else if (N["Warning"]!=null )
            {
                // The server sends each message in two languages, and the device language picks
                // one.
                if (Application.systemLanguage == SystemLanguage.Vietnamese)
                {
                    Notifice(20, N["Warning"]["messageVN"].Value);
                }
                else
                {
                    Notifice(20, N["Warning"]["messageEN"].Value);
                }
            }
            if (Loading != null)
            {
                Destroy(Loading);
            }
        }
    }
    private void Notifice(int typeNoti, string message)
    {
        // Spawns a notice prefab 1.5 units above the board, in front at z = -2. Its type code and
        // text are handed to NotificeController.
        GameObject notifice = (GameObject)Instantiate(Resources.Load("Notifice"), new Vector3(transform.position.x, transform.position.y + 1.5f, -2), Quaternion.identity);
        notifice.GetComponent<NotificeController>().type = typeNoti;
        notifice.GetComponent<NotificeController>().textMessage = message;    
    }
    //btnClose
	public void OnclickClose()
	{
	    AudioController.Instance.SoundBtnAll();
	    // Delete runs only when the shrink tween completes, so the board is destroyed after the
	    // animation and not before.
	    board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.OutBack).OnComplete(Delete);
	}
    void Delete()
    {
        Destroy(gameObject);
    }
    // onclik button Select Taget
    public void OnclickSelectTaget()
    {
        // Target selection opens only while battles remain. The new menu gets a reference to this
        // board.
        if (GameManager.numberBattle > 0)
        {
            GameObject selectTarget = (GameObject)Instantiate(Resources.Load("Menu/SelectTargetPVP"), transform.position, Quaternion.identity);
            selectTarget.GetComponent<SelectTargetPVPController>().boardPVP = gameObject;
        }
        else
        {
            Notifice(11, "default");
        }
    }
    //unit
    void OnclickSelectUnit(tk2dUIItem uiitem)
    {
        // The clicked item's IndexController index is the unit id.
        int level = uiitem.gameObject.GetComponent<IndexController>().index;
        CheckSelectUnit(level);
    }
    /// <summary>
    /// Works as a toggle. If the id already sits in one of the first totalUnitBattle slots, that
    /// slot is cleared and hidden. Otherwise the id goes into the first empty slot, and when every
    /// slot is full nothing changes. Example with 2 slots holding {3,-1}: selecting 5 gives {3,5},
    /// and then selecting 3 gives {-1,5}.
    /// </summary>
    public void CheckSelectUnit(int id)
    {
        bool check = false;
        //remove choose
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
        //add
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
        // checkPickUnit only turns slots on, which is why the removal branch above hides its slot
        // itself.
        checkPickUnit();
    }
    void checkUnit()
    {

        // A unit is unlocked when its level is at least 1. The loop runs over levelUnit, so
        // boxUnit and imageLockUnit need at least that many entries.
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
        // Only filled slots are shown and ticked. Empty slots are left as they are.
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
    /// <summary>
    /// Here the index is a slot index, not a unit id. The ticked unit is read from the slot before
    /// the slot is cleared.
    /// </summary>
    void OnclickUnitPicked(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        imageTickUnit[GameManager.unitBattle[id]].SetActive(false);
        GameManager.unitBattle[id] = -1;
        UnitSelected[id].gameObject.SetActive(false);
    }
    //skill

    void OnclickSelectSkill(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int level = uiitem.gameObject.GetComponent<IndexController>().index;
        CheckSelectSkill(level);
    }
    /// <summary>
    /// Same toggle as CheckSelectUnit, applied to skillBattle and limited to totalSkillBattle
    /// slots.
    /// </summary>
    public void CheckSelectSkill(int id)
    {
        bool check = false;
        //remove choose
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
        //add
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
    }
    void checkSkill()
    {
        // A skill is unlocked when its level is at least 1, and is clickable only then.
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
    /// <summary>
    /// Shows and ticks only the filled skill slots.
    /// </summary>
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
    /// <summary>
    /// The index is a skill slot index; the skill it holds is unticked before the slot is set to
    /// -1.
    /// </summary>
    void OnclickSkillPicked(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        imageTickSkill[GameManager.skillBattle[id]].SetActive(false);
        GameManager.skillBattle[id] = -1;
        SkillSelected[id].gameObject.SetActive(false);
    }
    // them unit
    void OnclickBuySlotUnit()
    {
        AudioController.Instance.SoundBtnAll();
        // Only checks the 400-gem balance here. The gems are taken in OnclickOK case 0 once the
        // player confirms.
        if (GameManager.totalGem >= 400)
        {
            IdNotifice = 0;
            Bg_Notifice.SetActive(true);
            textMeshQuestion.text = "DO YOU WANT TO OPEN THIS BOX?";
            textMeshQuestion.Commit();
        }
        else
        {
            Notifice(7, "default");
        }
    }
    void OnclickBuySlotSkill()
    {
        AudioController.Instance.SoundBtnAll();
        // Checks for 700000 coins; the coins are deducted later, in OnclickOK case 1.
        if (GameManager.totalCoin >= 700000)
        {
            IdNotifice = 1;
            Bg_Notifice.SetActive(true);
            textMeshQuestion.text = "DO YOU WANT TO OPEN THIS BOX?";
            textMeshQuestion.Commit();
        }
        else
        {
            Notifice(6, "default");
        }
    }
    void OnclickOK()
    {
        AudioController.Instance.SoundBtnAll();
        // The dialog is hidden afterwards in every case. For case 2 the cost is charged only if
        // the server request succeeds.
        switch (IdNotifice)
        {
            case 0:
                GameManager.totalGem -= 400;
                // The count is set to 2 rather than increased, so buying again cannot go above two
                // slots.
                GameManager.totalUnitBattle = 2;
                CheckSlot();
                break;
            case 1:
                GameManager.totalCoin -= 700000;
                GameManager.totalSkillBattle = 2;
                CheckSlot();   
                break;
            case 2:
                Loading = (GameObject)Instantiate(Resources.Load("LoadingConnection"), new Vector3(transform.position.x, transform.position.y, -3), Quaternion.identity);           
                StartCoroutine(ResetEnergyPVP(GameManager.UserID));              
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
    /// Once two slots are open, the buy-slot frame changes sprite and its collider is turned off,
    /// so it cannot be bought again.
    /// </summary>
    void CheckSlot()
    {
        //slot skill
        if (GameManager.totalSkillBattle >= 2)
        {
            slotSkill.SetSprite("Character_SkillBG");
            slotSkill.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        //slot unit
        if (GameManager.totalUnitBattle >= 2)
        {
            slotUnit.SetSprite("BattlePrepare_LockedMentorFrame2");
            slotUnit.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }
    // reset turn
    void OnclickResetTurn()
    {
        AudioController.Instance.SoundBtnAll();
        // Buying battles is offered only when none are left. Notice 12 is shown when battles
        // remain, and notice 7 when there are fewer than 80 gems.
        if (GameManager.numberBattle <= 0)
        {
            if(GameManager.totalGem >= 80)
            {
                IdNotifice = 2;
                Bg_Notifice.SetActive(true);
                textMeshQuestion.text = "DO YOU WANT TO BUY NUMBER BATTLE?";
                textMeshQuestion.Commit();
            }           
            else
            {
                Notifice(7, "default");
            }
        }
        else
        {
            Notifice(12, "default");
        }
    }
	void OnclickHistory()
	{
        AudioController.Instance.SoundBtnAll();
        // Opens the PVP history menu at the board's position.
        UnityEngine.Object.Instantiate(Resources.Load("Menu/HistoryPVP"), transform.position, Quaternion.identity);
    }
    void OnclickRank()
	{
        AudioController.Instance.SoundBtnAll();
        // Opens the PVP ranking menu at the board's position.
        UnityEngine.Object.Instantiate(Resources.Load("Menu/RankingPVP"), transform.position, Quaternion.identity);
    }




}
