/*
 * Drives one allied unit in a side-scrolling battle. Start picks the unit's range, lifetime,
 * animation speed and opening move by type, then Update casts a ray to the right each frame and
 * either walks, idles or starts an attack or skill animation. Spine animation events call
 * ActiveSkill, which applies damage through projectiles, area hits over GameManager.Enemy, or
 * direct calls on the struck collider. AnimationComplete resets the attack flags, rerolls
 * randomAttack and handles death. Some types summon a second UnitController through UpBear or
 * UpDemon, and DeleteAll removes the unit and its summon when its lifetime ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UnitController : MonoBehaviour
{
    /// <summary>
    /// Indexes the per-type arrays distanceAllUnit and timeLife, which have 11 entries, as well as
    /// GameManager.levelUnit; most branches below switch on this value.
    /// </summary>
    public int typeOfUnit;
    public int damageofUnit;
    public int IncreaseofUnit;

    /// <summary>
    /// Skill damage table with 8 rows of 21 entries. Rows are picked by unit type, and columns by
    /// the unit level halved with integer division, so levels 6 and 7 both read column 3.
    /// </summary>
    int[][] damageSkill = new int[][]
    {
        new int[]{ 250, 280, 310, 350, 390, 437, 497, 557, 605, 665, 781, 925, 1088, 1248, 1410, 1618,1978,1978,1978,1978,1978 },
        new int[] { 293, 320, 350, 388, 432, 476, 536, 620, 720, 826, 950, 1122, 1454, 1600, 1954, 2386, 2386, 2386, 2386, 2386, 2386 },
        new int[] { 104, 109, 113, 117, 120, 124, 128, 132, 136, 140, 144, 148, 153,157,161,165,169,173,177,180,180},
        new int[] { 120,130,140,150,160,170,180,190,200,210,220,230,240,250,260,270,280,290,300,320,320},
        new int[] { 415,467,515,596,692,805,919,1089,1305,1580,1931,2400,2955,3690,4641,5861,7430,9450,12050,17000,17000},
        new int[] { 3360,3736,4208,4760,5320,6000,6840,7750,9650,12350,15600,19230,24700,30300,37500,47360,60040,74040,97392,124496,124496},
        new int[] { 1015,1265,1515,1896,2292,2705,3419,4289,5305,6580,8031,9800,12655,17690,20841,25861,31430,39450,52050,70000,70000},
        new int[] { 1516,1864,2215,2718,3292,3800,4512,5389,6505,7945,9630,11800,15652,21690,27841,35730,43430,55280,75000,100000,100000},
    };
    /// <summary>
    /// Chooses the next move in Update: below 4 plays the basic attack, 4 or 5 a summon or first
    /// skill, 6 or 7 a second-skill move, and 8 a type 6 or 7 special.
    /// </summary>
    int randomAttack;
    /// <summary>
    /// Counts revives used by type 0; while it is 0, the first lethal hit revives the unit instead
    /// of killing it.
    /// </summary>
    private int countDie;
    /// <summary>
    /// Set once the dead animation starts; it stops Update and blocks further death handling.
    /// </summary>
    private bool isDeath;
    /// <summary>
    /// Freezes Update while true. It is set during type 0's revive, and after type 2's skill1 or
    /// type 3's skill3 completes, when a summon has taken over.
    /// </summary>
    private bool isDie1st;
    private bool isAttacking;
    /// <summary>
    /// While true, Update skips the raycast and the timer, so the last stored hit is reused.
    /// </summary>
    private bool isChaos;
    /// <summary>
    /// Set by Taken for five seconds, during which Update shows idle instead of acting.
    /// </summary>
    private bool isTake;
    /// <summary>
    /// Blocks loss of health and bar movement during type 0's revive animation.
    /// </summary>
    private bool isShield;

    /// <summary>
    /// Names are indexed by position throughout: 0 run, 1 idle, 2 attack, 3 dead, and 4 to 6 the
    /// three skills.
    /// </summary>
    string[] AnimationUnit = new string[] { "run", "idle", "attack", "dead","skill1","skill2","skill3" };
    SkeletonAnimation skeletonUnit;

    public float speed = 1;
    
    public Transform attack;
    LayerMask targetMask;
    RaycastHit2D hit;

    /// <summary>
    /// Seconds since the last basic attack finished. It starts at 2 so the first target in range is
    /// attacked at once rather than after the 0.5 s gap.
    /// </summary>
    float current_time=2;
    /// <summary>
    /// Holds the health cap; it is set equal to healthMaxUnit in SetDataUnit and used as the
    /// divisor for bar offsets.
    /// </summary>
    public float currentHealth;
    /// <summary>
    /// Running health: damage subtracts from it, and death is checked when it reaches 0.
    /// </summary>
    public float healthMaxUnit;
    public float increaseHealth;
    float IncreaseHP;
    float IncreaseDmg;
    bool isComplete;
    /// <summary>
    /// Ray length per unit type, for types 0 to 10.
    /// </summary>
    float[] distanceAllUnit = new float[]{ 2, 2.5f, 4.5f, 2,5,5, 5,2,2.2f,5,2.6f };
    /// <summary>
    /// Base lifetime in seconds per type, before the talent bonus that Start adds.
    /// </summary>
    float[] timeLife = new float[]{16,15,17,20,20,25,22,24,20,20,10};
    float distance;
    float distance2;
    float distanceAttack = 3;
    float TimeLifeReal;
    /// <summary>
    /// Health given to the player when this unit dies, if the matching talent is unlocked.
    /// </summary>
    float HealthbuffWhenDie;
    float distanceExplode;
    GameObject _Bear;
    GameObject _Demon;
    GameObject SkillTrall;
    public GameObject _ClipHealth;
    public tk2dClippedSprite ClipHealthBar;
    public GameObject _Parent;
    GameObject _Tree;
    GameObject _MonsterHouse;
    GameObject _Player;
    /// <summary>
    /// Multiplier on direct attack-event hits. Type 7's third skill raises it to 2, and only Start
    /// sets it back to 1.
    /// </summary>
    int heso = 1;

    void Start()
    {
        // Mask of every layer except Unit, Player, MyHouse, Shield and Bullet, so the attack ray
        // passes through those layers and stops on anything else.
        targetMask = ~((1 << LayerMask.NameToLayer("Unit")) | 1 << LayerMask.NameToLayer("Player")
            | 1 << LayerMask.NameToLayer("MyHouse") | 1 << LayerMask.NameToLayer("Shield")
            | 1 << LayerMask.NameToLayer("Bullet"));
        distanceAttack = distanceAllUnit[typeOfUnit];
        // Lifetime is the type's base value plus a talent table entry, and DeleteAll waits this
        // long. For type 0 with a bonus of 4, the unit lives 20 s.
        TimeLifeReal = timeLife[typeOfUnit] + GameManager.InfoTalent3[4][GameManager.levelTalent3[4]];
        _Player = GameObject.FindGameObjectWithTag("Player");
        heso = 1;
        _MonsterHouse = GameObject.FindGameObjectWithTag("MonsterHouse");
        skeletonUnit = GetComponent<SkeletonAnimation>();
        // Completion drives the attack cycle and death, and animation events deal the damage, so
        // both handlers are attached before any animation plays.
        skeletonUnit.state.Complete += AnimationComplete;
        skeletonUnit.state.Event += ActiveSkill;
        // Resets bones and slots to the setup pose whenever an animation starts, so keys left by
        // the previous animation do not carry over.
        skeletonUnit.state.Start += delegate(Spine.AnimationState state, int count)
        {
            skeletonUnit.skeleton.SetToSetupPose();
        };
        // Speeds all animations by the talent percentage; for example, 25 gives a time scale of
        // 1.25, which also shortens each attack cycle.
        skeletonUnit.timeScale = 1 + GameManager.InfoTalent3[2][GameManager.levelTalent3[2]] / 100f;
        // Types 1, 2, 4 and 5 open with the 6/7 branch in Update, and types 6 and 7 open with
        // their move 8. Other types keep 0 and open with a basic attack.
        if (typeOfUnit == 1 || typeOfUnit == 2 || typeOfUnit == 4 || typeOfUnit == 5)
        {
            randomAttack = 6;
        }
        else if(typeOfUnit == 6 || typeOfUnit==7)
        {
            randomAttack = 8;
        }else if(typeOfUnit==8||typeOfUnit==9)
        {
            // Types 8 and 9 start frozen in attack mode. Update neither raycasts nor walks until
            // an animation other than run or idle completes and AnimationComplete clears both
            // flags.
            isChaos = true;
            isAttacking = true;
        }
       if(typeOfUnit <4)
        {
            // Types 0 to 3 flip their skeleton horizontally.
            skeletonUnit.skeleton.flipX = true;
        }
        // The lifetime timer starts now, so the unit is removed after TimeLifeReal even if it is
        // never killed.
        StartCoroutine(DeleteAll());
        // Types 8 to 10 skip level scaling; UpBear and UpDemon copy damage and health into their
        // summon instead.
        if(typeOfUnit <8)
            SetDataUnit();
    }
    void SetDataUnit()
    {
        // Adds per-level growth, then a talent percentage truncated to int. With base 100,
        // IncreaseofUnit 10, level 3 and a 20 percent talent: 100 + 2*10 = 120, then 120*20/100 =
        // 24, giving 144.
        damageofUnit += ((GameManager.levelUnit[typeOfUnit] - 1) * IncreaseofUnit);
        IncreaseDmg = damageofUnit * GameManager.InfoTalent3[1][GameManager.levelTalent3[1]] / 100f;
        damageofUnit += (int)IncreaseDmg;
        // Health grows the same way, with IncreaseHP truncated before it is added. Base 500,
        // increaseHealth 50, level 3 and a 10 percent talent give 600, then 60, so 660.
        healthMaxUnit += ((GameManager.levelUnit[typeOfUnit] - 1) * increaseHealth);
        IncreaseHP = (int)(healthMaxUnit * GameManager.InfoTalent3[6][GameManager.levelTalent3[6]] / 100f);
        healthMaxUnit += IncreaseHP;
        // The cap is taken only after both increases, so the unit starts at full health.
        currentHealth = healthMaxUnit;
        // Computed from the starting full health, so the death buff does not depend on health left
        // at death. 660 health at a 30 percent talent gives 198.
        HealthbuffWhenDie = (int)(currentHealth * GameManager.InfoTalent2[4][GameManager.levelTalent2[4]] / 100f);
    }
    public void SetclipAgain()
    {
        // Sets the bar from the health ratio as x = ratio - 1: full health gives 0, and 300 of 400
        // gives -0.25. It reads the copied fields on a fresh summon, so those fields are set
        // first.
        ClipHealthBar.ClipRect = new Rect(-1 + healthMaxUnit / currentHealth, 0, 1, 1);
    }
    /// <summary>
    /// Runs when a track animation finishes. Each branch compares the state's string form with an
    /// animation name, and the dead branch destroys the object.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Any finished move other than run or idle reopens the attack cycle by clearing
        // isAttacking, isChaos and isComplete.
        if (state.ToString() != AnimationUnit[1]&&state.ToString() != AnimationUnit[0])
        {
            if (state.ToString() == AnimationUnit[2])
            {
                // Restarting the timer gives Update a 0.5 s idle gap before the next move.
                current_time = 0;
                if (typeOfUnit != 8 && typeOfUnit != 9&& typeOfUnit!=10)
                {
                    // Integer Random.Range excludes the upper bound. Types 6 and 7 draw 0 to 8 and
                    // other types 0 to 4, while types 8, 9 and 10 draw 0 or 1, so afterward they
                    // only play the basic attack.
                    if (typeOfUnit == 6 || typeOfUnit == 7)
                        randomAttack = Random.Range(0, 9);
                    else
                        randomAttack = Random.Range(0, 5);
                }else
                {
                    randomAttack = Random.Range(0, 2);
                }
            }
            if (state.ToString() == AnimationUnit[4])
            {
                if(typeOfUnit == 2)
                {
                    // Type 2's bear has taken over, so the original unit freezes until DeleteAll
                    // runs.
                    isDie1st = true;
                }
                // Resetting the roll makes a basic attack follow skill1.
                randomAttack = 0;
            }
            isAttacking = false;
            isChaos = false;
            isComplete = false;
        }
        if (state.ToString()==AnimationUnit[3])
        {
            // The explosion runs before removal, so it uses this unit's position and damage.
            if(GameManager.levelTalent3[7] >0)
            {
                ExplodeWhenDie();
            }
            // Removed from the shared list before Destroy, so AllUnit stops listing it.
            GameManager.AllUnit.Remove(gameObject);
            Destroy(gameObject);
        }
        if(state.ToString() == AnimationUnit[5])
        {
            // For type 0, skill2 is the revive. On completion the bar is refilled, the shield and
            // freeze are lifted, and the collider disabled by the lethal hit is restored.
            if(typeOfUnit == 0)
            {
                ClipHealthBar.ClipRect = new Rect(0, 0, 1, 1);
                isDie1st = false;
                isShield = false;
                GetComponent<BoxCollider2D>().enabled = true;
            }else
            {
                isAttacking = false;
                randomAttack = 0;
                current_time = 0;
            }
        }
        if(state.ToString() == AnimationUnit[6])
        {
            // Type 3's demon has taken over, so the original unit freezes, as type 2 does after
            // skill1.
            if (typeOfUnit == 3)
            {
                isDie1st = true;
                randomAttack = 0;
                current_time = 0;
            }else
            {
                isAttacking = false;
                randomAttack = 0;
                current_time = 0;
            }
        }
    }

    private void OnDisable()
    {
        // Detaches AnimationComplete and ActiveSkill so a disabled unit receives no more of those
        // Spine callbacks.
        skeletonUnit.state.Complete -= AnimationComplete;
        skeletonUnit.state.Event -= ActiveSkill;
    }

    /// <summary>
    /// Spine animation events land here and apply the actual effect. The event name selects the
    /// effect, typeOfUnit selects the variant, and the target is the hit stored by the latest
    /// raycast in Update.
    /// </summary>
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
      if(e.ToString() == "attack")
        {
           // Skipped when the ray found nothing, so an attack whose target has left range does no
           // damage.
           if(hit.collider != null)
            {
                if(typeOfUnit == 2)
                {
                    // Ranged types spawn a projectile that carries damageofUnit. The offset sets
                    // where it appears relative to the unit, and the force sets its speed.
                    LoadResource("bullet1",new Vector3(2,0.9f,0), 500,0);
                }else if(typeOfUnit == 4)
                {
                    LoadResource("Bow", new Vector3(1, 1, 0), 600,0);
                }else if(typeOfUnit == 5)
                {
                    LoadResource("bullet2", new Vector3(1.5f, 1.5f, 0), 600,0);
                }
                else if (typeOfUnit == 6)
                {
                    LoadResource("bullet3", new Vector3(0.5f, 1f, 0), 800,0);
                }
                else if (typeOfUnit == 8)
                {
                    // Type 8 damages every enemy within 2.5 units ahead, not only the one struck.
                    KillEnemy(2.5f, damageofUnit);
                }
                else if (typeOfUnit == 9)
                {
                    LoadResource("bullet4", new Vector3(1.5f, 1.2f, 0), 600,0);
                }
                else if (hit.collider.tag == "Enemy"||hit.collider.tag =="Boss")
                {
                    // Remaining types hit the struck object directly, and heso doubles this damage
                    // after type 7's third skill.
                    hit.collider.gameObject.GetComponent<EnemyController>().get_hit(damageofUnit*heso,0,0);
                }
                else if (hit.collider.tag == "Pig")
                {
                    hit.collider.gameObject.GetComponent<PigController>().Get_hit();
                }
                else
                {
                    // Any other tag is treated as the monster house.
                    hit.collider.gameObject.GetComponent<MonsterHouseController>().get_hit(damageofUnit*heso);
                }

            }
        }
      else if(e.ToString() == "skillAttack1")
        {
            switch (typeOfUnit)
            {
                case 0:
                    // A level 6 type 0 reads column 3 and hits everything within 7.5 units ahead
                    // for 350.
                    KillEnemy(7.5f, damageSkill[0][GameManager.levelUnit[0]/2]);
                    break;
                case 1:
                    KillEnemy(6.5f,damageSkill[1][GameManager.levelUnit[1]/2]);
                    break;
                case 2:
                    break;
                case 3:
                    break;
                case 4:
                    KillEnemy(6.5f, damageSkill[4][GameManager.levelUnit[4] / 2]);
                    break;
                case 5:
                    // Type 5's area damage is one sixth of the table value with integer division:
                    // level 4 reads 4208 and deals 701.
                    KillEnemy(6.5f, damageSkill[5][GameManager.levelUnit[5] / 2]/6);
                    break;
                case 6:
                    KillEnemy(6.5f, damageSkill[6][GameManager.levelUnit[6] / 2]);
                    break;
                case 7:
                    // Heals the player and this unit by the same fixed amount; this unit's
                    // BuffHealth clamps at its cap.
                    _Player.GetComponent<PlayerController>().BuffHealth(50000);
                    BuffHealth(50000);
                    break;

            }
        }
      else if(e.ToString() == "skillAttack2")
        {
            switch (typeOfUnit)
            {
                case 1:
                    // The spawned effect is kept so that death or the end of the lifetime can
                    // destroy it.
                    SkillTrall =Instantiate(Resources.Load("GamePlay/Skill2Thrall"),transform.position,Quaternion.identity) as GameObject;
                    break;
                case 2:
                    // Type 2's second skill stuns nearby enemies through Taken instead of dealing
                    // damage.
                    TakeEnemy();
                    break;
                case 3:
                    break;
                case 4:
                    // Passing 1 makes LoadResource give this projectile the type 4 skill damage
                    // row.
                    LoadResource("BowSkill", new Vector3(1, 1, 0), 600,1);
                    break;
                case 5:
                    // Only tagged Enemy objects get ShowPig, and the collider is checked again
                    // because the ray may have cleared.
                    if (hit.collider != null && hit.collider.tag=="Enemy")
                    {
                        hit.collider.gameObject.GetComponent<EnemyController>().ShowPig();
                    }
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
                // Type 6's third skill resets the player's skills, and type 7's sets heso to 2.
                case 6:
                    _Player.GetComponent<PlayerController>().ResetSkill();
                    break;
                case 7:
                    heso = 2;
                    break;
            }
        }
      else if(e.ToString()=="attack1" || e.ToString()=="attack2"||e.ToString()=="attack3")
        {
            // Attack events numbered 1 to 3 deal area damage within 3 units ahead, but only while
            // the ray still has a target.
            if (hit.collider != null)
            {
                KillEnemy(3,damageofUnit);
            }
        }
    }
    /// <summary>
    /// Uses full 3D distance, unlike the horizontal-only distance in KillEnemy, and affects only
    /// non-pig enemies to the right within 5 units.
    /// </summary>
    void TakeEnemy()
    {
        // Entries that Unity reports as null or destroyed are skipped, not removed.
        for(int i=0;i<GameManager.Enemy.Count;i++)
        {
            if (GameManager.Enemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
                if (distance < 5 && GameManager.Enemy[i].transform.position.x > transform.position.x && GameManager.Enemy[i].gameObject.tag != "Pig")
                {
                    GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().Taken();
                }
            }
        }
    }
    /// <summary>
    /// Damages every enemy and pig strictly to the right whose horizontal gap is under distanceAtk,
    /// ignoring height. With a range of 3, an enemy 2 units ahead is hit, but one at the same x is
    /// not.
    /// </summary>
    void KillEnemy(float distanceAtk,int dmg)
    {
        for(int i=0;i< GameManager.Enemy.Count;i++)
        {
            if (GameManager.Enemy[i])
            {
                distance = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                if (distance < distanceAtk
                    &&GameManager.Enemy[i].transform.position.x>transform.position.x)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "Enemy"||GameManager.Enemy[i].gameObject.tag =="Boss")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().get_hit(dmg,0,0);
                    }
                    else if(GameManager.Enemy[i].gameObject.tag == "Pig")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PigController>().Get_hit();
                    }
                }
            }
        }
        if (_MonsterHouse != null)
        {
            distance2 = Mathf.Abs(transform.position.x - _MonsterHouse.transform.position.x);
            // The house check uses >= on x, so a house at the same x is still hit.
            if (distance2 < distanceAtk&&_MonsterHouse.transform.position.x>=transform.position.x)
            {
                _MonsterHouse.GetComponent<MonsterHouseController>().get_hit(dmg);
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
        // Unit behaviour runs only while the unit is alive, not frozen or stunned, and the match
        // is running.
        if (!isDeath&& !isDie1st&&!isTake && !GameManager.isStop&&!GameManager.isWin && ! GameManager.isLose)
        {
            // With isChaos set, the stored hit is not refreshed and the timer does not advance.
            if(!isChaos)
            {
                current_time += Time.deltaTime;
                // The ray starts at the attack transform and runs right for the type's distance,
                // hitting only layers in targetMask.
                hit = Physics2D.Raycast(attack.position, Vector2.right, distanceAttack, targetMask);
            }
            
            if (hit.collider != null)
            {
                // A target in range stops the unit from walking, even during the idle gap.
                isAttacking = true;
                // For example, current_time of 0.6 after an attack starts the next move, while 0.3
                // keeps the unit idle.
                if (current_time > 0.5f)
                {
                    // isComplete lets the attack animation be set only once per cycle, and
                    // AnimationComplete clears it.
                    if (randomAttack < 4)
                    {
                        if (!isComplete)
                        {
                            isComplete = true;
                            SetAnim(AnimationUnit[2], false);
                        }
                    }else if(randomAttack ==4||randomAttack == 5)
                    {
                        // Type 3 plays skill3 and summons the demon, types 6 and 7 play skill2,
                        // and other types play skill1. Type 2 also summons the bear and disables
                        // its collider.
                        if (typeOfUnit!=3)
                        {
                            if(typeOfUnit == 6||typeOfUnit==7)
                            {
                                if(!isComplete)
                                {
                                    isComplete = true;
                                    SetAnim(AnimationUnit[5], false);
                                }
                            }else if (skeletonUnit.AnimationName != AnimationUnit[4])
                            {
                                // The name check stops skill1 and the summon from restarting while
                                // skill1 is still playing.
                                skeletonUnit.state.SetAnimation(0, AnimationUnit[4], false);
                                if (typeOfUnit == 2)
                                {
                                    UpBear();
                                    GetComponent<BoxCollider2D>().enabled = false;
                                }
                            }
                        }else
                        {
                            if(skeletonUnit.AnimationName != AnimationUnit[6])
                            {
                                skeletonUnit.state.SetAnimation(0, AnimationUnit[6], false);
                                UpDemon();
                                GetComponent<BoxCollider2D>().enabled = false;
                            }
                        }
                    }else if(randomAttack ==6 || randomAttack ==7)
                    {
                        // Type 5 uses skill2 only on tagged Enemy targets and a basic attack
                        // otherwise.
                        if(typeOfUnit ==5)
                        {
                            if (hit.collider.tag == "Enemy")
                            {
                                if (!isComplete)
                                {
                                    isComplete = true;
                                    SetAnim(AnimationUnit[5], false);
                                }

                            }else
                            {
                                if (!isComplete)
                                {
                                    isComplete = true;
                                    SetAnim(AnimationUnit[2], false);
                                }
                            }
                        }
                        else if(typeOfUnit == 6)
                        {
                            // Types 6 and 7 bypass isComplete here, so only the name check in
                            // SetAnim prevents a restart.
                            SetAnim(AnimationUnit[4], false);
                        }else if(typeOfUnit==7)
                        {
                            SetAnim(AnimationUnit[6], false);
                        }
                        else if (!isComplete)
                        {
                            isComplete = true;
                            SetAnim(AnimationUnit[5], false);
                        }
                    }else if (randomAttack == 8)
                    {
                        // Move 8 is used by types 6 and 7; relative to their 6/7 branch, they swap
                        // skill3 and skill1.
                        if (typeOfUnit == 6)
                        {
                            if (!isComplete)
                            {
                                isComplete = true;
                                SetAnim(AnimationUnit[6], false);
                            }
                        }
                        else if(typeOfUnit ==7)
                        {
                            if (!isComplete)
                            {
                                isComplete = true;
                                SetAnim(AnimationUnit[4], false);
                            }
                        }
                    }
                }
                else if (current_time < 0.5f)
                {
                    isAttacking = true;
                    SetAnim(AnimationUnit[1], true);
                }else
                {
                    // A value of exactly 0.5 lands here and ends the attacking state.
                    isAttacking = false;
                }
            }
            else if (!isAttacking)
            {
                // Walks right only when there is no target and no move in progress.
                SetAnim(AnimationUnit[0], true);
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }
            // While GameManager.isWild is set, each active unit is pushed left at 1.5 units per
            // second, on top of any walking.
            if (GameManager.isWild)
            {
                transform.Translate(-Vector2.right * 1.5f * Time.deltaTime);
            }
        }else
        {
            // Stunned units, and units in a stopped or finished match, idle unless they are dead
            // or frozen.
            if (isTake||GameManager.isStop||GameManager.isWin||GameManager.isLose)
            {
                if (!isDeath && !isDie1st)
                {
                    SetAnim(AnimationUnit[1], true);
                }
            }
        }
    }
    /// <summary>
    /// Restarts the track only when the name differs, so calling this every frame keeps a looping
    /// animation running instead of resetting it.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonUnit.AnimationName != nameAnim)
        {
            skeletonUnit.state.SetAnimation(0, nameAnim, loop);
        }
    }
    /// <summary>
    /// Hides this unit's bar, spawns the bear at this position with copied damage, health and a
    /// link back to this unit, registers it in AllUnit and starts its skill1.
    /// </summary>
    void UpBear()
    {
        _ClipHealth.SetActive(false);
        _Bear = Instantiate(Resources.Load("Unit/Bear"), transform.position, Quaternion.identity) as GameObject;
        _Bear.GetComponent<SkeletonAnimation>().skeleton.flipX = true;
        _Bear.GetComponent<UnitController>()._Parent = gameObject;
        _Bear.GetComponent<UnitController>().damageofUnit = damageofUnit;
        _Bear.GetComponent<UnitController>().healthMaxUnit = healthMaxUnit;
        _Bear.GetComponent<UnitController>().currentHealth = currentHealth;
        _Bear.GetComponent<UnitController>().SetclipAgain();
        GameManager.AllUnit.Add(_Bear);
        if(_Bear.GetComponent<SkeletonAnimation>().AnimationName !="skill1")
            _Bear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill1", false);
    }
    /// <summary>
    /// Performs the same hand-off as UpBear for type 3, with the demon starting on skill3.
    /// </summary>
    void UpDemon()
    {
        _ClipHealth.SetActive(false);
        _Demon = Instantiate(Resources.Load("Unit/Demon"), transform.position, Quaternion.identity) as GameObject;
        _Demon.GetComponent<SkeletonAnimation>().skeleton.flipX = true;
        _Demon.GetComponent<UnitController>()._Parent = gameObject;
        _Demon.GetComponent<UnitController>().damageofUnit = damageofUnit;
        _Demon.GetComponent<UnitController>().healthMaxUnit = healthMaxUnit;
        _Demon.GetComponent<UnitController>().currentHealth = currentHealth;
        _Demon.GetComponent<UnitController>().SetclipAgain();
        GameManager.AllUnit.Add(_Demon);
        if (_Demon.GetComponent<SkeletonAnimation>().AnimationName != "skill3")
            _Demon.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill3", false);
    }
    /// <summary>
    /// Type 10 and shielded units lose no health, but the damage number and hit effect still spawn
    /// while the unit is alive.
    /// </summary>
    public void get_hitEnemy(int damage)
    {
        if(typeOfUnit!=10)
        {
            if (!isShield)
            {
                healthMaxUnit -= damage;
            }
        }
        
        if (!isDeath)
        {
            (Instantiate(Resources.Load("systemBlood"), transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(1.9f, 2.4f), 0), Quaternion.identity) as GameObject).GetComponent<TextmeshBlood>().Blood = damage;
            Instantiate(Resources.Load("GamePlay/EffHit"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, Random.Range(0, 360)));
            // Shifts the bar left by the damage as a fraction of the cap in currentHealth. For
            // example, 100 damage against a cap of 400 moves x by -0.25. The shift applies only
            // while alive and losing health, so the bar never moves after death.
            if (typeOfUnit != 10 && !isShield)
            ClipHealthBar.ClipRect = new Rect(-damage / currentHealth + ClipHealthBar.ClipRect.x, 0, 1, 1);
        }
        // Lethal damage is handled once, guarded by isDeath.
        if (healthMaxUnit <= 0&&!isDeath)
        {
            // Types other than 0 die at once, and a type 8 or 9 summon also destroys its parent
            // unit.
            if (typeOfUnit !=0)
            {
                isDeath = true;
                SetAnim(AnimationUnit[3], false);
                if (typeOfUnit == 1)
                {
                    if (SkillTrall !=null)
                        Destroy(SkillTrall);
                }else if(typeOfUnit == 8||typeOfUnit==9)
                {
                    if(_Parent!=null)
                    {
                        Destroy(_Parent);
                        GameManager.AllUnit.Remove(_Parent);
                    }
                }
                // The player buff is paid when death starts, not when the dead animation ends.
                if (GameManager.levelTalent2[4] > 0)
                {
                    _Player.GetComponent<PlayerController>().BuffHealth(HealthbuffWhenDie);
                }
            }
            else
            {
                // Type 0 survives its first lethal hit by refilling health to the cap, shielding
                // itself and playing skill2; only a second lethal hit kills it.
                if (countDie > 0)
                {
                    isDeath = true;
                    if (GameManager.levelTalent2[4] > 0)
                    {
                        _Player.GetComponent<PlayerController>().BuffHealth(HealthbuffWhenDie);
                    }
                    SetAnim(AnimationUnit[3], false);
                }
                else
                {
                    isShield = true;
                    isDie1st = true;
                    healthMaxUnit = currentHealth;
                    SetAnim(AnimationUnit[5], false);
                    countDie++;
                }

            }
            // The collider is disabled in every lethal branch, and the revive re-enables it when
            // skill2 completes.
            GetComponent<BoxCollider2D>().enabled = false;
        }

    }
    /// <summary>
    /// Heals by healthBuff and shifts the bar by its share of the cap. At 200 of 400, a buff of 100
    /// gives 300 and moves x by +0.25; reaching or passing the cap clamps health and resets the
    /// bar.
    /// </summary>
    public void BuffHealth(int healthBuff)
    {
        healthMaxUnit += healthBuff;
        if(healthMaxUnit < currentHealth)
        {
            ClipHealthBar.ClipRect = new Rect(healthBuff / currentHealth + ClipHealthBar.ClipRect.x, 0, 1, 1);
        }else
        {
            healthMaxUnit = currentHealth;
            ClipHealthBar.ClipRect = new Rect(0,0,1,1);
        }
    }
    /// <summary>
    /// When the lifetime ends, removes this unit's skill effect or summon first, then the unit
    /// itself, keeping AllUnit in step with destroyed objects.
    /// </summary>
    IEnumerator DeleteAll()
    {
        yield return new WaitForSeconds(TimeLifeReal);
        if (typeOfUnit == 1)
        {
            if (SkillTrall !=null)
            {
                Destroy(SkillTrall);
            }
        }else if(typeOfUnit == 3)
        {
            if (_Demon !=null)
            {
                GameManager.AllUnit.Remove(_Demon);
                Destroy(_Demon);
            }
        }
        else if(typeOfUnit == 2)
        {
            if (_Bear != null)
            {
                GameManager.AllUnit.Remove(_Bear);
                Destroy(_Bear);
            }
        }
        GameManager.AllUnit.Remove(gameObject);
        Destroy(gameObject);
    }
    /// <summary>
    /// Spawns a GamePlay prefab at an offset and pushes it right with a single force. The final
    /// damage is the type 4 skill value when type is 1, and damageofUnit otherwise.
    /// </summary>
    void LoadResource(string folder,Vector3 pos,float force,int type)
    {
        GameObject bullet = (GameObject)Instantiate(Resources.Load("GamePlay/" + folder), transform.position + pos, Quaternion.identity);
        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * force);
        bullet.GetComponent<BulletController>().damageBl = damageSkill[4][GameManager.levelUnit[4] / 2];
        if(type ==1)
        {
            bullet.GetComponent<BulletController>().damageBl = damageSkill[4][GameManager.levelUnit[4] / 2];
        }else
        {
            bullet.GetComponent<BulletController>().damageBl = damageofUnit;
        }
    }
    /// <summary>
    /// Handle of the running EndTaken coroutine, kept so a new Taken can cancel it.
    /// </summary>
    Coroutine endTaken;
    /// <summary>
    /// Stuns the unit with an attached effect; a repeated call replaces the effect and restarts the
    /// full five seconds.
    /// </summary>
    public void Taken()
    {
        isTake = true;
        if (_Tree != null) Destroy(_Tree);
        _Tree =Instantiate(Resources.Load("GamePlay/Skill2Fu")) as GameObject;
        _Tree.transform.parent = transform;
        _Tree.transform.localPosition = Vector3.zero;
        if (endTaken != null) StopCoroutine(endTaken);
        endTaken = StartCoroutine(EndTaken());
    }
    IEnumerator EndTaken()
    {
        yield return new WaitForSeconds(5);
        isTake = false;
        if (_Tree !=null)
        {
            Destroy(_Tree);
        }
    }
    /// <summary>
    /// Hits every enemy within 3 units horizontally on either side, unlike the forward-only
    /// KillEnemy, passing a random value from 0 to 99 as the second argument.
    /// </summary>
    void ExplodeWhenDie()
    {
        for(int i =0;i<GameManager.Enemy.Count;i++)
        {
            if (GameManager.Enemy[i])
            {
                distanceExplode = Mathf.Abs(transform.position.x - GameManager.Enemy[i].transform.position.x);
                if (distanceExplode < 3)
                {
                    if (GameManager.Enemy[i].gameObject.tag == "Pig")
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<PigController>().Get_hit();
                    }
                    else
                    {
                        GameManager.Enemy[i].gameObject.GetComponent<EnemyController>().get_hit(damageofUnit, Random.Range(0, 100),0);
                    }
                }
            }
        }
    }
}
