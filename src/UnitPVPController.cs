/*
 * Drives one allied PVP unit shown by a Spine skeleton. Each frame Update raycasts right for a
 * target. With no target it walks right; with one it picks an attack or skill animation from
 * randomAttack. Damage is dealt when Spine fires named events during an animation: ActiveSkill
 * turns them into direct hits, projectiles or area damage against GameManager.Enemy.
 * AnimationComplete then restarts the cooldown, rolls the next randomAttack and clears the
 * attacking flags. Incoming damage arrives through get_hitEnemy and healing through BuffHealth,
 * and both shift the clipped health bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;

public class UnitPVPController : MonoBehaviour
{
    /// <summary>
    /// typeOfUnit selects the row or branch in every per-type table and switch below. SetDataUnit
    /// grows damageofUnit by IncreaseofUnit per level.
    /// </summary>
    public int typeOfUnit, damageofUnit, IncreaseofUnit;
    /// <summary>
    /// randomAttack chooses the next move in Update: below 4 a basic attack, 4 or 5 a skill, 6 to 8
    /// a type-specific skill. countDie counts how many times type 0 has revived.
    /// </summary>
    int randomAttack, countDie;
    /// <summary>
    /// isDeath and isDie1st both halt Update; isDie1st is set while the unit has transformed or is
    /// reviving. While isAttacking is set, the unit stands instead of walking.
    /// </summary>
    bool isDeath = false, isDie1st = false, isAttacking = false;
    /// <summary>
    /// While isChaos is set, the timer and the raycast are skipped, so hit keeps its last value.
    /// isShield blocks health loss during type 0's revive.
    /// </summary>
    bool isChaos = false, isTake = false, isShield = false;
    /// <summary>
    /// current_time counts seconds since the last attack finished. Because it starts at 2, which is
    /// above the 0.5 cooldown, the first target is attacked at once.
    /// </summary>
    float current_time = 2f, distance, distance2, HealthbuffWhenDie, distanceExplode;
    public float speed = 1f;
    SkeletonAnimation skeletonUnit;
    /// <summary>
    /// Code below refers to these names by index (0 run, 1 idle, 2 attack, 3 dead, 4 to 6 skills),
    /// so their order must not change.
    /// </summary>
    string[] AnimationUnit = new string[] { "run", "idle", "attack", "dead", "skill1", "skill2", "skill3" };
    public Transform attack;
    /// <summary>
    /// The mask is every layer except the unit's own side and bullets, so the raycast finds only
    /// enemies and scenery.
    /// </summary>
    private LayerMask m_DontScan;
    /// <summary>
    /// Raycast reach for each typeOfUnit. There are eleven entries, so typeOfUnit must be 0 to 10.
    /// </summary>
    float[] distanceAllUnit = new float[] { 2f, 2.5f, 4.5f, 2f, 5f, 5f, 5f, 2f, 2.2f, 5f, 2.6f };
    float distanceAttack = 3f;
    RaycastHit2D hit;
    /// <summary>
    /// Skill damage per type, indexed by unit level divided by 2. For example, level 9 gives index
    /// 4. Each row has 21 entries, so levels up to 41 stay in range.
    /// </summary>
    int[][] damageSkill = new int[][]
    {
        new int [] { 250, 280, 310, 350, 390, 437, 497, 557, 605, 665, 781, 925, 1088, 1248, 1410, 1618, 1978, 1978, 1978, 1978, 1978 },
        new int [] { 293, 320, 350, 388, 432, 476, 536, 620, 720, 826, 950, 1122, 1454, 1600, 1954, 2386, 2386, 2386, 2386, 2386, 2386 },
        new int [] { 104, 109, 113, 117, 120, 124, 128, 132, 136, 140, 144, 148, 153, 157, 161, 165, 169, 173, 177, 180, 180 },
        new int [] { 120, 130, 140, 150, 160, 170, 180, 190, 200, 210, 220, 230, 240, 250, 260, 270, 280, 290, 300, 320, 320 },
        new int [] { 415, 467, 515, 596, 692, 805, 919, 1089, 1305, 1580, 1931, 2400, 2955, 3690, 4641, 5861, 7430, 9450, 12050, 17000,17000 },
        new int [] { 3360, 3736, 4208, 4760, 5320, 6000, 6840, 7750, 9650, 12350, 15600, 19230, 24700, 30300, 37500, 47360, 60040, 74040, 97392, 124496,124496 },
        new int [] { 1015, 1265, 1515, 1896, 2292, 2705, 3419, 4289, 5305, 6580, 8031, 9800, 12655, 17690, 20841, 25861, 31430, 39450, 52050, 65000,65000 },
        new int [] { 1516, 1864, 2215, 2718, 3292, 3800, 4512, 5389, 6505, 7945, 9630, 11800, 15652, 21690, 27841, 35730, 43430, 55280, 70000, 90000,90000 }
    };
    /// <summary>
    /// heso multiplies the direct hits in ActiveSkill. Only type 7's skillAttack3 event raises it,
    /// to 2.
    /// </summary>
    int heso = 1;
    float IncreaseHP, IncreaseDmg;
    /// <summary>
    /// healthMaxUnit is the remaining health, which hits lower and buffs raise. currentHealth is
    /// the cap it is clamped to.
    /// </summary>
    public float currentHealth, healthMaxUnit, increaseHealth;
    GameObject _Bear, _Demon, _Tree, _Player;
    /// <summary>
    /// _Parent is set on a unit spawned by UpBear or UpDemon and points back at the unit that
    /// spawned it.
    /// </summary>
    public GameObject _ClipHealth, _Parent;
    public tk2dClippedSprite ClipHealthBar;
    void Start()
    {
        heso = 1;
        // A layer's bit is 1 shifted by the layer index; the three bits are ORed and then
        // inverted.
        m_DontScan = ~((1 << LayerMask.NameToLayer("UnitPVP")) |
            (1 << LayerMask.NameToLayer("PlayerPVP")) | (1 << LayerMask.NameToLayer("Bullet")));
        distanceAttack = distanceAllUnit[typeOfUnit];
        _Player = GameObject.FindGameObjectWithTag("PlayerPVP");
        skeletonUnit = GetComponent<SkeletonAnimation>();
        // OnDisable removes these two handlers. The Start handler below is an anonymous delegate
        // and is not removed there.
        skeletonUnit.state.Complete += AnimationComplete;
        skeletonUnit.state.Event += ActiveSkill;
        skeletonUnit.state.Start += delegate (Spine.AnimationState state, int trackIndex)
        {
            // Resetting to the setup pose on each new animation keeps bone poses from the previous
            // animation from carrying over.
            skeletonUnit.skeleton.SetToSetupPose();
        };
        // A talent value of 20 gives a time scale of 1.2, so every animation, and with it the
        // attack rate, runs 20% faster.
        skeletonUnit.timeScale = 1f + GameManager.InfoTalent3[2][GameManager.levelTalent3[2]] / 100f;
        // The first randomAttack sets the opening move. Types 2 and 4 (value 6) open with skill2.
        // Type 6 (value 8) opens with skill3 and type 7 with skill1.
        if (typeOfUnit == 2 || typeOfUnit == 4)
        {
            randomAttack = 6;
        }
        else if (typeOfUnit == 6 || typeOfUnit == 7)
        {
            randomAttack = 8;
        }
        else if (typeOfUnit == 8 || typeOfUnit == 9)
        {
            // Types 8 and 9 hold still until their first animation completes. AnimationComplete
            // clears isChaos; until then hit has no collider and isAttacking blocks walking.
            isChaos = true;
            isAttacking = true;
        }
        if (typeOfUnit < 4)
        {
            skeletonUnit.skeleton.flipX = true;
        }
        // Types 8 and up skip level scaling. UpBear and UpDemon copy stats into the spawned unit
        // before its Start runs.
        if (typeOfUnit < 8)
        {
            SetDataUnit();
        }
    }
    void SetDataUnit()
    {
        // For example, base damage 100 at level 3 with IncreaseofUnit 10 gives 120. A 10% talent
        // then adds 12, for 132. Health is grown the same way.
        damageofUnit += (GameManager.levelUnit[typeOfUnit] - 1) * IncreaseofUnit;
        IncreaseDmg = (damageofUnit * GameManager.InfoTalent3[1][GameManager.levelTalent3[1]] / 100f);
        damageofUnit += (int)IncreaseDmg;
        healthMaxUnit += (GameManager.levelUnit[typeOfUnit] - 1) * increaseHealth;
        IncreaseHP = (int)(healthMaxUnit * GameManager.InfoTalent3[6][GameManager.levelTalent3[6]] / 100f);
        healthMaxUnit += IncreaseHP;
        currentHealth = healthMaxUnit;
        // HealthbuffWhenDie is a talent percentage of the full health. get_hitEnemy hands it to
        // the player when this unit dies.
        HealthbuffWhenDie = (int)(currentHealth * GameManager.InfoTalent2[4][GameManager.levelTalent2[4]] / 100f);
    }
    public void SetclipAgain()
    {
        // The bar offset is remaining over cap, minus 1. Full health gives 0; 3000 of 4000 gives
        // -0.25.
        ClipHealthBar.ClipRect = new Rect(-1 + (healthMaxUnit / currentHealth), 0, 1, 1);
    }
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // The state's text is compared with the animation names. Completing a looping run or idle
        // does nothing here.
        if (state.ToString() != AnimationUnit[1] && state.ToString() != AnimationUnit[0])
        {
            if (state.ToString() == AnimationUnit[2])
            {
                // Restarting the timer means the next attack waits at least 0.5 seconds, during
                // which Update plays idle.
                current_time = 0;
                if (typeOfUnit != 8 && typeOfUnit != 9 && typeOfUnit != 10)
                {
                    if (typeOfUnit == 6 || typeOfUnit == 7)
                    {
                        // Range with int arguments excludes the upper bound. Types 6 and 7 roll 0
                        // to 8; types 0 to 5 roll 0 to 4, so a skill follows one attack in five.
                        // Types 8 to 10 roll 0 or 1 and only ever attack.
                        randomAttack = Random.Range(0, 9);
                    }
                    else
                    {
                        randomAttack = Random.Range(0, 5);
                    }
                }
                else
                {
                    randomAttack = Random.Range(0, 2);
                }
            }
            if (state.ToString() == AnimationUnit[4])
            {
                if (typeOfUnit == 2)
                {
                    // Type 2 has turned into the bear; isDie1st stops this original unit from
                    // acting.
                    isDie1st = true;
                }
                randomAttack = 0;
            }
            isAttacking = false;
            isChaos = false;
        }
        // Death completes here instead of in get_hitEnemy, so the dead animation plays out before
        // the optional explosion and removal.
        if (state.ToString() == AnimationUnit[3])
        {
            if(GameManager.levelTalent3[7] > 0)
            {
                ExplodeWhenDie();
            }
            Destroy(gameObject);
        }
        if (state.ToString() == AnimationUnit[5])
        {
            // Type 0's skill2 is its revive. get_hitEnemy has already restored health and raised
            // the shield; this ends the revive and makes the unit hittable again.
            if (typeOfUnit == 0)
            {
                ClipHealthBar.ClipRect = new Rect(0, 0, 1, 1);
                isDie1st = false;
                isShield = false;
                GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                isAttacking = false;
                randomAttack = 0;
                current_time = 0;
            }
        }
        if (state.ToString() == AnimationUnit[6])
        {
            if (typeOfUnit == 3)
            {
                // Type 3 has turned into the demon and stops acting.
                isDie1st = true;
                randomAttack = 0;
                current_time = 0;
            }
            else
            {
                isAttacking = false;
                randomAttack = 0;
                current_time = 0;
            }
        }
    }
    void OnDisable()
    {
        skeletonUnit.state.Complete -= AnimationComplete;
        skeletonUnit.state.Event -= ActiveSkill;
    }
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            // The hit stored by Update's last raycast decides whether this attack lands.
            if (hit.collider != null)
            {
                if (typeOfUnit == 2)
                {
                    LoadResource("bullet1", new Vector3(2, 0.9f, 0), 500, 0);
                }
                else if (typeOfUnit == 4)
                {
                    LoadResource("Bow", new Vector3(1, 1f, 0), 600, 0);
                }
                else if (typeOfUnit == 5)
                {
                    LoadResource("bullet2", new Vector3(1.5f, 1.5f, 0), 600, 0);
                }
                else if (typeOfUnit == 6)
                {
                    LoadResource("bullet3", new Vector3(0.5f, 1f, 0), 800, 0);
                }
                else if (typeOfUnit == 8)
                {
                    KillEnemy(2.5f, damageofUnit);
                }
                else if (typeOfUnit == 9)
                {
                    LoadResource("bullet4", new Vector3(1.5f, 1.2f, 0), 600, 0);
                }
                else if (hit.collider.tag == "PlayerPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<PlayerEnemyPVP>().get_hit(damageofUnit * heso, gameObject);
                }
                else if (hit.collider.tag == "UnitPVPEnemy")
                {
                    hit.collider.gameObject.GetComponent<UnitPVPEnemyController>().get_hit(damageofUnit * heso);
                }
            }
        }
        else if (e.ToString() == "skillAttack1")
        {
            switch (typeOfUnit)
            {
                case 0:
                    // For example, a type 0 unit at level 10 deals damageSkill[0][5], which is
                    // 437, to each enemy ahead within 7.5 units.
                    KillEnemy(7.5f, damageSkill[0][GameManager.levelUnit[0] / 2]);
                    break;
                case 1:
                    KillEnemy(6.5f, damageSkill[1][GameManager.levelUnit[1] / 2]);
                    break;
                case 4:
                    KillEnemy(6.5f, damageSkill[4][GameManager.levelUnit[4] / 2]);
                    break;
                case 5:
                    KillEnemy(6.5f, damageSkill[5][GameManager.levelUnit[5] / 2]);
                    break;
                case 6:
                    KillEnemy(6.5f, damageSkill[6][GameManager.levelUnit[6] / 2]);
                    break;
                case 7:
                    // Type 7's skillAttack1 event heals the player instead of damaging anyone.
                    _Player.GetComponent<PlayerPVPController>().BuffHealth(50000);
                    break;
            }
        }
        else if (e.ToString() == "skillAttack2")
        {
            switch (typeOfUnit)
            {
                case 2:
                    TakeEnemy();
                    break;
                case 4:
                    LoadResource("BowSkill", new Vector3(1, 1f, 0), 900, 1);
                    break;
                case 6:
                    KillEnemy(5.5f, damageSkill[6][GameManager.levelUnit[6] / 2]);
                    break;
                case 7:
                    KillEnemy(5.5f, damageSkill[7][GameManager.levelUnit[7] / 2]);
                    break;
            }
        }
        else if (e.ToString() == "skillAttack3")
        {
            switch (typeOfUnit)
            {
                case 7:
                    heso = 2;
                    break;
            }
        }
        else if (e.ToString() == "attack1" || e.ToString() == "attack2" || e.ToString() == "attack3")
        {
            if (hit.collider != null)
            {
                // These melee events strike every enemy ahead within 3 units horizontally, not
                // only the raycast target.
                KillEnemy(3f, damageofUnit);
            }
        }
    }
    void TakeEnemy()
    {
        // Destroyed entries in GameManager.Enemy test false and are skipped.
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            if (GameManager.Enemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
                // Uses straight-line distance and takes only enemies to the right of this unit,
                // within 5 units.
                if (distance < 5 && GameManager.Enemy[i].transform.position.x > transform.position.x)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "PlayerPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PlayerEnemyPVP>().Taken();
                    }
                    else if (GameManager.Enemy[i].gameObject.tag == "UnitPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<UnitPVPEnemyController>().Taken();
                    }
                }
            }
        }
    }
    void KillEnemy(float distanceAtk, int dmg)
    {
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            if (GameManager.Enemy[i])
            {
                // Only horizontal distance counts here, so height differences are ignored. Each
                // enemy ahead within distanceAtk takes dmg.
                distance = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                if (distance < distanceAtk && GameManager.Enemy[i].transform.position.x > transform.position.x)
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
    void Update()
    {
        // The unit acts only while alive, not transformed or reviving, not taken, and while the
        // match is running.
        if (!isDeath && !isDie1st && !isTake && !GameManager.isStop && !GameManager.isWin && !GameManager.isLose)
        {
            if (!isChaos)
            {
                current_time += Time.deltaTime;
                // Casts right from the attack point up to the reach for this type.
                hit = Physics2D.Raycast(attack.position, Vector2.right, distanceAttack, m_DontScan);
            }
            if (hit.collider != null)
            {
                isAttacking = true;
                // At exactly 0.5 seconds neither branch runs, and the unit keeps its current
                // animation for that frame.
                if (current_time > 0.5f)
                {
                    if (randomAttack < 4)
                    {
                        SetAnim(AnimationUnit[2], false);
                    }
                    else if (randomAttack == 4 || randomAttack == 5)
                    {
                        if (typeOfUnit != 3)
                        {
                            if (typeOfUnit == 6 || typeOfUnit == 7)
                            {
                                SetAnim(AnimationUnit[5], false);
                            }
                            else if (skeletonUnit.AnimationName != AnimationUnit[4])
                            {
                                // This sets the animation directly so the bear is spawned only
                                // once. Once skill1 is playing, later frames skip this branch.
                                skeletonUnit.state.SetAnimation(0, AnimationUnit[4], false);
                                if (typeOfUnit == 2)
                                {
                                    UpBear();
                                    // The original unit's collider is disabled because the spawned
                                    // bear takes its hits.
                                    GetComponent<BoxCollider2D>().enabled = false;
                                }
                            }
                        }
                        else if (skeletonUnit.AnimationName != AnimationUnit[6])
                        {
                            skeletonUnit.state.SetAnimation(0, AnimationUnit[6], false);
                            UpDemon();
                            GetComponent<BoxCollider2D>().enabled = false;
                        }
                    }
                    else if (randomAttack == 6 || randomAttack == 7)
                    {
                        if (typeOfUnit == 5)
                        {
                            SetAnim(AnimationUnit[2], false);
                        }
                        else if (typeOfUnit == 6)
                        {
                            SetAnim(AnimationUnit[4], false);
                        }
                        else if (typeOfUnit == 7)
                        {
                            SetAnim(AnimationUnit[6], false);
                        }
                        else
                        {
                            SetAnim(AnimationUnit[5], false);
                        }
                    }
                    else if (randomAttack == 8)
                    {
                        if (typeOfUnit == 6)
                        {
                            SetAnim(AnimationUnit[6], false);
                        }
                        else if (typeOfUnit == 7)
                        {
                            SetAnim(AnimationUnit[4], false);
                        }
                    }
                }
                else if (current_time < 0.5f)
                {
                    isAttacking = true;
                    SetAnim(AnimationUnit[1], true);
                }
            }
            else
            {
                // If the target vanishes mid-cooldown, isAttacking stays set and the unit stands
                // until 3.5 seconds have passed. For example, a target lost at 0.3 seconds leaves
                // it idle for another 3.2 seconds.
                if (current_time > 3.5f)
                {
                    isAttacking = false;
                }
                if (!isAttacking)
                {
                    SetAnim(AnimationUnit[0], true);
                    transform.Translate(Vector2.right * speed * Time.deltaTime);
                }
            }
        }
        else if (isTake || GameManager.isWin || GameManager.isLose || GameManager.isStop)
        {
            if (!isDie1st && !isDeath)
            {
                SetAnim(AnimationUnit[1], true);
            }
        }
    }
    void SetAnim(string nameAnim, bool loop)
    {
        // Update calls this every frame. Checking the current name keeps the animation from
        // restarting from frame zero each time.
        if (skeletonUnit.AnimationName != nameAnim)
        {
            skeletonUnit.state.SetAnimation(0, nameAnim, loop);
        }
    }
    void UpBear()
    {
        // The original's bar is hidden while the spawned bear shows health.
        _ClipHealth.SetActive(false);
        _Bear = Instantiate(Resources.Load("UnitPVP/Bear"), transform.position, Quaternion.identity) as GameObject;
        _Bear.GetComponent<SkeletonAnimation>().skeleton.flipX = true;
        // The link to _Parent lets the bear destroy this original unit when it dies. The copied
        // damage and health carry the original's current state over.
        _Bear.GetComponent<UnitPVPController>()._Parent = gameObject;
        _Bear.GetComponent<UnitPVPController>().damageofUnit = damageofUnit;
        _Bear.GetComponent<UnitPVPController>().healthMaxUnit = healthMaxUnit;
        _Bear.GetComponent<UnitPVPController>().currentHealth = currentHealth;
        // The bar is set from the copied remaining health and cap, so it matches the original's at
        // the moment of transformation.
        _Bear.GetComponent<UnitPVPController>().SetclipAgain();
        GameManager.AllUnit.Add(_Bear);
        if (_Bear.GetComponent<SkeletonAnimation>().AnimationName != "skill1")
        {
            _Bear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill1", false);
        }
    }
    void UpDemon()
    {
        // Same hand-off as UpBear, for type 3 and the demon with skill3.
        _ClipHealth.SetActive(false);
        _Demon = Instantiate(Resources.Load("UnitPVP/Demon"), transform.position, Quaternion.identity) as GameObject;
        _Demon.GetComponent<SkeletonAnimation>().skeleton.flipX = true;
        _Demon.GetComponent<UnitPVPController>()._Parent = gameObject;
        _Demon.GetComponent<UnitPVPController>().damageofUnit = damageofUnit;
        _Demon.GetComponent<UnitPVPController>().healthMaxUnit = healthMaxUnit;
        _Demon.GetComponent<UnitPVPController>().currentHealth = currentHealth;
        _Demon.GetComponent<UnitPVPController>().SetclipAgain();
        GameManager.AllUnit.Add(_Demon);
        if (_Demon.GetComponent<SkeletonAnimation>().AnimationName != "skill3")
        {
            _Demon.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill3", false);
        }
    }
    public void get_hitEnemy(int damage)
    {
        // Type 10 never loses health. The blood number and hit effect below are still spawned for
        // it and while shielded.
        if (typeOfUnit != 10)
        {
            if (!isShield)
            {
                healthMaxUnit -= damage;
            }
        }
        if (!isDeath)
        {
            GameObject _blood = Instantiate(Resources.Load("systemBlood"), transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1.9f, 2.4f), 0), Quaternion.identity) as GameObject;
            _blood.GetComponent<TextmeshBlood>().Blood = damage;
            Instantiate(Resources.Load("GamePlay/EffHit"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, Random.Range(0, 360)));
            // The bar shrinks by damage over the cap, when health is lost. For example, 500 damage
            // against a 5000 cap moves it 0.1.
            if (typeOfUnit != 10 && !isShield)
            ClipHealthBar.ClipRect = new Rect(ClipHealthBar.ClipRect.x - (damage / currentHealth), 0, 1, 1);
        }
        // The isDeath test keeps a unit that is already dying from starting its death twice.
        if (healthMaxUnit <= 0 && !isDeath)
        {
            if (typeOfUnit != 0)
            {
                isDeath = true;
                SetAnim(AnimationUnit[3], false);
                if (typeOfUnit == 8 || typeOfUnit == 9)
                {
                    // A bear or demon takes the unit that spawned it down with it, removing that
                    // unit from the scene and from GameManager.AllUnit.
                    if (_Parent != null)
                    {
                        Destroy(_Parent);
                        GameManager.AllUnit.Remove(_Parent);
                    }
                }
                if (GameManager.levelTalent2[4] > 0)
                {
                    _Player.GetComponent<PlayerPVPController>().BuffHealth(HealthbuffWhenDie);
                }
            }
            else if (typeOfUnit == 0)
            {
                // Type 0 survives its first fatal hit once: health refills to the cap, the shield
                // goes up, and skill2 plays as the revive. A second fatal hit kills it.
                if (countDie > 0)
                {
                    isDeath = true;
                    if (GameManager.levelTalent2[4] > 0)
                    {
                        _Player.GetComponent<PlayerPVPController>().BuffHealth(HealthbuffWhenDie);
                    }
                    SetAnim(AnimationUnit[3], false);
                }
                else
                {
                    isDie1st = true;
                    isShield = true;
                    healthMaxUnit = currentHealth;
                    SetAnim(AnimationUnit[5], false);
                    countDie++;
                }
            }
            // Disabling the collider stops further hits. Type 0 gets it back when its revive
            // animation completes.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }
    public void BuffHealth(int healthBuff)
    {
        // If the unit stays below the cap, the bar moves right by buff over cap. For example, cap
        // 4000 at 2000 with a buff of 1000 moves it from -0.5 to -0.25. Otherwise health is
        // clamped to the cap and the bar shows full.
        healthMaxUnit += healthBuff;
        if (healthMaxUnit < currentHealth)
        {
            ClipHealthBar.ClipRect = new Rect(ClipHealthBar.ClipRect.x + healthBuff / currentHealth, 0, 1, 1);
        }
        else
        {
            healthMaxUnit = currentHealth;
            ClipHealthBar.ClipRect = new Rect(0, 0, 1, 1);
        }
    }
    void LoadResource(string folder, Vector3 pos, float force, int type)
    {
        // The projectile is loaded from GamePlay by name, placed at the given offset from the
        // unit, and pushed right with the given force.
        GameObject bullet = Instantiate(Resources.Load("GamePlay/" + folder), transform.position + pos, Quaternion.identity) as GameObject;
        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force);
        if (type == 1)
        {
            // Type 1 projectiles carry skill damage from row 4 at the current level of type 4;
            // others carry the unit's base damage.
            bullet.GetComponent<BulletController>().damageBl = damageSkill[4][GameManager.levelUnit[4] / 2];
        }
        else
        {
            bullet.GetComponent<BulletController>().damageBl = damageofUnit;
        }
        bullet.GetComponent<BulletController>().targ = gameObject;
    }
    Coroutine endTaken;
    public void Taken()
    {
        // isTake freezes the unit in idle for 5 seconds. A second Taken replaces the effect and
        // restarts the timer.
        isTake = true;
        if (_Tree != null) Destroy(_Tree);
        _Tree = Instantiate(Resources.Load("GamePlay/Skill2Fu")) as GameObject;
        _Tree.transform.parent = transform;
        _Tree.transform.localPosition = Vector3.zero;
        // Stopping the earlier coroutine keeps an older timer from ending a newer Taken early.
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
    void ExplodeWhenDie()
    {
        // Runs from the dead animation's completion, just before the object is destroyed, and only
        // when that talent is above 0.
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            if (GameManager.Enemy[i])
            {
                distanceExplode = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                // Unlike the attacks, the explosion has no direction check: every enemy within 3
                // units horizontally, on either side, takes damageofUnit.
                if (distanceExplode < 3)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "PlayerPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PlayerEnemyPVP>().get_hit(damageofUnit, gameObject);
                    }
                    else if (GameManager.Enemy[i].gameObject.tag == "UnitPVPEnemy")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<UnitPVPEnemyController>().get_hit(damageofUnit);
                    }
                }
            }
        }
    }
}
