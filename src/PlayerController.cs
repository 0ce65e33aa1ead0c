/*
 * Drives the player character in a side-scrolling fight: Update reads touch input and a forward
 * raycast each frame, turns them into a set of state flags, and those flags pick the Spine
 * animation and the Rigidbody2D velocity. Damage is not dealt when a button is pressed. It is
 * dealt when the playing animation fires a Spine event, which ActiveSkill maps to a melee hit on
 * the raycast target, an area hit, a heal, clones or a projectile. AnimationComplete then clears
 * the flags through FinishAnim, so Update falls back to idle or running. Incoming damage arrives
 * through get_hitEnemy, which scales it by armour rates computed once in SetDataPlayer and shrinks
 * a clipped health bar. healthMaxPlayer holds the live health and currentHealth holds the cap.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    Vector3 mouseposition;
    public Transform attack;
    /// <summary>
    /// Seconds spent moving left since the last OnStopPlayer. While it is at most 1.5, Update plays
    /// the backing-off animation, and after that the player turns and runs. The starting value of 2
    /// means a left move made before any stop goes straight to running.
    /// </summary>
    float current_time = 2;
    float speed = 3f;
    float mousex;
    float mousey;
    /// <summary>
    /// Despite the name, this is the live health value: damage subtracts from it, heals add to it,
    /// and Update prints it every frame. The starting 1000 is replaced in SetDataPlayer.
    /// </summary>
    float healthMaxPlayer = 1000;
    /// <summary>
    /// The health cap, set once from the starting health in SetDataPlayer. BuffHealth clamps to it,
    /// and the health-bar clip divides damage and heals by it.
    /// </summary>
    float currentHealth;
    float distance;
    float distance2;
    /// <summary>
    /// Length of the forward ray in Update. Whatever that ray hits is the target of the melee and
    /// rush animation events.
    /// </summary>
    float distanceCanAttack = 2.8f;
    LayerMask layerMaskAttack;
    LayerMask LayerMask2;
    /// <summary>
    /// Movement direction set by the move buttons: 1 moves right, 0 moves left, and -1 (set by
    /// OnStopPlayer) stands still.
    /// </summary>
    int Run = -1;
    /// <summary>
    /// Results of the two forward rays cast each frame in Update. ActiveSkill reads hit later, when
    /// an animation event lands, so damage goes to whatever was in front on the most recent frame.
    /// </summary>
    RaycastHit2D hit, hit2;
    int damagePlayer = 20;
    public tk2dTextMesh textMeshBomb;
    public tk2dClippedSprite clipHealth;
    public tk2dTextMesh textMeshHealthMax;
    public tk2dTextMesh textMeshHealthProgress;
    SkeletonAnimation skeletonPlayer;
    float Armor;
    float Armorlittle;
    /// <summary>
    /// Fraction of incoming damage that gets through, between 0 and 1, which get_hitEnemy
    /// multiplies by. RatearmorLittle is the same fraction computed from the larger Armorlittle,
    /// and it is used only at low health with the matching talent.
    /// </summary>
    float Ratearmor;
    float RatearmorLittle;
    int typeOfPlayer;
    int damagebomb;

    /// <summary>
    /// Row i holds skill i's strength by level, read at column level - 1. SetDamageSkill copies one
    /// entry per skill into dmgSkill. For example, skill 0 at level 3 reads 475.
    /// </summary>
    int[][] DamageAllSkill = new int[][]//id dame + level
    {
        new int[]{ 400, 437, 475, 518, 569, 628, 698, 783, 888, 1009, 1164, 1362, 1619, 1951, 2383, 2945, 3677, 4633, 5814, 7007 },
        new int[]{ 30, 40, 50, 60, 70, 80, 90, 100, 40, 50, 60, 70, 80, 90, 100, 60, 70, 80, 90, 100 },
        new int[]{ 1050, 1112, 1208, 1320, 1448, 1792, 2008, 2280, 2616, 3032, 3560, 4224, 5056, 6128, 7488, 9224, 11456, 14320, 18000, 22728 },
        new int[]{ 300, 325, 350, 382, 420, 458, 496, 534, 579, 630, 1332, 1410, 1488, 1566, 1636, 1662, 1712, 2640, 2787, 3000 },
        new int[]{ 213, 233, 256, 282, 314, 351, 397, 452, 521, 605, 1420, 1682, 2010, 2424, 2942, 3598, 4426, 5472, 6796, 8474 },
        new int[]{ 377, 420, 472, 535, 614, 712, 835, 990, 1186, 1436, 2632, 3244, 4029, 5035, 6328, 7992, 10131, 12886, 16435, 21009 },
        new int[]{ 472, 528, 600, 688, 792, 1380, 1620, 1920, 2292, 2760, 3360, 4104, 5052, 6252, 7764, 9684, 12108, 15192, 19092, 24048 },
        new int[]{ 382, 445, 526, 629, 761, 1399, 1731, 2163, 2725, 3457, 4413, 5661, 7291, 9426, 12216, 15868, 20649, 26908, 35104, 45837 }

    };

    /// <summary>
    /// Each skill's value at its current level. An entry stays 0 when that skill's level is 0.
    /// </summary>
    int[] dmgSkill = new int[8];
    /// <summary>
    /// Animation names indexed by skill id, matching the rows of DamageAllSkill and the values
    /// stored in GameManager.skillBattle. nameSpriteSkill gives the matching button icon for each
    /// id.
    /// </summary>
    string[] nameSkill = { "xuanfengzhan", "fengshen", "tujingjisha", "huixuetuteng", "sanlianzhan", "bengshan", "shihunfengmozhan", "huanglongzhan" };
    string[] nameSpriteSkill = { "Skill_WhirlWind", "Skill_MirrorMaster", "Skill_RushKill", "Skill_HpTotem", "Skill_GENJYURO", "Skill_HillMash", "Skill_SoulSwallow", "Skill_HayCutter" };
    /// <summary>
    /// Skin per player type, indexed by typeOfPlayer, which Update treats as 0 to 8.
    /// </summary>
    string[] nameskinPlayer = { "JS_01", "JS_09", "JS_03", "JS_06", "JS_08", "JS_05", "JS_02", "JS_07", "JS_04" };
    /// <summary>
    /// Number of replays of skill 0's animation in the current cast, counted in AnimationComplete
    /// and reset by FinishAnim.
    /// </summary>
    int countSkill1;
    int countskill;
    /// <summary>
    /// Health added every 6 seconds by recoverHealth.
    /// </summary>
    float HealthCooldown;
    /// <summary>
    /// Clones made per MirrorMaster event. CheckSkill sets it from skill 1's level.
    /// </summary>
    int maxClone = 1;
    /// <summary>
    /// Seconds left on each skill button's cooldown overlay. countdown and countdown1 lower them
    /// once a second and put them back to 32 when they run out.
    /// </summary>
    int countdownSkill1 = 32, countdownSkill2 = 32;

    /// <summary>
    /// Sets up the first tutorial run: it hangs the tutorial prefab on the attack button, turns off
    /// the move buttons, and gives the player 100000 health and 2000 armour. With armour 2000 the
    /// rate is 1 - 0.8 / 1.8, about 0.556. Start calls this after SetDataPlayer, so these values
    /// override the stage stats, and the cap text is rewritten to match.
    /// </summary>
    void Tutorial1()
    {
        _tuto = Instantiate(Resources.Load("Tutorial")) as GameObject;
        _tuto.transform.parent = btnAtk;
        _tuto.transform.localPosition = Vector3.zero;
        _tuto.GetComponent<TutorialController>().PlayerCon = this.gameObject;
        _Instance.SinhConTutorial();
        // The move buttons stay off until OpenBoxMove, which ReturnPos calls once the tutorial
        // flag is 1.
        for (int i = 0; i < boxMove.Length; i++)
        {
            boxMove[i].enabled = false;
        }
        healthMaxPlayer = 100000;
        currentHealth = healthMaxPlayer;
        Armor = 2000;
        Ratearmor = 1 - (Armor * 0.0004f) / ((Armor * 0.0004f) + 1);
        textMeshHealthMax.text = "/ " + currentHealth;
        textMeshHealthMax.Commit();
    }
    // Use this for initialization
    void Start()
    {
        // Stage 2 always uses type 6 together with the fixed stats in SetDataPlayer, whatever
        // character was chosen.
        if (GameManager.stage != 2)
        {
            typeOfPlayer = GameManager.idPlayer;
        }
        else
        {
            typeOfPlayer = 6;
        }
        skeletonPlayer = GetComponentInChildren<SkeletonAnimation>();
        skeletonPlayer.initialSkinName = nameskinPlayer[typeOfPlayer];
        skeletonPlayer.Reset();
        // Every new animation starts from the setup pose, so bones keyed by the previous animation
        // but not by the new one do not keep their old positions.
        skeletonPlayer.state.Start += delegate (Spine.AnimationState state, int trackIndex)
        {
            skeletonPlayer.skeleton.SetToSetupPose();
        };
        // Completion events end actions, and custom events deal the damage; see AnimationComplete
        // and ActiveSkill.
        skeletonPlayer.state.Complete += AnimationComplete;
        skeletonPlayer.state.Event += ActiveSkill;
        CheckSkill();
        SetDataPlayer();
        SetDamageSkill();

        // Each mask is built by clearing the named layers' bits. The melee ray ignores Player,
        // Unit, Bullet, Shield and MyHouse and stops at the first collider on any other layer. The
        // short ray also ignores Enemy and MonsterTower but keeps Shield.
        layerMaskAttack = ~((1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Unit")) | (1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("Shield")) | (1 << LayerMask.NameToLayer("MyHouse")));
        LayerMask2 = ~((1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("MonsterTower")) | (1 << LayerMask.NameToLayer("Bullet")) | (1 << LayerMask.NameToLayer("Player")) | (1 << LayerMask.NameToLayer("Unit")) | (1 << LayerMask.NameToLayer("MyHouse")));
        // Tutorial setup runs last so that its stats replace those from SetDataPlayer.
        if (GameManager.Tutorial == 0)
        {
            Tutorial1();
        }
    }
    /// <summary>
    /// Skill levels must be 0 to 20. Level 0 skips the lookup, and level n reads column n - 1 of
    /// that skill's row.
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
    /// Loads health, damage and armour from GameManager, or fixed values on stage 2. It then
    /// derives both damage-through rates and the health cap, and starts health regeneration when
    /// its talent is owned.
    /// </summary>
    void SetDataPlayer()
    {
        if (GameManager.stage != 2)
        {
            healthMaxPlayer = GameManager.HpPlayer;
            damagePlayer = GameManager.DamagePlayer;
            Armor = GameManager.ArmorPlayer;
            // Armour raised by a talent percentage and truncated to a whole number. For example,
            // armour 1000 with a value of 25 gives 1000 + 250 = 1250.
            Armorlittle = Armor + (int)((Armor * GameManager.InfoTalent2[2][GameManager.levelTalent2[2]]) / 100f);
        }
        else
        {
            healthMaxPlayer = 100000;
            damagePlayer = 1500;
            Armor = 2000;
            Armorlittle = Armor + (int)((Armor * GameManager.InfoTalent2[2][GameManager.levelTalent2[2]]) / 100f);
        }
        // Two armour curves. Up to 10000: rate = 1 - 0.0004a/(0.0004a+1). Above it, a flatter
        // curve: armour 20000 gives 14 / 15.2 ≈ 0.921 blocked, so a rate of ≈ 0.079.
        if (Armor <= 10000)
        {
            // For example, armour 2500 gives 0.0004 * 2500 = 1, so the rate is 1 - 1 / 2 = 0.5 and
            // half of each hit gets through.
            Ratearmor = 1 - (Armor * 0.0004f) / ((Armor * 0.0004f) + 1);
            RatearmorLittle = 1 - (Armorlittle * 0.0004f) / ((Armorlittle * 0.0004f) + 1);
        }
        else
        {
            Ratearmor = 1 - (Armor * 0.0007f) / ((Armor * 0.0007f) + 1.2f);
            RatearmorLittle = 1 - (Armorlittle * 0.0007f) / ((Armorlittle * 0.0007f) + 1.2f);
        }
        // The cap is the starting health, and every later heal clamps to it.
        currentHealth = healthMaxPlayer;
        if (GameManager.levelTalent2[5] > 0)
        {
            // The talent value multiplies the cap directly and the result is truncated. For
            // example, a cap of 2000 and a value of 0.05 give 100 health per tick. The first heal
            // happens at once, inside recoverHealth.
            HealthCooldown = (int)(currentHealth * GameManager.InfoTalent2[5][GameManager.levelTalent2[5]]);
            recoverHealth();
        }
        textMeshHealthMax.text = "/ " + currentHealth;
        textMeshHealthMax.Commit();
    }
    /// <summary>
    /// Heals, then schedules itself again after 6 seconds, so it repeats for as long as the object
    /// lives. No CancelInvoke in this class names it.
    /// </summary>
    void recoverHealth()
    {
        BuffHealth(HealthCooldown);
        Invoke("recoverHealth", 6);
    }
    /// <summary>
    /// Spends one stock of item 2 and heals by 500000. BuffHealth then clamps the result to the
    /// cap, which fills the bar whenever the cap is at most the old health plus that amount.
    /// </summary>
    void OnclickHealth()
    {
        if (GameManager.numberItems[2] > 0 && GameManager.isStop == false)
        {
            GameManager.numberItems[2]--;
            BuffHealth(500000);
            _UIGamePlay.CheckHealth();
        }
    }
    /// <summary>
    /// Sets the two skill-slot icons from the equipped skill ids, where -1 means an empty slot
    /// whose icon is hidden. It also picks the clone count from skill 1's level.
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
        // Levels 9 to 15 give 2 clones, 16 and above give 3, and anything lower gives 1.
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
    /// Skill 0's animation is replayed on completion instead of ending. Any other animation that
    /// completes ends the current action through FinishAnim.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        if (skeletonPlayer.AnimationName == nameSkill[0])
        {
            // countSkill1 goes from 0 to 22 over 22 replays, so the animation plays 23 times in
            // all before the action ends.
            if (countSkill1 < 22)
            {
                countSkill1++;
                skeletonPlayer.state.SetAnimation(0, nameSkill[0], false);
            }
            else
            {
                // In tutorial step 6, after the first full skill 0 cast, the tutorial pointer is
                // placed on the ultimate button.
                if (GameManager.Tutorial == 0)
                {
                    if (GameManager.TutorialNoSave == 6)
                    {
                        _tuto = Instantiate(Resources.Load("Tutorial")) as GameObject;
                        _tuto.transform.parent = BtnUltimate;
                        _tuto.transform.localPosition = Vector3.zero;
                        _tuto.GetComponent<TutorialController>().PlayerCon = this.gameObject;
                        _Instance.STutorial();
                    }
                }
                FinishAnim();
            }
        }
        else
        {
            FinishAnim();
        }
    }
    /// <summary>
    /// Clears every action flag, so on the next frame Update chooses run, back-off or idle from Run
    /// alone. The cast counters are reset and the body is stopped.
    /// </summary>
    void FinishAnim()
    {
        isAttack = false;
        isSkill = false;
        isSkill2 = false;
        isSkill1 = false;
        isJump = false;
        isJumping = false;
        isMove = false;
        isRun = false;
        // In auto mode isComplete is left unchanged.
        if (isAuto == false)
        {
            isComplete = true;
        }

        countSkill1 = 0;
        countskill = 0;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    bool isDeath;
    /// <summary>
    /// isJump and isJumping are the forward and backward dashes, and isMove lets a dash start its
    /// tween only once. isTake freezes control while it is set, and isShied makes get_hitEnemy skip
    /// damage.
    /// </summary>
    bool isRun, isJump, isMove, isJumping, isSkill, isSkill1, isSkill2, isTake, isShied, isAttack, isAuto;
    [HideInInspector]
    public bool isComplete;
    public GameObject[] iconSkill;
    int countAuto;
    GameObject _Tree;
    public GameObject bomb;
    public GameObject _MonsterHouse;
    /// <summary>
    /// Spine event handler that turns named events in the playing animation into effects. It
    /// compares the event's string form against fixed names. Melee and rush events hit the single
    /// target of the forward ray, and area events call KillEnemy or KillEnemy2Phia. Unknown names
    /// do nothing.
    /// </summary>
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack1" || e.ToString() == "attack2")
        {
            if (e.ToString() == "attack1")
            {
                AudioController.Instance.SoundPlayerAttack();
            }
            else
            {
                AudioController.Instance.SoundPlayerAttack2();
            }
            // hit is the ray result from the latest Update. Enemies and bosses take damage with a
            // random roll of 0 to 99, a Pig just gets hit, and a MonsterHouse takes the same
            // damage with no roll.
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Enemy" || hit.collider.tag == "Boss")
                {
                    hit.collider.gameObject.GetComponent<EnemyController>().get_hit(damagePlayer, Random.Range(0, 100), 1);
                }
                else if (hit.collider.tag == "Pig")
                {
                    hit.collider.gameObject.GetComponent<PigController>().Get_hit();
                }
                else if (hit.collider.tag == "MonsterHouse")
                {
                    hit.collider.gameObject.GetComponent<MonsterHouseController>().get_hit(damagePlayer);
                }
            }
        }
        else if (e.ToString() == "attack3")
        {
            AudioController.Instance.SoundPlayerAttackEnd();
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Enemy" || hit.collider.tag == "Boss")
                {
                    // Finishers deal one and a half times the base damage in integer arithmetic.
                    // For example, 25 * 3 / 2 = 37.
                    hit.collider.gameObject.GetComponent<EnemyController>().get_hit(damagePlayer * 3 / 2, Random.Range(0, 100), 1);
                }
                else if (hit.collider.tag == "Pig")
                {
                    hit.collider.gameObject.GetComponent<PigController>().Get_hit();
                }
                else if (hit.collider.tag == "MonsterHouse")
                {
                    hit.collider.gameObject.GetComponent<MonsterHouseController>().get_hit(damagePlayer * 3 / 2);
                }
            }
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "attackEnd1" || e.ToString() == "attackEnd2" || e.ToString() == "attackEnd")
        {
            if (isComplete == true)
            {
                isAttack = false;
                SetAnim("idle", true);
            }
        }
        else if (e.ToString() == "attackForward")
        {
            AudioController.Instance.SoundPlayerAttack();
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Enemy" || hit.collider.tag == "Boss")
                {
                    hit.collider.gameObject.GetComponent<EnemyController>().get_hit(damagePlayer, Random.Range(0, 100), 1);
                }
                else if (hit.collider.tag == "Pig")
                {
                    hit.collider.gameObject.GetComponent<PigController>().Get_hit();
                }
                else if (hit.collider.tag == "MonsterHouse")
                {
                    hit.collider.gameObject.GetComponent<MonsterHouseController>().get_hit(damagePlayer);
                }
            }
        }
        else if (e.ToString() == "attackIronMan")
        {
            AudioController.Instance.SoundPlayerAttackIronMan();
            // The heavy attacks hit every target ahead within a fixed horizontal range.
            KillEnemy(6, damagePlayer * 3 / 2);
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "attackPanda")
        {
            AudioController.Instance.SoundPlayerAttackPanda();
            KillEnemy(4, damagePlayer * 3 / 2);
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "attackUltraMan")
        {
            AudioController.Instance.SoundPlayerAttackUltraMan();
            KillEnemy(6, damagePlayer * 3 / 2);
            CMR.ShakeCamera1();
        }
        else if (e.ToString() == "skillAttackWhirlWind")
        {
            // Skill 0 fires this event on each of its plays and deals a twenty-fifth of its damage
            // per event to targets on both sides within 2 units.
            KillEnemy2Phia(2, dmgSkill[0] / 25);
        }
        else if (e.ToString() == "skillAttackMirrorMaster")
        {
            AudioController.Instance.SoundPlayerSkillMirror();
            // Each clone's health and damage are skill 1's percentage of the player's live health
            // and base damage. For example, health 1000 at level 1 (30) gives clones 300 health,
            // and damage 100 gives them 30 damage in integer arithmetic.
            for (int i = 0; i < maxClone; i++)
            {
                GameObject Clone = Instantiate(Resources.Load("Unit/Clone"), transform.position, Quaternion.identity) as GameObject;
                Clone.GetComponent<UnitController>().healthMaxUnit = (healthMaxPlayer * dmgSkill[1]) / 100f;
                Clone.GetComponent<UnitController>().damageofUnit = (damagePlayer * dmgSkill[1]) / 100;
                Clone.GetComponent<UnitController>().currentHealth = (healthMaxPlayer * dmgSkill[1]) / 100f;
                Clone.GetComponent<UnitController>().SetclipAgain();
                // Registered in GameManager.AllUnit, the unit list kept outside this class.
                GameManager.AllUnit.Add(Clone);
            }
        }
        else if (e.ToString() == "skillAttackRushKill")
        {
            AudioController.Instance.SoundPlayerSkillrush1();
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Enemy" || hit.collider.tag == "Boss")
                {
                    // Each rush event deals a thirteenth of skill 2's damage to the single ray
                    // target.
                    hit.collider.gameObject.GetComponent<EnemyController>().get_hit(dmgSkill[2] / 13, Random.Range(0, 100), 1);
                }
                else if (hit.collider.tag == "Pig")
                {
                    hit.collider.gameObject.GetComponent<PigController>().Get_hit();
                }
                else if (hit.collider.tag == "MonsterHouse")
                {
                    hit.collider.gameObject.GetComponent<MonsterHouseController>().get_hit(dmgSkill[2] / 13);
                }
            }
        }
        else if (e.ToString() == "skillAttackRushKillEnd")
        {
            AudioController.Instance.SoundPlayerSkillrush2();
            CMR.ShakeCamera1();
            KillEnemy(6, dmgSkill[2] / 13);
        }

        else if (e.ToString() == "skillAttackHpTotem")
        {
            AudioController.Instance.SoundPlayerSkillHP();
            // Heals by skill 3's table value. BuffHealth clamps the result to the cap.
            BuffHealth(dmgSkill[3]);
        }
        else if (e.ToString() == "skillAttackGENJYURO")
        {
            // countskill counts this skill's events in one cast, so the first and third events
            // play different sounds. Every event deals a third of the damage within 4.5 units
            // ahead.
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

            // Spawns a projectile up and ahead, pushes it right with a force of 1200, and gives it
            // a third of skill 5's damage on each of the three events.
            GameObject skill6 = Instantiate(Resources.Load("GamePlay/skill6YU"), transform.position + new Vector3(0.6f, 0.6f, 0), Quaternion.identity) as GameObject;
            skill6.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1200);
            skill6.GetComponent<BulletController>().damageBl = dmgSkill[5] / 3;
            skill6.GetComponent<BulletController>().idPlayer = 1;
        }
        else if (e.ToString() == "skillAttackSoulSwallow1")
        {
            AudioController.Instance.SoundPlayerSkillSoul();
            // Pulls enemies and bosses that are ahead and within 5.5 units (straight-line
            // distance) to 2.5 units in front of the player over half a second. The later
            // SoulSwallow3 event hits within 4.5 units, so the pulled enemies are in range for
            // that hit.
            for (int i = 0; i < GameManager.Enemy.Count; i++)
            {
                if (GameManager.Enemy[i])
                {
                    distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
                    if (distance < 5.5f && GameManager.Enemy[i].transform.position.x > transform.position.x)
                    {
                        if (GameManager.Enemy[i].gameObject.tag == "Enemy" || GameManager.Enemy[i].gameObject.tag == "Boss")
                        {
                            GameManager.Enemy[i].gameObject.transform.DOMoveX(transform.position.x + 2.5f, 0.5f).SetEase(Ease.Linear);
                        }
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
    /// <summary>
    /// Each frame it refreshes the health text, then, while alive, not frozen, not won and not
    /// paused, it casts the rays, reads touch input and applies movement and animation from the
    /// flags. Otherwise it only sets an idle or victory animation.
    /// </summary>
    void Update()
    {
        textMeshHealthProgress.text = healthMaxPlayer + "";
        textMeshHealthProgress.Commit();
        if (isDeath == false && isTake == false && GameManager.isWin == false && GameManager.isStop == false)
        {
            // This uses hit2 from the previous frame, because the rays are cast just below. The
            // AfterHoiSinh window also keeps the shield on.
            if (hit2.collider != null || isHoiSinh)
            {
                isShied = true;
            }
            else
            {
                isShied = false;
            }
            hit = Physics2D.Raycast((Vector2)attack.position, Vector2.right, distanceCanAttack, layerMaskAttack);
            hit2 = Physics2D.Raycast((Vector2)attack.position, Vector2.right, 0.3f, LayerMask2);
            // While a touch is held, a 3D ray from the screen point finds the move buttons by tag.
            // Move buttons take priority over auto attack.
            if (Input.GetMouseButton(0))
            {
                // This local shadows the field hit, but only inside this block, so the melee
                // target is unaffected.
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100.0f))
                {
                    if (hit.collider != null)
                    {
                        if (hit.collider.tag == "Left")
                        {
                            OnclickLeft();
                            isRun = true;
                        }
                        else if (hit.collider.tag == "Right")
                        {
                            OnclickRight();
                            isRun = true;
                        }
                    }
                }
            }
            else
            {
                // With no touch, auto mode attacks whenever the melee ray has a target and no dash
                // or skill is running. Any other case stops movement.
                if (hit.collider != null && isRun == false && isSkill1 == false && isSkill2 == false && isJump == false && isJumping == false)
                {
                    if (isAuto == true)
                    {
                        isAttack = true;
                    }
                }
                else
                {
                    OnStopPlayer();
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                if (isAuto == false)
                {
                    OnStopPlayer();
                }
            }
            if (Input.GetMouseButtonUp(0) && isComplete == false && isAuto == false)
            {
                isComplete = true;
            }
            // Moving right. The run animation is skipped during a skill so that it does not
            // replace the skill animation. Skill 0 leaves isSkill false, so the player can keep
            // moving while casting it.
            if (Run == 1 && isSkill == false && isJump == false && isJumping == false && isAttack == false)
            {
                if (isSkill1 == false && isSkill2 == false)
                {
                    SetAnim("run", true);
                }
                skeletonPlayer.skeleton.flipX = false;
                GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
            }
            else if (Run == 0 && isSkill == false && isJump == false && isJumping == false && isAttack == false)
            {
                // Moving left: the player backs off facing right at 2.5 for the first 1.5 seconds,
                // then turns and runs left at full speed.
                current_time += Time.deltaTime;
                if (current_time <= 1.5f)
                {
                    if (isSkill1 == false && isSkill2 == false)
                    {
                        SetAnim("houtui", true);
                    }
                    skeletonPlayer.skeleton.flipX = false;
                    GetComponent<Rigidbody2D>().velocity = -Vector2.right * 2.5f;
                }
                else
                {
                    if (isSkill1 == false && isSkill2 == false)
                    {
                        SetAnim("run", true);
                    }
                    skeletonPlayer.skeleton.flipX = true;
                    GetComponent<Rigidbody2D>().velocity = -Vector2.right * speed;
                }
            }
            else if (Run == -1 && isSkill1 == false && isSkill2 == false && isJump == false && isJumping == false && isAttack == false)
            {
                // Standing still. The body is stopped here only when no skill is running.
                skeletonPlayer.skeleton.flipX = false;
                SetAnim("idle", true);
                GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
            // The attack animation depends on the player type: types 0 to 5 share one attack, and
            // types 6, 7 and 8 each have their own. Their events select the damage in ActiveSkill.
            if (isAttack == true && isSkill1 == false && isSkill2 == false && isJump == false && isJumping == false)
            {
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
                skeletonPlayer.skeleton.flipX = false;
            }
            // Plays the animation of the skill equipped in that slot. SetAnim keeps it from
            // restarting on every frame.
            if (isSkill1 == true && isSkill2 == false)
            {
                skeletonPlayer.skeleton.flipX = false;
                SetAnim(nameSkill[GameManager.skillBattle[0]], false);
            }
            if (isSkill2 == true && isSkill1 == false)
            {
                skeletonPlayer.skeleton.flipX = false;
                SetAnim(nameSkill[GameManager.skillBattle[1]], false);
            }
            // Forward dash of 4.5 units in half a second. isMove makes the tween start only once
            // per dash, and FinishAnim clears it.
            if (isSkill2 == false && isSkill1 == false && isJump == true && isJumping == false)
            {
                SetAnim("qianchuanci", false);
                isRun = true;
                if (isMove == false)
                {
                    isMove = true;
                    // Near the right edge the dash goes to 34 instead of beyond it. For example,
                    // from x = 30 it goes to 34, not 34.5.
                    if (transform.position.x < 29.5f)
                    {
                        transform.DOMoveX(transform.position.x + 4.5f, 0.5f).SetEase(Ease.Linear);
                    }
                    else
                    {
                        transform.DOMoveX(34f, 0.5f).SetEase(Ease.Linear);
                    }
                }
            }
            // Backward dash, mirrored: 4.5 units left, or straight to -4 when x is at most 1.
            if (isSkill2 == false && isSkill1 == false && isJump == false && isJumping == true)
            {
                SetAnim("houshan", false);
                isRun = true;
                if (isMove == false)
                {
                    isMove = true;
                    if (transform.position.x > 1)
                    {
                        transform.DOMoveX(transform.position.x - 4.5f, 0.5f).SetEase(Ease.Linear);
                    }
                    else
                    {
                        transform.DOMoveX(-4f, 0.5f).SetEase(Ease.Linear);
                    }
                }
            }
            // Keeps the player between x = -4 and 34 and flattens z to 0, whatever tweens or
            // physics did this frame.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4, 34), transform.position.y, 0);
            if (GameManager.isWild)
            {
                // While the wild state is on, the player drifts left at 1.5 units per second.
                transform.Translate(-Vector2.right * 1.5f * Time.deltaTime);
            }
        }
        else
        {
            // When control is frozen or the game is paused, the player idles. After a win the
            // victory animation loops.
            if ((isTake == true || GameManager.isStop == true) && isDeath == false)
            {
                SetAnim("idle", true);
            }
            else if (GameManager.isWin == true)
            {
                SetAnim("shengli", true);
            }
        }
    }
    public GameObject[] layerMaskBlack;
    GameObject _tuto;
    /// <summary>
    /// Starts the ultimate only when no skill or dash is running and the game is not over. It lifts
    /// the player to y = 8 for it, and ReturnPos later puts the player back at y = -1.8. The
    /// tutorial's step 9 advances to step 10 here.
    /// </summary>
    public void OnclickUltimate()
    {
        if (isSkill2 == false && isSkill1 == false && isJump == false && isJumping == false && GameManager.isWin == false && GameManager.isLose == false)
        {
            if (GameManager.Tutorial == 1)
            {
                if (GameManager.TutorialNoSave == 9)
                {
                    Instantiate(Resources.Load("Hand"), transform.position + new Vector3(1, 0.5f, 0), Quaternion.identity);
                    if (_tuto != null)
                    {
                        Destroy(_tuto);
                    }
                    GameManager.TutorialNoSave = 10;
                }
            }
            transform.position = new Vector3(transform.position.x, 8, 0);
            ultimate.Ultimate();
            // Adds one to mission counter 19 on each ultimate.
            GameManager.progressMision[19]++;
        }
    }

    /// <summary>
    /// Changes the animation only when the name differs, so calling it every frame from Update does
    /// not restart a running animation. Replaying the same name needs a direct SetAnimation call,
    /// as AnimationComplete does.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonPlayer.AnimationName != nameAnim)
        {
            skeletonPlayer.state.SetAnimation(0, nameAnim, loop);
        }
    }
    public UIGamePlayController _UIGamePlay;
    public InstanceEnemy _Instance;
    public CameraFollow CMR;
    public UltimateController ultimate;
    /// <summary>
    /// Resets the back-off timer, so the next left move backs off for 1.5 seconds again before
    /// running.
    /// </summary>
    public void OnStopPlayer()
    {
        current_time = 0;
        Run = -1;
        isRun = false;
    }
    /// <summary>
    /// Forward dash request, which Update carries out. Ignored once the game is won or lost.
    /// </summary>
    public void doubleRight()
    {
        if (GameManager.isWin == false && GameManager.isLose == false)
        {
            isJump = true;
        }
    }
    public void doubleLeft()
    {
        if (GameManager.isWin == false && GameManager.isLose == false)
        {
            isJumping = true;
        }
    }
    public void OnclickRight()
    {
        Run = 1;
    }
    public void OnclickLeft()
    {
        Run = 0;
    }
    /// <summary>
    /// Starts an attack and clears isComplete, so the end events keep the attack going until the
    /// button is released. In tutorial step 5 the pointer moves to the first skill button.
    /// </summary>
    public void OnclickAttack()
    {
        isAttack = true;
        isComplete = false;
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        if (GameManager.Tutorial == 0)
        {
            if (GameManager.TutorialNoSave == 5)
            {
                _tuto.transform.parent = btnSkill1;
                _tuto.transform.localPosition = Vector3.zero;
                _Instance.SinhConTutorial();
            }
        }
    }
    public Transform btnAtk, btnSkill1, BtnUltimate;
    /// <summary>
    /// Casts slot 1's skill unless the other skill, a dash or a freeze is active. It starts that
    /// slot's 32-second cooldown and cancels the attack. The tutorial pointer is removed here.
    /// </summary>
    public void OnclickSkill1()
    {
        if (isSkill2 == false && isJump == false && isJumping == false && isTake == false)
        {
            isSkill1 = true;
            isAttack = false;
            countDownSkills[0] = StartCoroutine(countDownSkill(0));
            // Skill id 0 is the one cast that leaves isSkill false, so the movement branches in
            // Update still run while it plays.
            if (GameManager.skillBattle[0] != 0)
            {
                isSkill = true;
            }
            else
            {
                AudioController.Instance.SoundPlayerSkillWild();
                isSkill = false;
            }
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            if (_tuto != null)
            {
                Destroy(_tuto);
            }
        }
    }
    public void OnclickSkill2()
    {
        if (isSkill1 == false && isJump == false && isJumping == false && isTake == false)
        {
            isSkill2 = true;
            isAttack = false;
            countDownSkills[1] = StartCoroutine(countDownSkill(1));
            if (GameManager.skillBattle[1] != 0)
            {
                isSkill = true;
            }
            else
            {
                AudioController.Instance.SoundPlayerSkillWild();
                isSkill = false;
            }
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
    }
    /// <summary>
    /// Toggles auto attack on even counts and off on odd counts. While it is on, the attack button
    /// is hidden and isComplete is held false.
    /// </summary>
    void OnclickAuto()
    {
        if (countAuto % 2 == 0)
        {
            isAuto = true;
            isComplete = false;
            auto.SetSprite("auto 2");
            Atk.SetActive(false);
        }
        else
        {
            isAuto = false;
            auto.SetSprite("auto 1");
            Atk.SetActive(true);
        }
        countAuto++;
    }
    public tk2dSprite auto;
    public GameObject Atk;
    public BoxCollider[] boxMove, Boxskill;
    Coroutine[] countDownSkills = new Coroutine[2];
    /// <summary>
    /// Runs one slot's cooldown: it shows the dark overlay, starts its per-second shrink, and
    /// disables the button's collider. After 32 seconds it hides the overlay and enables the button
    /// again. ResetSkill can stop it early.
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
        }
        Boxskill[count].enabled = false;
        yield return new WaitForSeconds(32);
        layerMaskBlack[count].SetActive(false);
        Boxskill[count].enabled = true;
    }
    /// <summary>
    /// One tick of slot 1's overlay. It lowers the counter and, while the counter is 0 or more,
    /// schedules the next tick and slides the clip rectangle down. The tick that reaches -1 resets
    /// the counter to 32 and stops.
    /// </summary>
    void countdown()
    {
        countdownSkill1--;
        if (countdownSkill1 >= 0)
        {
            Invoke("countdown", 1);
            // The clip's y is -1 plus the fraction of time left. For example, 16 seconds left
            // gives -0.5, and 0 left gives -1.
            layerMaskBlack[0].GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, -1 + ((float)countdownSkill1 / 32), 1, 1);
        }
        else
        {
            countdownSkill1 = 32;
            CancelInvoke("countdown");
        }
    }
    /// <summary>
    /// Same as countdown for slot 2, except that it stops when the counter reaches 0 rather than
    /// -1.
    /// </summary>
    void countdown1()
    {
        countdownSkill2--;
        if (countdownSkill2 >= 1)
        {
            Invoke("countdown1", 1);
            layerMaskBlack[1].GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0, -1 + ((float)countdownSkill2 / 32), 1, 1);
        }
        else
        {
            countdownSkill2 = 32;
            CancelInvoke("countdown1");
        }
    }
    int damageReceive;
    int randomblockdamage;
    /// <summary>
    /// Applies a hit of the given size. The damage is scaled by an armour rate, may be fully
    /// blocked by a talent roll, and is skipped entirely while the shield is up. Death is checked
    /// afterwards. A talent then reflects part of the raw, unscaled damage back to _target when one
    /// is given.
    /// </summary>
    public void get_hitEnemy(int damage, GameObject _target)
    {
        if (GameManager.levelTalent2[2] > 0)
        {
            // True when live health is at or below 40% of the cap; at that point the rate from the
            // larger talent armour applies.
            if (healthMaxPlayer <= (currentHealth * 40f) / 100f)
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
        if (isShied == false)
        {
            if (GameManager.levelTalent2[3] > 0)
            {
                // The roll is 0 to 99, so a talent value of 30 blocks when the roll is 0 to 29,
                // which is 30% of hits.
                randomblockdamage = Random.Range(0, 100);
                if (randomblockdamage < GameManager.InfoTalent2[3][GameManager.levelTalent2[3]])
                {
                    damageReceive = 0;
                }
            }
            if (isDeath == false)
            {
                healthMaxPlayer -= damageReceive;
                GameObject blood = Instantiate(Resources.Load("systemBlood"), this.transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1.9f, 2.4f), 0), Quaternion.identity) as GameObject;
                blood.GetComponent<TextmeshBlood>().Blood = damageReceive;
                Instantiate(Resources.Load("GamePlay/EffHit"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, Random.Range(0, 360)));
                // The bar's clip x moves left by the damage's share of the cap. For example, 200
                // damage with a cap of 1000 moves it 0.2.
                clipHealth.ClipRect = new Rect((clipHealth.ClipRect.x) - (damageReceive / currentHealth), 0, 1, 1);

            }
        }
        // The first time health reaches 0 or less, it is pinned at 0, the death animation loops,
        // the body stops, and the UI asks about reviving. isDeath makes this happen once.
        if (healthMaxPlayer <= 0 && isDeath == false)
        {
            isDeath = true;
            healthMaxPlayer = 0;
            SetAnim("dead2", true);
            EndGame();
            this._UIGamePlay.QuestionRecover();
        }
        if (isDeath == false && GameManager.levelTalent2[1] > 0 && _target != null)
        {
            // Reflected damage is computed in integers after the talent value is truncated. For
            // example, 150 * 20 / 100 = 30. It is sent with a roll of 0 and a final argument of 0.
            _target.GetComponent<EnemyController>().get_hit(damage * ((int)GameManager.InfoTalent2[1][GameManager.levelTalent2[1]]) / 100, 0, 0);
        }
    }
    /// <summary>
    /// Adds health. While the result stays below the cap, the bar grows by the heal's share of the
    /// cap. Otherwise health is set to the cap and the bar is shown full.
    /// </summary>
    public void BuffHealth(float healthBuff)
    {
        healthMaxPlayer += healthBuff;
        Instantiate(Resources.Load("Menu/skill4YU"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        if (healthMaxPlayer < currentHealth)
        {
            clipHealth.ClipRect = new Rect((clipHealth.ClipRect.x) + (healthBuff / currentHealth), 0, 1, 1);

        }
        else
        {
            healthMaxPlayer = currentHealth;
            clipHealth.ClipRect = new Rect(0, 0, 1, 1);
        }
    }
    Coroutine endTaken;
    /// <summary>
    /// Freezes control for 5 seconds and attaches an effect to the player. A new call destroys the
    /// old effect and restarts the timer, so the freeze lasts 5 seconds from the latest call.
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
    public void EndGame()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
    }
    public void OpenBoxMove()
    {
        for (int i = 0; i < boxMove.Length; i++)
        {
            boxMove[i].enabled = true;
        }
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
    /// Shows the bomb, counts 4, 3, 2, 1, 0 on its text once a second, then deals the stored damage
    /// to the player through the usual armour path.
    /// </summary>
    public void BombExplode(int damageEnemy)
    {
        damagebomb = damageEnemy;
        bomb.SetActive(true);
        StartCoroutine(WaitingBomb());
    }
    IEnumerator WaitingBomb()
    {
        int count = 4;
        textMeshBomb.text = count + "";
        textMeshBomb.Commit();
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(1);
            count--;
            textMeshBomb.text = count + "";
            textMeshBomb.Commit();
        }
        // A null target means the reflect talent does nothing for bomb damage.
        get_hitEnemy(damagebomb,null);
        bomb.SetActive(false);
    }
    /// <summary>
    /// Hits every live listed enemy that is ahead of the player and closer than distanceatk
    /// horizontally. Enemies and bosses take dmg with a random roll, a Pig is hit, and other tags
    /// are ignored.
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
                    if (GameManager.Enemy[i].gameObject.tag == "Enemy" || GameManager.Enemy[i].gameObject.tag == "Boss")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().get_hit(dmg, Random.Range(0, 100), 1);
                    }
                    else if (GameManager.Enemy[i].gameObject.tag == "Pig")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PigController>().Get_hit();
                    }
                }
            }
        }
        if (_MonsterHouse != null)
        {
            distance2 = Mathf.Abs(transform.position.x - _MonsterHouse.transform.position.x);
            // The monster house also counts when it is level with the player, because this test
            // uses >= where the enemy test uses >.
            if (distance2 < distanceatk && _MonsterHouse.transform.position.x >= transform.position.x)
            {
                _MonsterHouse.GetComponent<MonsterHouseController>().get_hit(dmg);
            }
        }
    }
    /// <summary>
    /// Like KillEnemy but without the ahead test, so targets on both sides within range are hit.
    /// Every tag other than Enemy or Boss takes the Pig path.
    /// </summary>
    void KillEnemy2Phia(float distanceatk, int dmg)
    {
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            if (GameManager.Enemy[i])
            {
                distance = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                if (distance < distanceatk)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "Enemy" || GameManager.Enemy[i].gameObject.tag == "Boss")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().get_hit(dmg, Random.Range(0, 100), 1);
                    }
                    else
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PigController>().Get_hit();
                    }
                }
            }
        }
        if (_MonsterHouse != null)
        {
            distance2 = Mathf.Abs(transform.position.x - _MonsterHouse.transform.position.x);
            if (distance2 < distanceatk)
            {
                _MonsterHouse.GetComponent<MonsterHouseController>().get_hit(dmg);
            }
        }
    }
    /// <summary>
    /// Brings the player back down to y = -1.8 after the ultimate. In the tutorial it also turns
    /// the move buttons on and shows the guide arrow.
    /// </summary>
    public void ReturnPos()
    {
        transform.position = new Vector3(transform.position.x, -1.8f, 0);
        if (GameManager.Tutorial == 1)
        {
            OpenBoxMove();
            _UIGamePlay.ShowArrow();
        }
    }
    /// <summary>
    /// Revives with full health and a full bar. With the armour talent, AfterHoiSinh adds two
    /// seconds of shield.
    /// </summary>
    public void Recover()
    {
        isDeath = false;
        healthMaxPlayer = currentHealth;
        clipHealth.ClipRect = new Rect(0, 0, 1, 1);
        if (GameManager.levelTalent2[2] > 0)
        {
            StartCoroutine(AfterHoiSinh());
        }
    }
    /// <summary>
    /// Clears both cooldowns at once. Setting each counter to 1 and ticking once resets countdown1
    /// to 32 straight away. countdown reaches 0, which still schedules one more tick a second
    /// later, and that tick resets it. The coroutines are stopped, the overlays hidden, the buttons
    /// enabled again, and the ultimate is reset.
    /// </summary>
    public void ResetSkill()
    {
        CancelInvoke("countdown");
        CancelInvoke("countdown1");
        countdownSkill1 = 1;
        countdownSkill2 = 1;
        countdown();
        countdown1();
        for (int i = 0; i < 2; i++)
        {
            if (countDownSkills[i] != null) StopCoroutine(countDownSkills[i]);
            layerMaskBlack[i].SetActive(false);
            Boxskill[i].enabled = true;
        }
        ultimate.Recover();
    }

    /// <summary>
    /// Set only during AfterHoiSinh's two seconds.
    /// </summary>
    bool isHoiSinh;
    IEnumerator AfterHoiSinh()
    {
        // isShied makes get_hitEnemy skip damage. Update rewrites it each frame from hit2, and
        // keeps it on while isHoiSinh holds.
        isHoiSinh = true;
        isShied = true;
        yield return new WaitForSeconds(2f);
        isHoiSinh = false;
        isShied = false;
    }
}
