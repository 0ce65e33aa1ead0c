/*
 * Drives one enemy-side PVP unit that walks left, attacks whatever its leftward ray finds, and
 * picks normal or skill animations from a rolled number. Each frame Update casts the ray and
 * either walks or picks an animation. Spine animation events reach ActiveSkill, which deals
 * damage, fires projectiles or applies buffs and roots. AnimationComplete rerolls the next attack,
 * resets the attack timer and ends hiding, reviving and death. Stats are scaled in Start from
 * GameManager levels and talents, and the health bar is a clipped sprite whose x offset is the
 * remaining fraction minus one.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;

public class UnitPVPEnemyController : MonoBehaviour
{
    /// <summary>
    /// Walking speed in world units per second, applied with Time.deltaTime in Update.
    /// </summary>
    public float speed = 1;
    /// <summary>
    /// Seconds since the last completed attack. Starting at 2 means the first target in range is
    /// struck at once, because attacks need more than 0.5.
    /// </summary>
    float current_time = 2;

    /// <summary>
    /// Selects range, projectile, skills and timing rules. The distance table has 11 entries, so
    /// valid values are 0 to 10.
    /// </summary>
    public int typeOfUnit;

    public int damageofUnit;
    public int IncreaseofUnit;

    /// <summary>
    /// Rolled attack choice: below 4 plays the normal attack, 4 or 5 the first special, 6 or 7 the
    /// second and 8 a third for types 6 and 7.
    /// </summary>
    int randomAttack;

    int countDie;
    bool isDeath;
    /// <summary>
    /// While set, Update neither acts nor idles. Types 2 and 3 use it while hidden behind a spawned
    /// copy, and type 0 uses it while reviving.
    /// </summary>
    bool isDie1st;
    bool isAttacking;
    /// <summary>
    /// While set, Update skips the timer and the raycast. It is cleared when any animation other
    /// than run or idle completes.
    /// </summary>
    bool isChaos;
    private bool isTake;
    private bool isShield;

    SkeletonAnimation skeletonUnit;

    public Transform attack;
    LayerMask a;
    RaycastHit2D hit;

    /// <summary>
    /// Holds the full health fixed in SetDataUnit. healthMaxUnit is the remaining health, which
    /// get_hit lowers and BuffHealth raises.
    /// </summary>
    public float currentHealth;
    public float healthMaxUnit;

    public float increaseHealth;
    float IncreaseHP;
    float IncreaseDmg;

    float distanceExplode;
    string[] AnimationUnit = new string[7] { "run", "idle", "attack", "dead", "skill1", "skill2", "skill3" };

    /// <summary>
    /// Attack ray length per typeOfUnit. For example, type 2 looks 4.5 units ahead.
    /// </summary>
    float[] distanceAllUnit = new float[11] { 2f, 2.5f, 4.5f, 2f, 5f, 5f, 5f, 2f, 2.2f, 5f, 2.6f };
    float distanceAttack = 3f;

    GameObject _Bear;
    GameObject _Demon;

    public GameObject _ClipHealth;
    /// <summary>
    /// Skill damage table. The row is chosen per skill in ActiveSkill and LoadResource, and the
    /// column comes from that type's enemy level.
    /// </summary>
    int[][] damageSkill = new int[][] {
        new int[]{250,280,310,350,390,437,497,557,605,665,781,925,1088,1248,1410,1618,1978,1978,1978,1978,1978 },
        new int[]{293,320,350,388,432,476,536,620,720,826,950,1122,1454,1600,1954,2386,2386,2386,2386,2386,2386},
        new int[]{104,109,113,117,120,124,128,132,136,140,144,148,153,157,161,165,169,173,177,180,180},
        new int[]{120,130,140,150,160,170,180,190,200,210,220,230,240,250,260,270,280,290,300,320,320},
        new int[]{415,467,515,596,692,805,919,1089,1305,1580,1931,2400,2955,3690,4641,5861,7430,9450,12050,17000,17000},
        new int[]{3360,3736,4208,4760,5320,6000,6840,7750,9650,12350,15600,19230,24700,30300,37500,47360,60040,74040,97392,124496,124496},
        new int[]{1015,1265,1515,1896,2292,2705,3419,4289,5305,6580,8031,9800,12655,17690,20841,25861,31430,39450,52050,65000,65000 },
        new int[]{1516,1864,2215,2718,3292,3800,4512,5389,6505,7945,9630,11800,15652,21690,27841,35730,43430,55280,70000,90000,90000 }
        };

    /// <summary>
    /// Multiplier on direct melee hits. A type 7 "skillAttack3" event raises it to 2 for the rest
    /// of this unit's life.
    /// </summary>
    private int heso = 1;

    private void Start()
    {
        heso = 1;

        // Everything except this side's units, its player and bullets, so the ray only stops on
        // the opposing side.
        a = ~(1 << LayerMask.NameToLayer("UnitPVPEnemy") | 1 << LayerMask.NameToLayer("PlayerPVPEnemy") | 1 << LayerMask.NameToLayer("Bullet"));

        distanceAttack = distanceAllUnit[typeOfUnit];

        _Player = GameObject.FindGameObjectWithTag("PlayerPVPEnemy");
        _Player2 = GameObject.FindGameObjectWithTag("PlayerPVP");
        skeletonUnit = GetComponent<SkeletonAnimation>();

        // The Complete and Event handlers drive attack pacing and damage. The Start hook resets
        // the skeleton to its setup pose at each animation start, so bone poses left by one
        // animation don't carry into the next.
        skeletonUnit.state.Complete += AnimationComplete;
        skeletonUnit.state.Event += ActiveSkill;
        skeletonUnit.state.Start += (Spine.AnimationState state, int trackIndex) =>
        {
            skeletonUnit.skeleton.SetToSetupPose();
        };

        // The attack-speed talent scales animation playback. A talent value of 20 gives a time
        // scale of 1.2, so every animation and its events run 20% faster.
        skeletonUnit.timeScale = 1 + GameManager.InfoTalent3[2][GameManager.levelTalent3EnemyPVP[2]] / 100f;
        // Types 2, 4 and 5 open with their second special, and types 6 and 7 with their third.
        // Types 8 and 9 start busy in chaos until their entrance animation completes.
        if (typeOfUnit == 2 || typeOfUnit == 4 || typeOfUnit == 5)
        {
            randomAttack = 6;
        }
        else if (typeOfUnit == 6 || typeOfUnit == 7)
        {
            randomAttack = 8;
        }
        else if (typeOfUnit == 8 || typeOfUnit == 9)
        {
            isChaos = true;
            isAttacking = true;
        }

        // Types 4 to 7 and 10 mirror their skeleton. Types 8 and 9 keep the default facing.
        if (typeOfUnit >= 4 && typeOfUnit != 8 && typeOfUnit != 9)
        {
            skeletonUnit.skeleton.flipX = true;
        }

        // Types 8 and above keep the stat values already in their fields.
        if (typeOfUnit < 8)
        {
            SetDataUnit();
        }

    }
    void SetDataUnit()
    {
        // Level scaling and then the damage talent percentage. Base 100 with IncreaseofUnit 10 at
        // level 5 gives 140, and a 10% talent adds 14 for 154.
        damageofUnit += (GameManager.levelUnitEnemyPVP[typeOfUnit] - 1) * IncreaseofUnit;
        IncreaseDmg = damageofUnit * GameManager.InfoTalent3[1][GameManager.levelTalent3EnemyPVP[1]] / 100f;
        damageofUnit += (int)IncreaseDmg;

        healthMaxUnit += (GameManager.levelUnitEnemyPVP[typeOfUnit] - 1) * increaseHealth;
        // The health talent bonus is truncated to an integer before being added. Remaining and
        // full health then start equal.
        IncreaseHP = (int)(healthMaxUnit * GameManager.InfoTalent3[6][GameManager.levelTalent3EnemyPVP[6]] / 100f);
        healthMaxUnit += IncreaseHP;
        currentHealth = healthMaxUnit;

        // Heal given to this side's player when this unit dies, as a percentage of full health.
        HealthbuffWhenDie = (int)(currentHealth * GameManager.InfoTalent2[4][GameManager.levelTalent2EnemyPVP[4]] / 100f);
    }

    public void SetclipAgain()
    {
        // Sets the bar offset to the remaining fraction minus one. 600 remaining of 1000 gives x =
        // -0.4, and full health gives 0.
        ClipHealthBar.ClipRect = new Rect(-1+healthMaxUnit / currentHealth, 0, 1, 1);
    }

    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Uses the state's string form as the track 0 animation name. Completing any animation
        // other than idle or run ends the attack and chaos states.
        if (state.ToString() != AnimationUnit[1] && state.ToString() != AnimationUnit[0])
        {
            if (state.ToString() == AnimationUnit[2])
            {
                // Restarts the attack timer and rolls again with an exclusive upper bound. Types 6
                // and 7 roll 0–8, types 8 to 10 roll only 0–1 (always a normal attack), and the
                // rest roll 0–4, giving a one-in-five special.
                current_time = 0;

                if (typeOfUnit != 8 && typeOfUnit != 9 && typeOfUnit != 10)
                {
                    if (typeOfUnit == 6 || typeOfUnit == 7)
                    {
                        randomAttack = UnityEngine.Random.Range(0, 9);
                    }
                    else
                    {
                        randomAttack = UnityEngine.Random.Range(0, 5);
                    }
                }
                else
                {
                    randomAttack = UnityEngine.Random.Range(0, 2);
                }
            }

            if (state.ToString() == AnimationUnit[4])
            {
                // Type 2 stays hidden, untargetable and shielded once its first special ends,
                // behind the copy spawned in Update.
                if (typeOfUnit == 2)
                {
                    isDie1st = true;
                    GetComponent<BoxCollider2D>().enabled = false;
                    isShield = true;
                }
                randomAttack = 0;
            }

            isAttacking = false;
            isChaos = false;
        }

        // A finished death animation removes the unit from the enemy list and destroys it.
        if (state.ToString() == AnimationUnit[3])
        {
            GameManager.Enemy.Remove(gameObject);
            Destroy(gameObject);
        }

        if (state.ToString() == AnimationUnit[5])
        {
            // Type 0 revive end: the bar returns to full and the unit becomes hittable and active
            // again.
            if (typeOfUnit == 0)
            {
                ClipHealthBar.ClipRect = new Rect(0, 0, 1, 1);
                isShield = false;
                isDie1st = false;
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
            // Type 3 hides the same way after its third special, behind the copy spawned in
            // Update.
            if (typeOfUnit == 3)
            {
                isDie1st = true;
                GetComponent<BoxCollider2D>().enabled = false;
                isShield = true;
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
        // Detaches the complete and event handlers so a disabled unit no longer reacts to its
        // animations.
        skeletonUnit.state.Complete -= AnimationComplete;
        skeletonUnit.state.Event -= ActiveSkill;
    }

    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {

        // Each branch acts only while the ray has a target. Ranged types spawn a projectile, type
        // 8 deals area damage within 2.5, and other types strike the hit object directly.
        if (e.ToString() == "attack")
        {
            if (hit.collider != null)
            {
                if (typeOfUnit == 2)
                {
                    LoadResource("bullet1E", new Vector3(-2, 0.9f, 0), 500, 0);
                }
                else if (typeOfUnit == 4)
                {
                    LoadResource("BowE", new Vector3(-1, 1, 0), 600, 0);
                }
                else if (typeOfUnit == 5)
                {
                    LoadResource("bullet2E", new Vector3(-1.5f, 1.5f, 0), 600, 0);
                }
                else if(typeOfUnit == 6)
                {
                    LoadResource("bullet3E", new Vector3(-0.5f, 1, 0), 800, 0);
                }
                else if (typeOfUnit == 8)
                {
                    KillEnemy(2.5f, damageofUnit);
                }
                else if (typeOfUnit == 9)
                {
                    LoadResource("bullet4E", new Vector3(-1.5f, 1.2f, 0), 600, 0);
                }
                else if(hit.collider.tag == "PlayerPVP")
                {
                    // Direct hits use the heso multiplier. Only this branch and the unit branch
                    // below apply it.
                    hit.collider.gameObject.GetComponent<PlayerPVPController>().get_hitEnemy(damageofUnit * heso, gameObject);
                }
                else if (hit.collider.tag == "UnitPVP")
                {
                    hit.collider.gameObject.GetComponent<UnitPVPController>().get_hitEnemy(damageofUnit * heso);
                }
            }
        }
        else if (e.ToString() == "skillAttack1")
        {
            switch (typeOfUnit)
            {
                case 0:
                    // Skill damage is looked up by the opponent's unit level halved, as its damage
                    // and health are (SetDataUnit). For example, level 7 uses index 3. A level too high for a row's length would index past
                    // its end.
                    KillEnemy(7.5f, damageSkill[0][GameManager.levelUnitEnemyPVP[0] / 2]);
                    break;
                case 1:
                    KillEnemy(6.5f, damageSkill[1][GameManager.levelUnitEnemyPVP[1] / 2]);
                    break;
                case 4:
                    KillEnemy(6.5f, damageSkill[4][GameManager.levelUnitEnemyPVP[4] / 2]);
                    break;
                case 5:
                    KillEnemy(6.5f, damageSkill[5][GameManager.levelUnitEnemyPVP[5] / 2]);
                    break;
                case 6:
                    KillEnemy(6.5f, damageSkill[6][GameManager.levelUnitEnemyPVP[6] / 2]);
                    break;
                case 7:
                    // Type 7's first skill heals this side's player instead of dealing damage.
                    _Player.GetComponent<PlayerEnemyPVP>().BuffHealth(50000);
                    break;

            }
        }
        else if (e.ToString() == "skillAttack2")
        {
            switch (typeOfUnit)
            {
                case 2:
                    // Roots opponents within 5 units in front of the unit.
                    TakeEnemy();
                    break;
                case 4:
                    // Type 1 makes LoadResource use the skill damage table instead of base damage.
                    LoadResource("BowSkillE", new Vector3(1f, 1f, 0f), 900, 1);
                    break;
                case 6:
                    KillEnemy(5.5f, damageSkill[6][GameManager.levelUnitEnemyPVP[6] / 2]);
                    break;
                case 7:
                    KillEnemy(5.5f, damageSkill[7][GameManager.levelUnitEnemyPVP[7] / 2]);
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
            // Multi-hit attack events deal base damage to every opponent within 3 units in front.
            if (hit.collider != null)
            {
                KillEnemy(3.0f, damageofUnit);
            }
        }
    }
    void TakeEnemy()
    {
        // Uses the same rule as KillEnemy with a fixed range of 5, calling Taken instead of
        // dealing damage.
        for (int i = 0; i < GameManager.AllUnit.Count; i++)
        {
            if (GameManager.AllUnit[i])
            {
                distance = Mathf.Abs(transform.position.x - GameManager.AllUnit[i].transform.position.x);
                if (distance < 5 && GameManager.AllUnit[i].transform.position.x <= transform.position.x)
                {
                    GameManager.AllUnit[i].GetComponent<UnitPVPController>().Taken();
                }
            }
        }

        if (_Player2 != null)
        {
            distance2 = Mathf.Abs(transform.position.x - _Player2.transform.position.x);
            if (distance2 < 5 && _Player2.transform.position.x <= transform.position.x)
            {
                _Player2.GetComponent<PlayerPVPController>().Taken();
            }

        }
    }

    float distance;
    float distance2;
    void KillEnemy(float distanceAtk, int dmg)
    {
        // Checks x-distance only, and only opponents at or left of this unit, which faces left. At
        // x = 10 with range 6.5, a unit at x = 4 (distance 6) is hit, while one at x = 11 is
        // skipped.
        for (int i = 0; i < GameManager.AllUnit.Count; i++)
        {
            // Destroyed units still in the list test false and are skipped.
            if (GameManager.AllUnit[i])
            {
                distance = Mathf.Abs(transform.position.x - GameManager.AllUnit[i].transform.position.x);
                if (distance < distanceAtk && GameManager.AllUnit[i].transform.position.x <= transform.position.x)
                {
                    GameManager.AllUnit[i].GetComponent<UnitPVPController>().get_hitEnemy(dmg);
                }
            }
        }

        // The opposing player takes the same range test, with this unit passed as the attacker.
        if (_Player2 != null)
        {
            distance2 = Mathf.Abs(transform.position.x - _Player2.transform.position.x);
            if (distance2 < distanceAtk  && _Player2.transform.position.x <= transform.position.x)
            {
                _Player2.GetComponent<PlayerPVPController>().get_hitEnemy(dmg, gameObject);
            }

        }
    }

    GameObject _Tree;
    GameObject _Player;
    GameObject _Player2;

    void Update()
    {
        // Acts only while alive, not hidden or reviving, not rooted and while the match is
        // running.
        if (!isDeath && !isDie1st && !isTake && !GameManager.isStop && !GameManager.isWin && !GameManager.isLose)
        {
            if (!isChaos)
            {
                current_time += Time.deltaTime;
                // Casts the ray leftward from the attack point, up to this type's range, against
                // the opposing layers.
                hit = Physics2D.Raycast(attack.position, -Vector2.right, distanceAttack, a);
            }

            if (hit.collider != null)
            {
                isAttacking = true;
                // A new attack starts only more than 0.5 s after the last one completed.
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
                                SetAnim(AnimationUnit[5],false);
                            }
                            else
                            {
                                // Checks the current animation so the special, the spawn and
                                // disabling the collider happen only once per roll.
                                if (skeletonUnit.AnimationName != AnimationUnit[4])
                                {
                                    skeletonUnit.state.SetAnimation(0, AnimationUnit[4], false);
                                    if (typeOfUnit == 2)
                                    {
                                        UpBear();
                                        GetComponent<BoxCollider2D>().enabled = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Type 3's special spawns the Demon copy and makes this unit
                            // untargetable.
                            if (skeletonUnit.AnimationName != AnimationUnit[6])
                            {
                                skeletonUnit.state.SetAnimation(0, AnimationUnit[6], false);
                                UpDemon();
                                GetComponent<BoxCollider2D>().enabled = false;
                            }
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
                    // Within 0.5 s of the last attack the unit idles in place. At exactly 0.5
                    // neither branch runs for that frame.
                    isAttacking = true;
                    SetAnim(AnimationUnit[1], true);
                }
            }
            else
            {
                // With no target, the unit stays put until 3.5 s after its last attack and then
                // walks left.
                if (current_time >= 3.5f)
                {
                    isAttacking = false;
                }
                if (!isAttacking)
                {
                    SetAnim(AnimationUnit[0], true);
                    transform.Translate(-Vector2.right * speed * Time.deltaTime);
                }
            }
        }
        else
        {
            // When rooted or when the match is paused or over, the unit idles, unless it is hidden
            // or reviving.
            if (isTake || GameManager.isWin || GameManager.isLose || GameManager.isStop)
            {
                if (!isDie1st)
                {
                    SetAnim(AnimationUnit[1], true);
                }
            }
        }
    }

    void SetAnim(string nameAnim, bool loop)
    {
        // Skips animations already playing, so calling it every frame doesn't restart them.
        if (skeletonUnit.AnimationName != nameAnim)
        {
            skeletonUnit.state.SetAnimation(0, nameAnim, loop);
        }
    }

    void UpBear()
    {
        // Hides this unit's bar and hands the copy its damage, health and parent link. These
        // values are set before the copy's Start runs, and SetclipAgain makes its bar match this
        // unit's remaining health.
        _ClipHealth.SetActive(false);
        _Bear = Instantiate(Resources.Load("UnitPVPEnemy/Bear"), transform.position, Quaternion.identity) as GameObject;
        _Bear.GetComponent<UnitPVPEnemyController>()._Parent = gameObject;
        _Bear.GetComponent<UnitPVPEnemyController>().damageofUnit = damageofUnit;
        _Bear.GetComponent<UnitPVPEnemyController>().healthMaxUnit = healthMaxUnit;
        _Bear.GetComponent<UnitPVPEnemyController>().currentHealth = currentHealth;
        _Bear.GetComponent<UnitPVPEnemyController>().SetclipAgain();

        GameManager.Enemy.Add(_Bear);
        if (_Bear.GetComponent<SkeletonAnimation>().AnimationName != "skill1")
        {
            _Bear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill1", false);
        }
    }
    void UpDemon()
    {
        // Same handover as UpBear, with the Demon prefab and its "skill3" entrance.
        _ClipHealth.SetActive(false);
        _Demon = Instantiate(Resources.Load("UnitPVPEnemy/Demon"), transform.position, Quaternion.identity) as GameObject;
        _Demon.GetComponent<UnitPVPEnemyController>()._Parent = gameObject;
        _Demon.GetComponent<UnitPVPEnemyController>().damageofUnit = damageofUnit;
        _Demon.GetComponent<UnitPVPEnemyController>().healthMaxUnit = healthMaxUnit;
        _Demon.GetComponent<UnitPVPEnemyController>().currentHealth = currentHealth;
        _Demon.GetComponent<UnitPVPEnemyController>().SetclipAgain();

        GameManager.Enemy.Add(_Demon);
        if (_Demon.GetComponent<SkeletonAnimation>().AnimationName != "skill3")
        {
            _Demon.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill3", false);
        }
    }

    float HealthbuffWhenDie;
    public tk2dClippedSprite ClipHealthBar;
    public GameObject _Parent;

    public void get_hit(int damage)
    {
        // Type 10 never loses health, and a shield blocks the loss for other types. Hit effects
        // and the damage number still appear.
        if (typeOfUnit != 10)
        {
            if (!isShield)
            {
                healthMaxUnit -= damage;
            }
        }

        if (!isDeath)
        {
            GameObject blood = Instantiate(Resources.Load("systemBlood"), transform.position + new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(1.9f, 2.4f), 0), Quaternion.identity) as GameObject;
            blood.GetComponent<TextmeshBlood>().Blood = damage;

            Instantiate(Resources.Load("GamePlay/EffHit"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360)));

            // Moves the bar left by the damage's share of full health. 100 damage on 1000 full
            // health subtracts 0.1.
            if (typeOfUnit != 10 && !isShield)
            ClipHealthBar.ClipRect = new Rect((ClipHealthBar.ClipRect.x)-(damage / currentHealth), 0, 1, 1);
        }

        if (healthMaxUnit <= 0 && !isDeath)
        {
            if (typeOfUnit != 0)
            {
                isDeath = true;
                SetAnim(AnimationUnit[3], false);
                // When a copy spawned by UpBear or UpDemon dies, it also destroys the hidden
                // parent and removes it from the enemy list.
                if (typeOfUnit == 8 || typeOfUnit == 9)
                {
                    if (_Parent != null)
                    {
                        Destroy(_Parent);
                        GameManager.Enemy.Remove(_Parent);
                    }
                }

                // Any level of this talent heals this side's player by the amount computed in
                // SetDataUnit.
                if (GameManager.levelTalent2EnemyPVP[4] > 0)
                {
                    _Player.GetComponent<PlayerEnemyPVP>().BuffHealth(HealthbuffWhenDie);
                }
            }
            else
            {
                if (typeOfUnit == 0)
                {
                    if (countDie > 0)
                    {
                        isDeath = true;
                        if (GameManager.levelTalent2EnemyPVP[4] > 0)
                        {
                            _Player.GetComponent<PlayerEnemyPVP>().BuffHealth(HealthbuffWhenDie);
                        }

                        SetAnim(AnimationUnit[3], false);
                    }
                    else
                    {
                        // Type 0's first lethal hit restores full health and plays the revive
                        // animation under a shield. The second lethal hit kills it.
                        isShield = true;
                        isDie1st = true;
                        healthMaxUnit = currentHealth;
                        SetAnim(AnimationUnit[5], false);
                        countDie += 1;
                    }
                }
            }

            // Every lethal hit disables the collider. For type 0 the revive completion turns it
            // back on.
            GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    public void BuffHealth(int healthBuff)
    {
        // Heals and caps at full health. With 1000 full, 300 remaining and a 200 buff, 500 is
        // reached and the bar moves right by 0.2. Any buff reaching 1000 clamps to it and resets
        // the bar.
        healthMaxUnit += healthBuff;
        if (healthMaxUnit < currentHealth)
        {
            ClipHealthBar.ClipRect = new Rect((ClipHealthBar.ClipRect.x) + (healthBuff / currentHealth), 0, 1, 1);
        }
        else
        {
            healthMaxUnit = currentHealth;
            ClipHealthBar.ClipRect = new Rect(0 , 0, 1, 1);
        }
    }

    void LoadResource(string folder, Vector3 pos, float force, int type)
    {
        // Spawns the projectile at an offset from this unit and pushes it left with the given
        // force.
        GameObject _Bullet = Instantiate(Resources.Load("GamePlay/" + folder), transform.position + pos, Quaternion.identity) as GameObject;
        _Bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * force);
        // Mirrors the projectile so it faces left.
        _Bullet.transform.localScale = new Vector3(-1, 1, 1);
        if (type == 1)
        {
            _Bullet.GetComponent<BulletController>().damageBl = damageSkill[4][GameManager.levelUnitEnemyPVP[4] / 2];
        }
        else
        {
            _Bullet.GetComponent<BulletController>().damageBl = damageofUnit;
        }

        // Records this unit as the projectile's shooter.
        _Bullet.GetComponent<BulletController>().targ = gameObject;
    }

    Coroutine endTaken;
    public void Taken()
    {
        // Rooting stops Update's attack and movement and shows idle. The root effect is parented
        // at the unit's origin so it follows it.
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
        // A root lasts 5 seconds. If Taken is called again while rooted, the earlier tree and timer
        // are replaced.
        yield return new WaitForSeconds(5);
        // Clears the root and removes its effect when the timer ends.
        isTake = false;
        if (_Tree != null)
        {
            Destroy(_Tree);
        }
    }
}
