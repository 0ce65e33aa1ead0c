/*
 * Runs a popup for viewing and upgrading skills. On start it scales the board in, gives a Spine
 * preview character the skin for GameManager.idPlayer, and shows player stats and which of the
 * eight skill slots are unlocked. Picking a skill stores its index in idbtnSkill. SetInfoSkill and
 * OnclickUpgradeSkill both use that index to read the parallel name, sprite, stat and price
 * tables, and the preview plays that skill's animation. Spine complete and event callbacks then
 * repeat the animation, spawn effects or return to idle. GameManager.Tutorial decides where the
 * tutorial pointer tu is placed, and several handlers later move or destroy it.
 */
using DG.Tweening;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class SkillController : MonoBehaviour
{
    /// <summary>
    /// Indexed by skill slot in the same order as GameManager.levelSkill. checkSkill turns each
    /// collider on and hides its lock image once that skill's level is at least 1.
    /// </summary>
    public BoxCollider[] boxSkill;
    public GameObject[] imageLockSkill;

    /// <summary>
    /// The next four arrays run in parallel with eight entries each and are all indexed by
    /// idbtnSkill.
    /// </summary>
    private string[] nameSkillEN = new string[] { "Fury", "Disrupt", "Myriad", "Energize", "Plunge", "Gash", "Thrust", "Wrath" };
    /// <summary>
    /// SetInfoSkill shows these names when the system language is Vietnamese and the English ones
    /// otherwise.
    /// </summary>
    private string[] nameSkillVN = new string[] { "Cuồng phong", "Di hồn", "Vạn kiếm", "Phục hồi", "Bách Biến", " Kiếm Khí", "Bạo Vũ", "Giáng Long" };
    /// <summary>
    /// Spine animation names. AnimationComplete compares the playing animation with entry 0 to
    /// decide whether to repeat it.
    /// </summary>
    private string[] nameSkill = new string[] { "xuanfengzhan", "fengshen", "tujingjisha", "huixuetuteng", "sanlianzhan", "bengshan", "shihunfengmozhan", "huanglongzhan" };
    private string[] nameSpriteSkillPlayer = new string[] { "Skill_WhirlWind", "Skill_MirrorMaster", "Skill_RushKill", "Skill_HpTotem", "Skill_GENJYURO", "Skill_HillMash", "Skill_SoulSwallow", "Skill_HayCutter" };
    /// <summary>
    /// Indexed by GameManager.idPlayer rather than by skill, so it has nine entries instead of
    /// eight.
    /// </summary>
    private string[] nameskinPlayer = new string[] { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02","JS_07","JS_04" };
    /// <summary>
    /// Twenty display values per skill. For a skill at level L, index L-1 is shown as the current
    /// value and index L as the next. For example, skill 0 at level 3 shows "475" now and "518"
    /// next. Skill 1's entries are count/percent text rather than plain numbers.
    /// </summary>
    private string[][] InfoSkill = new string[][]
    {
        new string[] {"400","437","475","518","569","628","698","783","888","1009","1164","1362","1619","1951","2383","2945","3677","4633","5814","7007"},
        new string[] {"1/30%","1/40%","1/50%","1/60%","1/70%","1/80%","1/90%","1/100%","2/40%","2/50%","2/60%","2/70%","2/80%","2/90%", "2/100%", "3/60%", "3/70%", "3/80%","3/90%" ,"3/100%"},
        new string[] {"1050","1112","1208","1320","1448","1792","2008","2280","2616","3032","3560","4224","5056","6128","7488","9224","11456", "14320", "18000", "22728"},
        new string[] {"300","325","350","382","420","458","496","534","579","630","1332","1410","1488","1566","1636","1662","1712","2640","2787","3000"},
        new string[] {"213","233","256","282","314","351","397","452","521","605","1420","1682","2010","2424","2942","3598","4426","5472","6796","8474" },
        new string[] {"377","420","472","535","614","712","835","990","1186","1436","2632","3244","4029","5035","6328","7992","10131","12886","16435","21009" },
        new string[] {"472","528","600","688","792","1380","1620","1920","2292","2760","3360","4104","5052","6252","7764","9684","12108","15192","19092","24048" },
        new string[] {"382","445","526","629","761","1399","1731","2163","2725","3457","4413","5661","7291","9426","12216","15868","20649","26908","35104","45837" },
    };
    /// <summary>
    /// Nineteen prices per skill, one for each step from level 1 to 20. Index L-1 is the cost of
    /// going from level L to L+1. The level thresholds in SetInfoSkill and OnclickUpgradeSkill
    /// decide whether it is paid in coins or gems. For example, skill 4 at level 10 reads index 9,
    /// which costs 4 gems.
    /// </summary>
    private int[][] priceUpgradeSkill = new int[][]
    {
        new int[] {100,200,300,400,580,800,1120,1540,2000,3000,4000,5800,8000,11200,15600,20000,30000,40000, 58000},
        new int[] {200,360,490,620,854,1240,1856,3002,4600,6900,9200,12540,18400,32560, 20, 30, 50, 100, 200},
        new int[] {300,400,580,800,1120,1540,2000,3000,4000,5800,8000,11200,15600,20000,30000,40000, 58000, 80000, 112000},
        new int[] {110,142,214,284,414,570,800,1100,1428,2142,2856,4142,5714,8000,11142,14284,21428,28570, 40000},
        new int[] {600,800,1100,1480,2000,2800,3600,5000,6600,4,6,9,13,18,24,40,60,80,90},
        new int[] {920,1200,1600,2000,2800,3600,4800,6400,8400,4,6,9,13,18,30,50,70,90,120},
        new int[] {1200,1600,2000,2800,5,7,10,14,20,27,36,45,56,69,80,92,100,120,150},
        new int[] {2800,3800,5000,6600,5,7,10,14,20,27,36,45,56,69,80,92,100,120,150}
    };

    /// <summary>
    /// Scaled from 0.1 to full size in Start and back down in OnclickClose before this object is
    /// destroyed.
    /// </summary>
    public GameObject board;
    public GameObject Player;
    /// <summary>
    /// BtnOn, btnOFF and systemSkill are three-entry tab sets that OnclickBtnAll switches together
    /// by index.
    /// </summary>
    public GameObject[] BtnOn;
    public GameObject[] btnOFF;

    public GameObject[] systemSkill;
    public GameObject MenuShopCon;
    /// <summary>
    /// The upgrade panel. Choosing a skill shows it and OnTap hides it.
    /// </summary>
    public GameObject systemUpgrade;
    /// <summary>
    /// Holds at most one spawned copy at a time. Each MirrorMaster event destroys the old one
    /// before making a new one.
    /// </summary>
    private GameObject _FakeYu;
    /// <summary>
    /// Hidden when the selected skill is at level 20, since there is no next level to show.
    /// </summary>
    public GameObject LVAfter;
    // get text mesh
    public tk2dSprite spriteIconSkill;
    public tk2dSprite spriteCoinAndGem;
    public tk2dTextMesh textMeshnameSkill, textMeshLvNow, textMeshLvAfter, textMeshDamageNow, textMeshDamageAfter, textMeshPrice;
    public tk2dTextMesh textMeshLvPlayer, textMeshMaxEXP, textMeshExpPlayer;
    public tk2dTextMesh[] TexhMeshInfoPlayer;
    public tk2dClippedSprite clipEXP;



    /// <summary>
    /// Counts how many times skill 0's animation has repeated. Both selection paths reset it to 0.
    /// </summary>
    int countSkill1;
    /// <summary>
    /// The currently selected skill, shared by SetInfoSkill and OnclickUpgradeSkill. It must be set
    /// before either of them runs.
    /// </summary>
    int idbtnSkill;
    SkeletonAnimation skeletonPlayer;
    /// <summary>
    /// The tutorial pointer created by TutorialFinish. OnTap, OnclickBtnAll, ShowSkillTutorial and
    /// OnclickUpgradeSkill move or destroy it.
    /// </summary>
    GameObject tu;

    public Transform btnUpgradeSkill, btnSkill1, btnUnit, btnTalent;
    void Start()
    {
        board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        // TutorialFinish runs only after the scale-in finishes, so the pointer is placed over
        // buttons that are already at full size.
        board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).OnComplete(TutorialFinish);

        skeletonPlayer = Player.GetComponent<SkeletonAnimation>();
        // The skin is set before Reset so the rebuilt skeleton uses it.
        skeletonPlayer.initialSkinName = nameskinPlayer[GameManager.idPlayer];
        skeletonPlayer.Reset();

        skeletonPlayer.state.Start += delegate (Spine.AnimationState a, int b) {
            // Each new animation starts from the setup pose, so bone changes left by the previous
            // skill don't carry over.
            skeletonPlayer.skeleton.SetToSetupPose();
        };
        skeletonPlayer.state.Complete += AnimationComplete;
        skeletonPlayer.state.Event += ActiveSkill;

        Settext();
        checkSkill();
    }
    #region tutorial
    /// <summary>
    /// Tutorial steps 1, 2 and 3 put a pointer over the skill button, the unit button and the
    /// talent button. Any other step creates nothing. Step 1 parents the pointer to this object,
    /// while steps 2 and 3 parent it to the button itself. Called from the Start tween and from
    /// OnTap.
    /// </summary>
    public void TutorialFinish()
    {
        if(GameManager.Tutorial == 1)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = transform;
            tu.transform.position = new Vector3(btnSkill1.position.x, btnSkill1.position.y, -2);
            tu.transform.localScale = new Vector3(0.7f,0.7f,0.7f);
            // Gives the pointer's TutorialController a reference back to this popup.
            tu.GetComponent<TutorialController>().SkillCon = this.gameObject;
        }
        else if(GameManager.Tutorial == 2)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = btnUnit;
            tu.transform.position = new Vector3(btnUnit.position.x, btnUnit.position.y, -2);
            tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            tu.GetComponent<TutorialController>().SkillCon = this.gameObject;
        }
        else if(GameManager.Tutorial == 3)
        {
            tu = Instantiate(Resources.Load("Tutorial")) as GameObject;
            tu.transform.parent = btnTalent;
            tu.transform.position = new Vector3(btnTalent.position.x, btnTalent.position.y, -2);
            tu.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            tu.GetComponent<TutorialController>().SkillCon = this.gameObject;
        }
    }
    #endregion
    public void SetInfoPlayerAgain()
    {
        MenuShopCon.GetComponent<MenuShopController>().SetTextInfoPlayer();
    }
    /// <summary>
    /// The loop bound comes from GameManager.levelSkill, so boxSkill and imageLockSkill must have
    /// at least that many entries. A level of 0 means locked: the collider is disabled and the lock
    /// image is shown.
    /// </summary>
    void checkSkill()
    {
        for(int i = 0; i < GameManager.levelSkill.Length; i++)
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
    /// levelPlayer is 1-based, so the max-EXP table is read at levelPlayer-1. Level 40 gets a fixed
    /// clip offset of -1 instead of the EXP-based one.
    /// </summary>
    void Settext()
    {
        textMeshLvPlayer.text = GameManager.levelPlayer.ToString();
        textMeshLvPlayer.Commit();
        textMeshExpPlayer.text = GameManager.ExpPlayer.ToString();
        textMeshExpPlayer.Commit();
        textMeshMaxEXP.text = GameManager.maxExpPLayer[GameManager.levelPlayer-1].ToString();
        textMeshMaxEXP.Commit();

        // The six stat slots run in this order: damage, HP, IAS, armor, ICD, crit.
        TexhMeshInfoPlayer[0].text = GameManager.DamagePlayer.ToString();
        TexhMeshInfoPlayer[1].text = GameManager.HpPlayer.ToString();
        TexhMeshInfoPlayer[2].text = GameManager.IASPlayer.ToString();
        TexhMeshInfoPlayer[3].text = GameManager.ArmorPlayer.ToString();
        TexhMeshInfoPlayer[4].text = GameManager.ICDPlayer.ToString();
        TexhMeshInfoPlayer[5].text = GameManager.CritPlayer.ToString();

        if(GameManager.levelPlayer == 40)
        {
            clipEXP.ClipRect = new Rect(-1, 0, 1, 1);
        }
        else
        {
            clipEXP.ClipRect = new Rect((-1 + GameManager.ExpPlayer / GameManager.maxExpPLayer[GameManager.levelPlayer-1]), 0, 1, 1);
        }
        
    }

    #region Skill Player
    /// <summary>
    /// Skill 0 replays itself until countSkill1 reaches 10. With the count starting at 0, it plays
    /// 11 times in total before going idle. Every other animation goes to looping idle. The idle
    /// check stops the loop from restarting idle on each completed cycle.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        if (skeletonPlayer.AnimationName == nameSkill[0])
        {
            if (countSkill1 < 10)
            {
                countSkill1++;
                skeletonPlayer.state.SetAnimation(0, nameSkill[0],false);
            }
            else
            {
                if (skeletonPlayer.AnimationName != "idle")
                {
                    skeletonPlayer.state.SetAnimation(0, "idle", true);
                }
            }            
        }
        else
        {
            if (skeletonPlayer.AnimationName != "idle")
            {
                skeletonPlayer.state.SetAnimation(0, "idle", true);
            }
        }
    }
    /// <summary>
    /// Reacts to events fired from inside skill animations, matching them by the event's string
    /// form. Each of the three HillMash events spawns its own projectile, which is pushed right
    /// with a force of 1000.
    /// </summary>
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if(e.ToString() == "skillAttackHillMash1" || e.ToString() == "skillAttackHillMash2" || e.ToString() == "skillAttackHillMash3")
        {
            GameObject sk6 = Instantiate(Resources.Load("Menu/skill6YU"), Player.transform.position + new Vector3(0.6f, 0.6f, 0), Quaternion.identity) as GameObject;
            sk6.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1000);
        }
        else if(e.ToString() =="skillAttackMirrorMaster")
        {
            // Removes the previous copy so repeated MirrorMaster events never leave more than one.
            if(_FakeYu != null)
            {
                Destroy(_FakeYu);
            }
            _FakeYu = Instantiate(Resources.Load("Menu/FakeYU"), Player.transform.position + new Vector3(1.5f, -0.5f, 0), Quaternion.identity) as GameObject;
        }
    }
    #endregion

    /// <summary>
    /// The board shrinks and Delete destroys the popup when the tween ends. At tutorial step 4,
    /// MenuShopController.Tutorial3 is called straight away without waiting for the tween.
    /// </summary>
    public void OnclickClose()
    {
        AudioController.Instance.SoundBtnAll();
        board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(Delete);
        if (GameManager.Tutorial == 4)
        {
            MenuShopCon.GetComponent<MenuShopController>().Tutorial3();
        }
    }
    private void Delete()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Reads the slot index from the tapped item's IndexController. Tapping the skill whose
    /// animation is already playing does nothing, which avoids restarting it. Skill 3 also spawns
    /// an effect 0.6 units above the player.
    /// </summary>
    private void OnclickSkill(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnAll();
        idbtnSkill = uiitem.gameObject.GetComponent<IndexController>().index;
        countSkill1 = 0;
        if (skeletonPlayer.AnimationName != nameSkill[idbtnSkill])
        {
            systemUpgrade.SetActive(true);
            SetInfoSkill();
            skeletonPlayer.state.SetAnimation(0, nameSkill[idbtnSkill], false);
            if(idbtnSkill == 3)
            {
                Instantiate(Resources.Load("Menu/skill4YU"), Player.transform.position + new Vector3(0, 0.6f, 0), Quaternion.identity);
            }
        }
    }
    // for tutorial
    public void ShowSkillTutorial()
    {
        // Selects skill 0 the same way a tap would, then moves the existing pointer onto the
        // upgrade button. tu must already exist.
        idbtnSkill = 0;
        countSkill1 = 0;
        if (skeletonPlayer.AnimationName != nameSkill[idbtnSkill])
        {
            systemUpgrade.SetActive(true);
            SetInfoSkill();
            skeletonPlayer.state.SetAnimation(0, nameSkill[idbtnSkill], false);
        }
        tu.transform.position = btnUpgradeSkill.position;
    }
    /// <summary>
    /// Reads index level-1 from the tables, so the selected skill must be at least level 1. The
    /// currency-icon thresholds here must match the ones OnclickUpgradeSkill uses to charge, or the
    /// icon will show the wrong currency.
    /// </summary>
    void SetInfoSkill()
    {
        spriteIconSkill.SetSprite(nameSpriteSkillPlayer[idbtnSkill]);
       
        // set sentence have 2 language 
        if (Application.systemLanguage == SystemLanguage.Vietnamese)
        {
            textMeshnameSkill.text = nameSkillVN[idbtnSkill];
        }
        else
        {
            textMeshnameSkill.text = nameSkillEN[idbtnSkill];
        }
        
        textMeshnameSkill.Commit();
        textMeshLvNow.text = GameManager.levelSkill[idbtnSkill].ToString();
        textMeshDamageNow.text = InfoSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
        // Level 20 is the cap: the next-level block is hidden and the price reads 0.
        if (GameManager.levelSkill[idbtnSkill] == 20)
        {
            LVAfter.SetActive(false);
            textMeshPrice.text = "0";
            spriteCoinAndGem.SetSprite("UpLevel_CoinSlot");
        }
        else
        {
            LVAfter.SetActive(true);
            textMeshLvAfter.text = (GameManager.levelSkill[idbtnSkill] + 1).ToString();
            textMeshDamageAfter.text = InfoSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill]];
            textMeshPrice.text = priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1].ToString();

            // Skill 1 switches to gems at level 15, skills 4 and 5 at level 10, and skills 6 and 7
            // at level 5. All other skills always cost coins.
            if (idbtnSkill == 1)
            {
                if (GameManager.levelSkill[idbtnSkill] < 15)
                {
                    spriteCoinAndGem.SetSprite("UpLevel_CoinSlot");
                }
                else
                {
                    spriteCoinAndGem.SetSprite("UpLevel_DiamondSlot");
                }
            }
            else if (idbtnSkill == 4 || idbtnSkill == 5)
            {
                if (GameManager.levelSkill[idbtnSkill] < 10)
                {
                    spriteCoinAndGem.SetSprite("UpLevel_CoinSlot");
                }
                else
                {
                    spriteCoinAndGem.SetSprite("UpLevel_DiamondSlot");
                }
            }
            else if (idbtnSkill == 6 || idbtnSkill == 7)
            {
                if (GameManager.levelSkill[idbtnSkill] < 5)
                {
                    spriteCoinAndGem.SetSprite("UpLevel_CoinSlot");
                }
                else
                {
                    spriteCoinAndGem.SetSprite("UpLevel_DiamondSlot");
                }
            }
            else
            {
                spriteCoinAndGem.SetSprite("UpLevel_CoinSlot");
            }
        }

    }

    /// <summary>
    /// Below level 20, it charges the price at index level-1 in coins or gems using the same
    /// thresholds as SetInfoSkill. It then raises the level by one, or asks MenuShopController to
    /// highlight the coin or gem total that is too low. For example, skill 6 at level 4 costs 2800
    /// coins, and at level 5 it costs 5 gems. The panel refreshes whether or not the purchase went
    /// through.
    /// </summary>
    public void OnclickUpgradeSkill()
    {
        AudioController.Instance.SoundBtnAll();
        if (GameManager.levelSkill[idbtnSkill] < 20)
        {
            if (idbtnSkill == 1)
            {
                if (GameManager.levelSkill[idbtnSkill] < 15)
                {
                    if (GameManager.totalCoin >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                    {
                        AudioController.Instance.SoundUpgradeSkill();
                        GameManager.totalCoin -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                        GameManager.levelSkill[idbtnSkill] += 1;
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                    }
                }
                else
                {
                    if (GameManager.totalGem >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                    {
                        AudioController.Instance.SoundUpgradeSkill();
                        GameManager.totalGem -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                        GameManager.levelSkill[idbtnSkill] += 1;
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
                    }
                }
            }
            else if(idbtnSkill == 4 || idbtnSkill == 5)
            {
                if (GameManager.levelSkill[idbtnSkill] < 10)
                {
                    if (GameManager.totalCoin >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                    {
                        AudioController.Instance.SoundUpgradeSkill();
                        GameManager.totalCoin -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                        GameManager.levelSkill[idbtnSkill] += 1;
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                    }
                }
                else
                {
                    if (GameManager.totalGem >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                    {
                        AudioController.Instance.SoundUpgradeSkill();
                        GameManager.totalGem -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                        GameManager.levelSkill[idbtnSkill] += 1;
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
                    }
                }
            }
            else if(idbtnSkill == 6 || idbtnSkill == 7)
            {
                if (GameManager.levelSkill[idbtnSkill] < 5)
                {
                    if (GameManager.totalCoin >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                    {
                        AudioController.Instance.SoundUpgradeSkill();
                        GameManager.totalCoin -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                        GameManager.levelSkill[idbtnSkill] += 1;
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                    }
                }
                else
                {
                    if (GameManager.totalGem >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                    {
                        AudioController.Instance.SoundUpgradeSkill();
                        GameManager.totalGem -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                        GameManager.levelSkill[idbtnSkill] += 1;
                    }
                    else
                    {
                        MenuShopCon.GetComponent<MenuShopController>().ChangeColortextGem();
                    }
                }
            }
            else
            {
                if (GameManager.totalCoin >= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1])
                {
                    AudioController.Instance.SoundUpgradeSkill();
                    GameManager.totalCoin -= priceUpgradeSkill[idbtnSkill][GameManager.levelSkill[idbtnSkill] - 1];
                    GameManager.levelSkill[idbtnSkill] += 1;
                }
                else
                {
                    MenuShopCon.GetComponent<MenuShopController>().ChangeColortextCoin();
                }
            }
            // Refreshes the price, icon and values for the new level, or redraws the same level if
            // the player couldn't pay.
            SetInfoSkill();
        }
        // Runs even when the skill is already at level 20. During tutorial step 2 with
        // TutorialNoSave 10, it moves the pointer to local offset (1, 0, 0) from its parent.
        if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 10)
        {
            tu.transform.localPosition = new Vector3(1, 0, 0);
        }
    }

    #region btn close
    /// <summary>
    /// Hides the upgrade panel. During tutorial step 2 with TutorialNoSave 1, it replaces the
    /// pointer by calling TutorialFinish, which puts a new one over the unit button.
    /// </summary>
    public void OnTap()
    {
        AudioController.Instance.SoundBtnAll();
        systemUpgrade.SetActive(false);
        if (GameManager.Tutorial == 2 && GameManager.TutorialNoSave == 1)
        {
            if (tu != null)
            {
                Destroy(tu);
            }
            TutorialFinish();
        }
    }
    /// <summary>
    /// Plays the tap sound and gets the tab index from the item's IndexController before switching
    /// tabs.
    /// </summary>
    private void OnclickAllBtn(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundBtnTap();
        int id = uiitem.gameObject.GetComponent<IndexController>().index;
        OnclickBtnAll(id);
    }
    /// <summary>
    /// There are exactly three tabs: the one whose index matches id is turned on and the others
    /// off, so an id outside 0 to 2 turns all of them off. Tab 0 also refreshes the player stats.
    /// Any tutorial pointer is destroyed on every tab change.
    /// </summary>
    public void OnclickBtnAll(int id)
    {

        for (int i = 0; i < 3; i++)
        {
            if (i == id)
            {
                BtnOn[i].SetActive(true);
                systemSkill[i].SetActive(true);
                btnOFF[i].SetActive(false);
            }
            else
            {
                btnOFF[i].SetActive(true);
                BtnOn[i].SetActive(false);
                systemSkill[i].SetActive(false);
            }
        }
        if(id == 0)
        {
            Settext();
        }
        //check tutorial
        if(tu != null)
        {
            Destroy(tu);
        }
    }
    #endregion

    /// <summary>
    /// Passes index 6 to MenuShopController.ClickBtnRight.
    /// </summary>
    public void OpenTabEndless()
    {
        MenuShopCon.GetComponent<MenuShopController>().ClickBtnRight(6);
    }
}
