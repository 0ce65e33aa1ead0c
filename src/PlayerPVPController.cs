/*
 * Moves a player character right, raycasts ahead every frame, and switches between running, a
 * basic attack and the active skill animation. Damage is dealt from Spine animation events:
 * ActiveSkill maps each event name to a hit on the last raycast target, an area hit through
 * KillEnemy or KillEnemy2Phia, clone spawning, a projectile or a heal. When an animation
 * completes, AnimationComplete and FinishAnim clear the action flags and fire a ready skill. Each
 * of the two skill slots pairs a 32 second coroutine that disables its collider with an Invoke
 * chain that sets canSkill1 or canSkill2. Incoming damage goes through get_hitEnemy, which applies
 * armor, crits and talent effects and then moves the clipped health bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using DG.Tweening;
using Spine.Unity;

public class PlayerPVPController : MonoBehaviour
{
    /// <summary>
    /// Every value here is a starting default: Start overwrites healthMaxPlayer from GameManager,
    /// and distanceCanAttack is the raycast reach used in Update.
    /// </summary>
    private float speed = 3, healthMaxPlayer = 1000, distanceCanAttack = 2.5f;
    Vector3 mouseposition;
    public Transform attack;
    int damagePlayer = 20, maxClone = 1;
    LayerMask mask;
    RaycastHit2D hit;
    public tk2dClippedSprite clipHealth;
    public tk2dTextMesh textMeshHealthMax, textMeshHealthProgress;
    /// <summary>
    /// Spine animation names indexed by skill id, the values stored in GameManager.skillBattle.
    /// nameSpriteSkill holds the icon sprites in the same order.
    /// </summary>
    private string[] nameSkill = new string[8] { "xuanfengzhan", "fengshen", "tujingjisha", "huixuetuteng", "sanlianzhan", "bengshan", "shihunfengmozhan", "huanglongzhan" };
    private string[] nameSpriteSkill = new string[8] { "Skill_WhirlWind", "Skill_MirrorMaster", "Skill_RushKill", "Skill_HpTotem", "Skill_GENJYURO", "Skill_HillMash", "Skill_SoulSwallow", "Skill_HayCutter" };
    /// <summary>
    /// Skins indexed by GameManager.idPlayer, so ids 0 to 8 are valid.
    /// </summary>
    private string[] nameskinPlayer = new string[9] { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02", "JS_07", "JS_04" };
    /// <summary>
    /// One row per skill id in nameSkill order and one column per skill level, read as level minus
    /// one. Row 1 holds percentages for the clone stats, and row 3 holds the heal amount.
    /// </summary>
    private int[][] DamageAllSkill = new int[8][]
 {
     new int[20] {400,437,475,518,569,628,698,783,888,1009,1164,1362,1619,1951,2383,2945,3677,4633,5814,7007},
     new int[20] {30,40,50,60,70,80,90,100,40,50,60,70,80,90,100,60,70,80,90,100},
     new int[20] {1050,1112,1208,1320,1448,1792,2008,2280,2616,3032,3560,4224,5056,6128,7488,9224,11456,14320,18000,22728},
     new int[20] {300,325,350,382,420,458,496,534,579,630,1332,1410,1488,1566,1636,1662,1712,2640,2787,3000},
     new int[20] {213,233,256,282,314,351,397,452,521,605,1420,1682,2010,2424,2942,3598,4426,5472,6796,8474},
     new int[20] {377,420,472,535,614,712,835,990,1186,1436,2632,3244,4029,5035,6328,7992,10131,12886,16435,21009},
     new int[20] {472,528,600,688,792,1380,1620,1920,2292,2760,3360,4104,5052,6252,7764,9684,12108,15192,19092,24048},
     new int[20] {382,445,526,629,761,1399,1731,2163,2725,3457,4413,5661,7291,9426,12216,15868,20649,26908,35104,45837}
 };

    // Default Data
    private SkeletonAnimation skeletonPlayer;
    private float mousex, mousey;
    /// <summary>
    /// currentHealth keeps the starting total and is the cap and the health bar scale, while
    /// healthMaxPlayer holds the live value that damage lowers and heals raise.
    /// </summary>
    private float currentHealth, distance;
    /// <summary>
    /// Damage multipliers derived from armor in SetDataPlayer. The Little pair comes from the
    /// talent-boosted armor and is used at low health.
    /// </summary>
    private float Armor, Armorlittle, Ratearmor, RatearmorLittle;
    private int typeOfPlayer, countSkill1, countskill, damageReceive;
    private float HealthCooldown;
    /// <summary>
    /// isSkill1 and isSkill2 are cleared only by FinishAnim, and isAttacking too, so the character
    /// stands still until the current animation completes.
    /// </summary>
    private bool isDeath, isSkill1, isSkill2, canSkill1, canSkill2, isTake, isAttacking;
    /// <summary>
    /// Set to 2, so the first cooldown in Start ends after about two ticks. Each later cooldown is
    /// reset to 32.
    /// </summary>
    private int countdownSkill1 = 2, countdownSkill2 = 2;
    private int[] dmgSkill = new int[8];

    public GameObject[] iconSkill;
    private GameObject _Tree;
    public GameObject[] layerMaskBlack;
    public GameObject _Player;
    public BoxCollider[] Boxskill;
    public UIPVPController _UIPVP;
    public CameraPVPController CMR;
    int randomblockdamage, randomCrit;
    /// <summary>
    /// Order matters: the skin has to be set before Reset applies it, and the handlers must be
    /// attached before any animation plays. The two cooldowns started at the end lock both skill
    /// slots when play begins.
    /// </summary>
    void Start()
    {
        typeOfPlayer = GameManager.idPlayer;
        skeletonPlayer = GetComponentInChildren<SkeletonAnimation>();
        skeletonPlayer.initialSkinName = nameskinPlayer[typeOfPlayer];
        skeletonPlayer.Reset();
        // Resets the skeleton to its setup pose whenever a new animation starts, so bones and
        // attachments left by the previous animation don't carry over.
        skeletonPlayer.state.Start += (Spine.AnimationState a, int b) =>
        {
            skeletonPlayer.skeleton.SetToSetupPose();
        };
        skeletonPlayer.state.Complete += AnimationComplete;
        skeletonPlayer.state.Event += ActiveSkill;
        CheckSkill();
        SetDataPlayer();
        SetDamageSkill();
        StartCoroutine(countDownSkill(0));
        StartCoroutine(countDownSkill(1));
        // The inverted mask lets the raycast hit every layer except the player's own side and
        // bullets.
        mask = ~((1 << LayerMask.NameToLayer("PlayerPVP")) | (1 << LayerMask.NameToLayer("UnitPVP")) | (1 << LayerMask.NameToLayer("Bullet")));
    }
    /// <summary>
    /// Skill levels are 1-based, so level 0 leaves the damage at 0 and levels 1 to 20 select a
    /// column. For example, level 3 of skill 2 gives 1208.
    /// </summary>
    void SetDamageSkill()
    {
        for (int i = 0; i < dmgSkill.Length; i++)
        {
                if (GameManager.levelSkill[i] > 0)
                {
                    dmgSkill[i] = DamageAllSkill[i][GameManager.levelSkill[i] - 1];
                }
        }
    }
    /// <summary>
    /// Armor gives a multiplier of 1 - a/(a+1) with a = Armor*0.0004, switching to 1 - a/(a+1.2)
    /// with a = Armor*0.0007 above 5000. For example, armor 1000 gives a = 0.4 and a rate of about
    /// 0.714, so a 100-point hit lands as 71.
    /// </summary>
    void SetDataPlayer()
    {
        healthMaxPlayer = GameManager.HpPlayer;
        damagePlayer = GameManager.DamagePlayer;
        Armor = GameManager.ArmorPlayer;
        Armorlittle = Armor + Armor * GameManager.InfoTalent2[2][GameManager.levelTalent2[2]] / 100;
        if (Armor <= 5000)
        {
            Ratearmor = 1 - (Armor * 0.0004f / (Armor * (0.0004f) + 1));
            RatearmorLittle = 1 - (Armorlittle * 0.0004f / (Armorlittle * (0.0004f) + 1));
        }
        else
        {
            Ratearmor = 1 - (Armor * 0.0007f / (Armor * (0.0007f) + 1.2f));
            RatearmorLittle = 1 - (Armorlittle * 0.0007f / (Armorlittle * (0.0007f) + 1.2f));
        }
        currentHealth = healthMaxPlayer;
        if (GameManager.levelTalent2[5] > 0)
        {
            // The heal per tick is the starting total times the talent table entry, truncated.
            // recoverHealth then repeats it every 6 seconds until death cancels it.
            HealthCooldown = (int)(currentHealth * GameManager.InfoTalent2[5][GameManager.levelTalent2[5]]);
            recoverHealth();
        }
        textMeshHealthMax.text = "/ " + currentHealth.ToString();
        textMeshHealthMax.Commit();
    }
    /// <summary>
    /// Heals immediately, then schedules itself again through Invoke, which makes a 6-second chain
    /// that only CancelInvoke on death stops.
    /// </summary>
    private void recoverHealth()
    {
        BuffHealth(HealthCooldown);
        Invoke("recoverHealth", 6);
    }
    /// <summary>
    /// Empty slots (-1) hide their icon. The clone count follows the level of skill 1: levels below
    /// 9 give 1, 9 to 15 give 2, and 16 or more give 3, which matches the percentage row restarting
    /// at 40 on level 9.
    /// </summary>
    void CheckSkill()
    {
        for (int i = 0; i < 2; i++)
        {
            if (GameManager.skillBattle[i] != -1)
            {
                iconSkill[i].GetComponent<tk2dSprite>().SetSprite(nameSpriteSkill[GameManager.skillBattle[i]]);
            }
            else
            {
                iconSkill[i].SetActive(false);
            }
        }
        if (GameManager.levelSkill[1] >= 9 && GameManager.levelSkill[1] < 16)
        {
            maxClone = 2;
        }
        else if (GameManager.levelSkill[1] >= 16)
        {
            maxClone = 3;
        }
        else
        {
            maxClone = 1;
        }
    }
    /// <summary>
    /// The skill at index 0 replays itself: the first play comes from Update, and each completion
    /// increments countSkill1 until it reaches 22, so it plays 23 times before FinishAnim.
    /// SetAnimation is called directly because SetAnim would skip the same name.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        if (skeletonPlayer.AnimationName == nameSkill[0])
        {
            if (countSkill1 < 22)
            {
                countSkill1++;
                skeletonPlayer.state.SetAnimation(0, nameSkill[0], false);
            }
            else
            {
                FinishAnim();
            }
        }
        else
        {
            FinishAnim();
        }
    }
    /// <summary>
    /// Clears every action flag, then fires a ready skill straight away. Skill 1 takes priority,
    /// and skill 2 only fires when skill 1 isn't ready or its slot is empty.
    /// </summary>
    void FinishAnim()
    {
        isAttacking = false;
        isSkill2 = false;
        isSkill1 = false;
        countSkill1 = 0;
        countskill = 0;
        if (canSkill1 && GameManager.skillBattle[0] != -1)
        {
            OnclickSkill1();
        }
        else if (canSkill2 && GameManager.skillBattle[1] != -1)
        {
            OnclickSkill2();
        }
    }
    /// <summary>
    /// Dispatches on the Spine event's string form. The basic-attack events hit whatever Update's
    /// last raycast stored in hit, so they strike the target in front at the moment the event
    /// fires.
    /// </summary>
    private void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack1" || e.ToString() == "attack2")
        {
            // Attack
            if (e.ToString() == "attack1")
            {
                AudioController.Instance.SoundPlayerAttack();
            }
            else
            {
                AudioController.Instance.SoundPlayerAttack2();
            }
            if (hit.collider != null)
            {
                if (hit.collider.tag == "PlayerPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<PlayerEnemyPVP>().get_hit(damagePlayer, gameObject);
                }
                else if (hit.collider.tag == "UnitPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<UnitPVPEnemyController>().get_hit(damagePlayer);
                }
            }

        }
        else if (e.ToString() == "attack3")
        {
            AudioController.Instance.SoundPlayerAttackEnd();
            if (hit.collider != null)
            {
                if (hit.collider.tag == "PlayerPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<PlayerEnemyPVP>().get_hit(damagePlayer, gameObject);
                }
                else if (hit.collider.tag == "UnitPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<UnitPVPEnemyController>().get_hit(damagePlayer);
                }
            }
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "attackForward")
        {
            AudioController.Instance.SoundPlayerAttack();
            if (hit.collider != null)
            {
                if (hit.collider.tag == "PlayerPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<PlayerEnemyPVP>().get_hit(damagePlayer, gameObject);
                }
                else if (hit.collider.tag == "UnitPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<UnitPVPEnemyController>().get_hit(damagePlayer);
                }
            }
        }
        else if (e.ToString() == "attackIronMan")
        {
            // Skill
            AudioController.Instance.SoundPlayerAttackIronMan();
            // The hero-type attacks hit everything ahead in range for 1.5x damage, in integer
            // math, so a damage of 20 gives 30.
            KillEnemy(6f, damagePlayer * 3 / 2);
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "attackPanda")
        {
            // Skill
            AudioController.Instance.SoundPlayerAttackPanda();
            KillEnemy(4f, damagePlayer * 3 / 2);
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "attackUltraMan")
        {
            // Skill
            AudioController.Instance.SoundPlayerAttackUltraMan();
            KillEnemy(6f, damagePlayer * 3 / 2);
            CMR.ShakeCamera1();
        }
        else
        {
            // Skill
            if (e.ToString() == "skillAttackWhirlWind")
            {
                // Hits on both sides within 2.8. Each event deals a 25th of the skill damage, so
                // level 1 gives 400/25 = 16.
                KillEnemy2Phia(2.8f, dmgSkill[0] / 25);
            }
            else if (e.ToString() == "skillAttackMirrorMaster")
            {
                AudioController.Instance.SoundPlayerSkillMirror();
                // Each clone gets the skill's percentage of the live health and of the damage. For
                // example, live health 800 at level 9 (40%) gives 320 health, and damage 20 gives
                // 20*40/100 = 8.
                for (int i = 0; i < maxClone; i++)
                {
                    GameObject Clone = Instantiate(Resources.Load("UnitPVP/Clone"), transform.position, Quaternion.identity) as GameObject;
                    Clone.GetComponent<UnitPVPController>().healthMaxUnit = healthMaxPlayer * dmgSkill[1] / 100;
                    Clone.GetComponent<UnitPVPController>().damageofUnit = damagePlayer * dmgSkill[1] / 100;
                    Clone.GetComponent<UnitPVPController>().currentHealth = healthMaxPlayer * dmgSkill[1] / 100;
                    Clone.GetComponent<UnitPVPController>().SetclipAgain();
                    // Registering the clone in GameManager.AllUnit puts it in the shared unit
                    // list.
                    GameManager.AllUnit.Add(Clone);
                }
            }
            else if (e.ToString() == "skillAttackRushKill")
            {
                AudioController.Instance.SoundPlayerSkillrush1();
                if (hit.collider != null)
                {
                    if (hit.collider.tag == "PlayerPVPEnemy")
                    {
                        // Each rush event deals a 13th of the skill damage to the current raycast
                        // target only. The end event then deals the same amount to everything
                        // ahead within 6.
                        hit.collider.gameObject.GetComponent<PlayerEnemyPVP>().get_hit(dmgSkill[2] / 13, gameObject);
                    }
                    else if (hit.collider.tag == "UnitPVPEnemy")
                    {
                        hit.collider.gameObject.GetComponent<UnitPVPEnemyController>().get_hit(dmgSkill[2] / 13);
                    }
                }
            }
            else if (e.ToString() == "skillAttackRushKillEnd")
            {
                AudioController.Instance.SoundPlayerSkillrush2();
                CMR.ShakeCamera1();
                KillEnemy(6f, dmgSkill[2] / 13);
            }
            else if (e.ToString() == "skillAttackHpTotem")
            {
                AudioController.Instance.SoundPlayerSkillHP();
                BuffHealth(dmgSkill[3]);
            }
            else if (e.ToString() == "skillAttackGENJYURO")
            {
                // countskill counts this skill's events so that the two sounds play on the first
                // and third event. FinishAnim resets it to 0.
                if (countskill == 0)
                {
                    AudioController.Instance.SoundPlayerSkillGenYU1();
                }
                else if (countskill == 2)
                {
                    AudioController.Instance.SoundPlayerSkillGenYU2();
                }
                countskill++;
                KillEnemy(4.5f, dmgSkill[4] / 3);
            }
            else if (e.ToString() == "skillAttackHillMash1" || e.ToString() == "skillAttackHillMash2" || e.ToString() == "skillAttackHillMash3")
            {
                if (e.ToString() == "skillAttackHillMash1" || e.ToString() == "skillAttackHillMash2")
                {
                    AudioController.Instance.SoundPlayerSkillHillmash1();
                }
                else
                {
                    AudioController.Instance.SoundPlayerSkillHillmash2();
                }
                // Spawns a projectile up and ahead of the player and pushes it right. Each of the
                // three events carries a third of the skill damage.
                GameObject ball = Instantiate(Resources.Load("GamePlay/skill6YU"), transform.position + new Vector3(0.6f, 0.6f, 0), Quaternion.identity) as GameObject;
                ball.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1200);
                ball.GetComponent<BulletController>().damageBl = dmgSkill[5] / 3;
            }
            else if (e.ToString() == "skillAttackSoulSwallow1")
            {
                AudioController.Instance.SoundPlayerSkillSoul();
                for (int i = 0; i < GameManager.Enemy.Count; i++)
                {
                    if (GameManager.Enemy[i])
                    {
                        distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
                        // Uses the full 3D distance, unlike KillEnemy, and pulls only enemies in
                        // front to 2.5 units ahead over 0.5 seconds. The later SoulSwallow3 event
                        // then hits within 4.5.
                        if (distance < 5.5f && GameManager.Enemy[i].transform.position.x > transform.position.x)
                        {
                            GameManager.Enemy[i].gameObject.transform.DOMoveX(transform.position.x + 2.5f, 0.5f).SetEase(Ease.Linear);
                        }
                    }
                }
            }
            else if (e.ToString() == "skillAttackSoulSwallow3")
            {
                KillEnemy(4.5f, dmgSkill[6]);
                CMR.ShakeCamera1();
            }
            else if (e.ToString() == "skillAttackHayCutter1")
            {
                AudioController.Instance.SoundPlayerSkillCutter1();
                KillEnemy(5.5f, dmgSkill[7]);
                CMR.ShakeCamera1();
            }
            else if (e.ToString() == "skillAttackHayCutter2")
            {
                AudioController.Instance.SoundPlayerSkillCutter1();
                KillEnemy(5.5f, dmgSkill[7]);
                CMR.ShakeCamera1();
            }
        }
    }

    void Update()
    {
        // The text shows the live health, rewritten every frame.
        textMeshHealthProgress.text = healthMaxPlayer.ToString();
        textMeshHealthProgress.Commit();
        if (!isDeath && !isTake && !GameManager.isWin && !GameManager.isStop)
        {
            // The result is kept in the hit field because ActiveSkill reads it later when attack
            // events fire.
            hit = Physics2D.Raycast(attack.position, Vector2.right, distanceCanAttack, mask);
            if (hit.collider != null && !isSkill1 && !isSkill2)
            {
                isAttacking = true;
                // The attack animation depends on the skin index: 0 to 5 share the basic attack,
                // and 6, 7 and 8 each have their own.
                if (typeOfPlayer < 6)
                {
                    SetAnim("attack", false);
                }
                else if (typeOfPlayer == 6)
                {
                    SetAnim("attackPanda", false);
                }
                else if (typeOfPlayer == 7)
                {
                    SetAnim("attackUltraMan", false);
                }
                else if (typeOfPlayer == 8)
                {
                    SetAnim("attackIronMan", false);
                }
            }
            else if (!isAttacking && !isSkill1 && !isSkill2)
            {
                SetAnim("run", true);
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            // Skill animations override the run or attack choice made above in the same frame, and
            // the skeleton is unflipped so the skill faces right.
            if (isSkill1 && !isSkill2)
            {
                skeletonPlayer.skeleton.flipX = false;
                SetAnim(nameSkill[GameManager.skillBattle[0]], false);
            }
            else if (isSkill2 && !isSkill1)
            {
                skeletonPlayer.skeleton.flipX = false;
                SetAnim(nameSkill[GameManager.skillBattle[1]], false);
            }
        }
        else if ((isTake || GameManager.isStop) && !isDeath)
        {
            SetAnim("idle", true);
        }
        else if (GameManager.isWin)
        {
            SetAnim("shengli", true);
        }
    }
    /// <summary>
    /// Skips the call when the name already plays, so Update can request the same animation every
    /// frame without restarting it.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonPlayer.AnimationName != nameAnim)
        {
            skeletonPlayer.state.SetAnimation(0, nameAnim, loop);
        }
    }
    /// <summary>
    /// Doesn't test canSkill1 itself, though FinishAnim checks it before calling. Starting the
    /// skill also restarts the slot's cooldown and stops any physics movement.
    /// </summary>
    public void OnclickSkill1()
    {
        if (!isSkill2 && !isTake)
        {
            isSkill1 = true;
            canSkill1 = false;
            StartCoroutine(countDownSkill(0));
            if (GameManager.skillBattle[0] == 0)
            {
                AudioController.Instance.SoundPlayerSkillWild();
            }
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
    public void OnclickSkill2()
    {
        if (!isSkill1 && !isTake)
        {
            isSkill2 = true;
            canSkill2 = false;
            StartCoroutine(countDownSkill(1));
            if (GameManager.skillBattle[1] == 0)
            {
                AudioController.Instance.SoundPlayerSkillWild();
            }
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
    /// <summary>
    /// Darkens the slot and starts the one-second Invoke tick chain that sets the ready flag.
    /// Separately, the slot's collider is disabled for a fixed 32 seconds, whatever the tick count.
    /// </summary>
    IEnumerator countDownSkill(int count)
    {
        layerMaskBlack[count].SetActive(true);
        switch (count)
        {
            case 0:
                countdown();
                break;
            case 1:
                countdown1();
                break;
            default: break;
        }
        Boxskill[count].enabled = false;
        yield return new WaitForSeconds(32f);
        layerMaskBlack[count].SetActive(false);
        Boxskill[count].enabled = true;
    }
    /// <summary>
    /// Each tick decrements the counter and slides the mask's clip rect. For example, with the
    /// counter at 31 the y offset is -1 + 31/32 = -0.03125, and at 0 it is -1. Going below 0 marks
    /// the skill ready and resets the counter to 32 for the next cooldown.
    /// </summary>
    private void countdown()
    {
        countdownSkill1--;
        if (countdownSkill1 >= 0)
        {
            Invoke("countdown", 1);
            layerMaskBlack[0].GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, -1f + countdownSkill1 / 32f, 1, 1);
        }
        else
        {
            canSkill1 = true;
            countdownSkill1 = 32;
            CancelInvoke("countdown");
        }
    }
    private void countdown1()
    {
        countdownSkill2--;
        if (countdownSkill2 >= 0)
        {
            Invoke("countdown1", 1);
            layerMaskBlack[1].GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, -1f + countdownSkill2 / 32f, 1, 1);
        }
        else
        {
            canSkill2 = true;
            countdownSkill2 = 32;
            CancelInvoke("countdown1");
        }
    }
    /// <summary>
    /// The low-health armor applies when the live health is at or below 40% of the starting total,
    /// and only with talent 2. For example, 400 of 1000 qualifies.
    /// </summary>
    public void get_hitEnemy(int damage, GameObject _target)
    {
        bool isCrit = false;
        if (GameManager.levelTalent2[2] > 0)
        {
            if (healthMaxPlayer <= currentHealth * 40 / 100)
            {
                damageReceive = (int)(damage * RatearmorLittle);
            }
            else
            {
                damageReceive = (int)(damage * Ratearmor);
            }
        }
        else
        {
            damageReceive = (int)(damage * Ratearmor);
        }
        // Random.Range over ints excludes the top, so values 0 to 99. With an enemy crit chance of
        // 20, values 80 to 99 crit, which is 20%, and the crit scales the armor-reduced damage by
        // ICDEnemyPVP percent.
        randomCrit = Random.Range(0, 100);
        if (randomCrit >= (100 - GameManager.CritEnemyPVP))
        {
            damageReceive = damageReceive * GameManager.ICDEnemyPVP / 100;
            isCrit = true;
        }
        if (GameManager.levelTalent2[3] > 0)
        {
            // The block talent zeroes the hit when the roll is below the table value. The damage
            // number and hit effect still spawn, showing 0.
            randomblockdamage = Random.Range(0, 100);
            if (randomblockdamage < GameManager.InfoTalent2[3][GameManager.levelTalent2[3]])
            {
                damageReceive = 0;
            }
        }
        if (!isDeath)
        {
            healthMaxPlayer -= damageReceive;
            GameObject Blood = Instantiate(Resources.Load("systemBlood"), transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1.9f, 2.4f), 0), Quaternion.identity) as GameObject;
            Blood.GetComponent<TextmeshBlood>().Blood = damageReceive;
            Blood.GetComponent<TextmeshBlood>().isCrit = isCrit;
            Instantiate(Resources.Load("GamePlay/EffHit"), transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.Euler(0f, 0f, Random.Range(0, 360)));
            // The bar moves left by the fraction of the starting total lost. For example, 71
            // damage out of 1000 shifts x by 0.071.
            clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x - damageReceive / currentHealth, 0, 1, 1);
        }
        // Death clamps health to 0 and stops the heal chain. DOTween.KillAll stops every running
        // tween, including the enemy pull tweens started by the soul skill.
        if (healthMaxPlayer <= 0 && !isDeath)
        {
            isDeath = true;
            CancelInvoke("recoverHealth");
            healthMaxPlayer = 0;
            SetAnim("dead2", true);
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            DOTween.KillAll();
            _UIPVP.LosePVP();
        }
        if (!isDeath)
        {
            // These talent effects apply only while alive. Talent 1 reflects a percentage of the
            // raw damage back to the attacker, the enemy hero or one of its units, and only when
            // an attacker is given.
            if (GameManager.levelTalent2[1] > 0 && _target != null)
            {
                // The reflected amount uses the raw damage in integer math. For example, damage
                // 200 with a table value of 15 gives 3000/100 = 30.
                if (_target.GetComponent<PlayerEnemyPVP>() != null)
                    _target.GetComponent<PlayerEnemyPVP>().get_hit(damage * (int)GameManager.InfoTalent2[1][GameManager.levelTalent2[1]] / 100, null);
                else
                    _target.GetComponent<UnitPVPEnemyController>().get_hit(damage * (int)GameManager.InfoTalent2[1][GameManager.levelTalent2[1]] / 100);
            }
            // Random values 0 to 89 pass, which is a 90% chance. The heal goes to the
            // PlayerEnemyPVP component on _Player and is scaled from the raw damage.
            if (GameManager.levelTalent1EnemyPVP[2] > 0 && Random.Range(0, 100) < 90)
            {
                _Player.GetComponent<PlayerEnemyPVP>().BuffHealth((int)(damage * GameManager.InfoTalent1[2][GameManager.levelTalent1EnemyPVP[2]] / 100));
            }
        }
    }
    /// <summary>
    /// Heals up to the starting total. For example, with a cap of 1000 and live health 700 (bar x
    /// -0.3), a 100 heal gives 800 and x -0.2. Reaching the cap clamps health and resets the bar to
    /// full.
    /// </summary>
    public void BuffHealth(float healthBuff)
    {
        healthMaxPlayer += healthBuff;
        Instantiate(Resources.Load("Menu/skill4YU"), transform.position + new Vector3(0f, 0.5f, 0f), Quaternion.identity);
        if (healthMaxPlayer < currentHealth)
        {
            clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x + healthBuff / currentHealth, 0, 1, 1);
        }
        else
        {
            healthMaxPlayer = currentHealth;
            clipHealth.ClipRect = new Rect(0, 0, 1, 1);
        }
    }
    Coroutine endTaken;
    /// <summary>
    /// Each call replaces the effect object and restarts the 5-second timer, so repeated calls
    /// extend the stun from the latest call.
    /// </summary>
    public void Taken()
    {
        isTake = true;
        if (_Tree != null) Destroy(_Tree);
        _Tree = Instantiate(Resources.Load("GamePlay/Skill2Fu")) as GameObject;
        _Tree.transform.parent = transform;
        _Tree.transform.localPosition = Vector3.zero;
        if (endTaken != null) StopCoroutine(endTaken);
        endTaken = StartCoroutine(EndTaken());
    }
    IEnumerator EndTaken()
    {
        yield return new WaitForSeconds(5);
        isTake = false;
        if (_Tree != null)
        {
            Destroy(_Tree);
        }
    }
    /// <summary>
    /// Uses only the horizontal distance and hits only enemies strictly ahead and strictly within
    /// range. Destroyed entries in GameManager.Enemy test false and are skipped.
    /// </summary>
    void KillEnemy(float distanceatk, int dmg)
    {
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            if (GameManager.Enemy[i])
            {
                distance = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                if (distance < distanceatk && GameManager.Enemy[i].transform.position.x > transform.position.x)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "PlayerPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PlayerEnemyPVP>().get_hit(dmg, gameObject);
                    }
                    else if (GameManager.Enemy[i].gameObject.tag == "UnitPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<UnitPVPEnemyController>().get_hit(dmg);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Same as KillEnemy but with no facing check, so enemies behind within range are hit too.
    /// </summary>
    private void KillEnemy2Phia(float distanceatk, int dmg)
    {
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            if (GameManager.Enemy[i])
            {
                distance = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                if (distance < distanceatk)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "PlayerPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PlayerEnemyPVP>().get_hit(dmg, gameObject);
                    }
                    else if (GameManager.Enemy[i].gameObject.tag == "UnitPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<UnitPVPEnemyController>().get_hit(dmg);
                    }
                }
            }
        }
    }
}
