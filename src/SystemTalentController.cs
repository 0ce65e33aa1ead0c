/*
 * Shows the talent screen with three trees of talents. The player picks a tree tab and a talent,
 * reads its value at the current level, and spends points from GameManager.totalTalent to raise
 * its level up to a per-talent cap. Levels live in GameManager.levelTalent1/2/3 and values in
 * GameManager.InfoTalent1/2/3, indexed as [talent][level]. After each change, SetTalent refreshes
 * the counters, node visuals and info text, and asks skillcon to recompute player stats. A reset
 * costs 100 gems and returns every spent point. At tutorial steps 3 and 4, a pointer guides the
 * player to the add-point and close buttons.
 */
using UnityEngine;
using DG.Tweening;
public class SystemTalentController : MonoBehaviour {

    /// <summary>
    /// Local positions for the selection highlight, one per talent index 0 to 6 around a ring, plus
    /// the centre for index 7.
    /// </summary>
    Vector3[] posSelected = {new Vector3(0f,1.44f,0f),new Vector3(1.25f,0.74f,0f),new Vector3(1.42f,-0.43f,0f),
         new Vector3(0.7f,-1.35f,0f),new Vector3(-0.7f,-1.3f,0f),new Vector3(-1.41f,-0.42f,0f),
         new Vector3(-1.28f,0.73f,0f),Vector3.zero};
    /// <summary>
    /// Highlight sprite name for each tree, indexed by idbtnTalent.
    /// </summary>
    string[] nameSelected = { "Talent_AttackChosenLight", "Talent_DefChosenLight", "Talent_MentorChosenLight" };

    public GameObject[] BtnOn;
    public GameObject[] btnOFF;
    public GameObject[] systemTalent;

    public GameObject[] talent1;
    public GameObject[] talent2;
    public GameObject[] talent3;

    public GameObject BGNotifice;

    public tk2dSprite spriteSelected;

    public tk2dTextMesh textMeshtotalTalent;
    public tk2dTextMesh textMeshnumberTalent1;
    public tk2dTextMesh textMeshnumberTalent2;
    public tk2dTextMesh textMeshnumberTalent3;
    public tk2dTextMesh textMeshInfoTalent;

    int idbtnTalent;
    int talent;
    int totaltalent1, totaltalent2, totaltalent3;
    public SkillController skillcon;
    //Tutorial
    GameObject tu;
    public Transform btnAddpoint, btnClose;

    /// <summary>
    /// Description per talent index. Start replaces these three arrays with the Vietnamese or
    /// English sets below.
    /// </summary>
    string[] nameMissionTalent1={"Tăng sát thương","Có khả năng đánh lùi địch","90% cơ hội hút máu",
        "Lấy máu khi quái chết","Tăng tốc độ đánh","Tăng sát thương chí mạng","Tăng tỷ lệ chí mạng","Tăng thời gian Ultimate"};
    string[] nameMissionTalent2 = { "Tăng máu", "Tăng khả năng phản đòn", "Máu dưới 40% sẽ tăng thủ", 
         "Có cơ hội ngăn chặn sát thương", "Lấy máu đồng đội khi họ bị chết", "Mỗi 6 giây tự đông hồi máu", 
         "Tăng thủ", "Khi hồi sinh thủ vô hạn trong" };
    string[] nameMissionTalent3 = { "Giảm thời gian triệu hồi lính", "Tăng sát thương của lính", "Tăng tốc độ đánh của lính",
         "Giảm thời gian triệu hội lính ban đầu", "Tăng thời gian chiến đấu của lính", "Tăng thủ của lính", "Tăng máu của lính", 
         "Khi lính chết gây sát thương xung quanh" };

    string[] nameMissionTalent1EN = { "Increase Attack Damage", "Have push back chance", "90% Life steal rate",
        "Healing when the monster died","Increase Attack Speed","Increase Critical Damage","Increase Critical Rate","Increase Ultimate Duration"};
    string[] nameMissionTalent2EN = { "Increase Health", "Increase Reflect Attack Chance", "Increase Defense When Health Less 40%", 
         "Have Dodge Chance", "Healing When Friendly Unit Died", "Character automatically regenerates health", 
         "Increase Defense", "Once resurrection, immortal in" };
    string[] nameMissionTalent3EN = { "Decrease The Summon Unit's Cooldown", "Increase Unit's Damage", "Increase Unit's Attack Speed",
         "Decrease The First Summon Unit's Cooldown", "Increase Unit's Duration", "Increase Unit's Defense", "Increase Unit's Health",
         "Make Damage Within Range, When Unit Died" };

    string[] nameMissionTalent1VI = { "Tăng sát thương", "Có khả năng đánh lùi địch", "90% cơ hội hút máu",
        "Lấy máu khi quái chết","Tăng tốc độ đánh","Tăng sát thương chí mạng","Tăng tỷ lệ chí mạng","Tăng thời gian Ultimate"};
    string[] nameMissionTalent2VI = { "Tăng máu", "Tăng khả năng phản đòn", "Máu dưới 40% sẽ tăng thủ", 
         "Có cơ hội ngăn chặn sát thương", "Lấy máu đồng đội khi họ bị chết", "Mỗi 6 giây tự đông hồi máu", 
         "Tăng thủ", "Khi hồi sinh thủ vô hạn trong" };
    string[] nameMissionTalent3VI = { "Giảm thời gian triệu hồi lính", "Tăng sát thương của lính", "Tăng tốc độ đánh của lính",
         "Giảm thời gian triệu hội lính ban đầu", "Tăng thời gian chiến đấu của lính", "Tăng thủ của lính", "Tăng máu của lính", 
         "Khi lính chết gây sát thương xung quanh" };
    /// <summary>
    /// Level cap by talent index, shared by all three trees: talent 0 can reach level 6, and talent
    /// 7 only level 1.
    /// </summary>
    int[] maxTalent = { 6, 3, 3, 2, 2, 3, 3, 1 };
    /// <summary>
    /// At tutorial step 3, the pointer is parented to the add-point button at z = -2.
    /// OnclickAddPointTalent later moves it to the close button.
    /// </summary>
    void OnEnable()
    {
        if (GameManager.Tutorial == 3)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = btnAddpoint;
            tu.transform.position = new Vector3(btnAddpoint.position.x, btnAddpoint.position.y, -2);
            tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            tu.GetComponent<TutorialController>().SystemTalent = gameObject;
        }
    }
	/// <summary>
	/// Language must be chosen before SetTalent, because SetTalent ends in SetInfoTalent, which
	/// reads these arrays.
	/// </summary>
	void Start () {
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            nameMissionTalent1 = nameMissionTalent1VI;
            nameMissionTalent2 = nameMissionTalent2VI; 
            nameMissionTalent3 = nameMissionTalent3VI;
        }
        else
        {
            nameMissionTalent1 = nameMissionTalent1EN;
            nameMissionTalent2 = nameMissionTalent2EN;
            nameMissionTalent3 = nameMissionTalent3EN;
        }
        SetTalent();
	}
    public void OnclickClose()
    {
        skillcon.OnclickClose();
    }
    void SetInfoTalent()
    {
        // Talent 7 in trees 0 and 1 is a duration in seconds. In tree 2, talents 0, 3 and 4 are
        // seconds, and talent 7 has no value shown.
        switch(idbtnTalent)
        {
            // Each tree reads its own value table at the talent's current level; for example, tree
            // 0 at level 2 shows InfoTalent1[talent][2].
            case 0:
                if (talent != 7)
                {
                    textMeshInfoTalent.text = nameMissionTalent1[talent] + " " + GameManager.InfoTalent1[talent][GameManager.levelTalent1[talent]].ToString() + " %";
                }
                else
                    textMeshInfoTalent.text = nameMissionTalent1[talent] + " " + GameManager.InfoTalent1[talent][GameManager.levelTalent1[talent]].ToString() + "s";
                // Commit is needed for the tk2d text mesh to show the new text.
                textMeshInfoTalent.Commit();
                break;
            case 1:
                if (talent != 7)
                {
                    textMeshInfoTalent.text = nameMissionTalent2[talent] + " " + GameManager.InfoTalent2[talent][GameManager.levelTalent2[talent]].ToString() + " %";
                }
                else
                    textMeshInfoTalent.text = nameMissionTalent2[talent] + " " + GameManager.InfoTalent2[talent][GameManager.levelTalent2[talent]].ToString() + "s";
                textMeshInfoTalent.Commit();
                break;
            case 2:
                if (talent != 0 && talent != 3 && talent != 4 && talent != 7)
                {
                    textMeshInfoTalent.text = nameMissionTalent3[talent] + " " + GameManager.InfoTalent3[talent][GameManager.levelTalent3[talent]].ToString() + " %";
                }
                else if (talent == 7)
                {
                    textMeshInfoTalent.text = nameMissionTalent3[talent];

                }
                else
                    textMeshInfoTalent.text = nameMissionTalent3[talent] + " " + GameManager.InfoTalent3[talent][GameManager.levelTalent3[talent]].ToString() + "s";
                textMeshInfoTalent.Commit();
                break;
        }
    }
    /// <summary>
    /// Switching trees shows only the chosen tab, resets the selection to talent 0 and its
    /// highlight position, and then refreshes that tree's nodes.
    /// </summary>
    void OnclickbtnTalent(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        idbtnTalent=uiitem.gameObject.GetComponent<IndexController>().index;
        for(int i=0;i<3;i++)
        {
            if(i==idbtnTalent)
            {
                BtnOn[i].SetActive(true);
                systemTalent[i].SetActive(true);

                btnOFF[i].SetActive(false);
            }
            else
            {

                btnOFF[i].SetActive(true);
                BtnOn[i].SetActive(false);

                systemTalent[i].SetActive(false);
            }
        }
        spriteSelected.SetSprite(nameSelected[idbtnTalent]);
        SelectedMove(0);
        talent = 0;
        SetTalent();
    }
    /// <summary>
    /// The three handlers are identical; each reads the talent index from the clicked node and
    /// updates the highlight and info text for the current tree.
    /// </summary>
    void OnclickTalent1(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        talent=uiitem.gameObject.GetComponent<IndexController>().index;
        SelectedMove(talent);
        SetInfoTalent();
    }
    void OnclickTalent2(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        talent=uiitem.gameObject.GetComponent<IndexController>().index;
        SelectedMove(talent);
        SetInfoTalent();
    }
    void OnclickTalent3(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        talent=uiitem.gameObject.GetComponent<IndexController>().index;
        SelectedMove(talent);
        SetInfoTalent();
    }
    void SelectedMove(int id)
    {
        spriteSelected.gameObject.transform.localPosition = posSelected[id];
    }
    /// <summary>
    /// A point is spent only if one is available and the selected talent is below its cap in
    /// maxTalent. At the cap, nothing changes, but the screens still refresh.
    /// </summary>
    public void OnclickAddPointTalent()
    {
        AudioController.Instance.SoundBtnAll();
        if (GameManager.totalTalent > 0)
        {
            switch (idbtnTalent)
            {
                case 0:
                    if (GameManager.levelTalent1[talent] < maxTalent[talent])
                    {
                        GameManager.levelTalent1[talent]++;
                        GameManager.totalTalent--;
                    }
                    break;
                case 1:
                    if (GameManager.levelTalent2[talent] < maxTalent[talent])
                    {
                        GameManager.levelTalent2[talent]++;
                        GameManager.totalTalent--;
                    }
                    break;
                case 2:
                    if (GameManager.levelTalent3[talent] < maxTalent[talent])
                    {
                        GameManager.levelTalent3[talent]++;
                        GameManager.totalTalent--;
                    }
                    break;
            }
            SetTalent();
            SetInfoTalent();
        }
        //Tutorial
        if (GameManager.Tutorial == 4 && GameManager.TutorialNoSave == 10)
        {
            // At tutorial step 4, sub-step 10, the pointer made in OnEnable moves to the close
            // button, even if no point was spent on this click.
            tu.transform.position = btnClose.position;
        }
    }
    /// <summary>
    /// The level sums for all three trees are taken over talent1.Length indices, so each level
    /// array must be at least that long.
    /// </summary>
    void SetTalent()
    {
        totaltalent1 = 0;
        totaltalent2 = 0;
        totaltalent3 = 0;
        for (int j = 0; j < talent1.Length; j++)
        {
            totaltalent1 += GameManager.levelTalent1[j];
            totaltalent2 += GameManager.levelTalent2[j];
            totaltalent3 += GameManager.levelTalent3[j];
        }
        // Only the visible tree's nodes are refreshed; the other trees' counters above are still
        // updated.
        switch (idbtnTalent)
        {
            case 0:
                for (int i = 0; i < talent1.Length; i++)
                {
                    talent1[i].GetComponent<TalentController>().SetAllTalent();
                }
                break;
            case 1:
                for (int i = 0; i < talent2.Length; i++)
                {
                    talent2[i].GetComponent<TalentController>().SetAllTalent();
                }
                break;
            case 2:
                for (int i = 0; i < talent3.Length; i++)
                {
                    talent3[i].GetComponent<TalentController>().SetAllTalent();
                }
                break;
        }

        SetInfoTalent();

        textMeshnumberTalent1.text = totaltalent1.ToString();
        textMeshnumberTalent1.Commit();
        textMeshnumberTalent2.text = totaltalent2.ToString();
        textMeshnumberTalent2.Commit();
        textMeshnumberTalent3.text = totaltalent3.ToString();
        textMeshnumberTalent3.Commit();

        textMeshtotalTalent.text = GameManager.totalTalent.ToString();
        // Propagates the new talent levels into the player stats shown by skillcon.
        skillcon.SetInfoPlayerAgain();

    }
    /// <summary>
    /// Opens the reset confirmation; OnclickOK or OnclickNO closes it.
    /// </summary>
    void OnclickResetTalent()
    {
        AudioController.Instance.SoundBtnAll();
        BGNotifice.SetActive(true);
    }
    void OnclickNO()
    {
        AudioController.Instance.SoundBtnAll();
        BGNotifice.SetActive(false);
    }
    void OnclickOK()
    {
        AudioController.Instance.SoundBtnAll();
        // Without 100 gems, nothing happens and the confirmation stays open.
        if (GameManager.totalGem >= 100)
        {
            GameManager.totalGem -= 100;
            totaltalent1 = 0;
            totaltalent2 = 0;
            totaltalent3 = 0;
            for (int i = 0; i < talent1.Length; i++)
            {
                totaltalent1 += GameManager.levelTalent1[i];
                totaltalent2 += GameManager.levelTalent2[i];
                totaltalent3 += GameManager.levelTalent3[i];
            }
            // Spent levels are refunded as points: levels summing 4 + 2 + 1 with 3 points unspent
            // leave totalTalent at 10, before all levels are zeroed below.
            GameManager.totalTalent = GameManager.totalTalent + totaltalent1 + totaltalent2 + totaltalent3;
            for (int i = 0; i < talent1.Length; i++)
            {
                GameManager.levelTalent1[i] = 0;
                GameManager.levelTalent2[i] = 0;
                GameManager.levelTalent3[i] = 0;
            }
            BGNotifice.SetActive(false);
            SetTalent();
            SetInfoTalent();
        }
    }
    /// <summary>
    /// Closes the skill screen through skillcon, then opens its endless tab.
    /// </summary>
    void OnclickEarnPoint()
    {
        skillcon.OnclickClose();
        skillcon.OpenTabEndless();
    }
}
