/*
 * Runs one enemy or boss: it sets damage and health from per-type and per-stage tables, walks the
 * unit left, raycasts for something to fight, and picks attack or skill animations on a cooldown
 * timer. Spine animation events call ActiveSkill, which deals damage, fires projectiles or spawns
 * effects. Spine completion callbacks go to AnimationComplete, which resets the cooldown, rolls
 * the next attack and clears the per-animation flags. Update, the event handlers and the
 * coroutines share current_time, randomAttack, isAttacking, isDie1st and isShield. get_hit lowers
 * HealthMaxEnemy as live health against the maximum kept in currentHealthEnemy, and a death
 * updates GameManager counters and the stage win checks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine;
using Spine.Unity;
using System;
using DG.Tweening;

public class EnemyController : MonoBehaviour {
    /// <summary>
    /// Indexed by position throughout: 0 run, 1 idle, 2 attack, 3 and 5 the two death clips whose
    /// completion destroys the enemy, 6 skill, and 7 the clip played while isBirth is set, whose
    /// completion clears isBirth.
    /// </summary>
    string[] AnimationEnemy = { "run", "idle", "attack","dead","dead2","dead3","skill", "fuhuo" };
    public float speed = 1;//tốc độ enemy

    SkeletonAnimation skeletonEnemy;//animator enemy sẽ nằm ở đây

    public int typeOfEnemy;
    /// <summary>
    /// arraydamge and arrayHealth each hold 40 entries and are indexed by typeOfEnemy, so only
    /// types 0 to 39 can be looked up. Boss entries are used as flat values and regular ones are
    /// scaled by the stage tables below.
    /// </summary>
    int[] arraydamge = { 40, 55, 60, 55, 60, 90, 80, 90, 85, 120, 50, 0, 100, 200, 400, 800, 1500, 4000, 8000, 10000, 15000, 20000, 40000, 60000, 0, 0, 0, 150, 90, 130, 120, 110, 120, 180, 160, 190, 220, 280,1500,5000};
    float[] arrayHealth = { 220, 300, 180, 200, 400, 150,180, 300, 450, 400, 150, 1000, 1200, 8000, 10000, 18000, 36000, 58000, 72000, 96000, 120000, 200000, 500000,500000 ,0,0,0, 500,550,650,450,500,900, 350,550,650,1100, 1000,50000,250000 };
    /// <summary>
    /// Each per-stage table below has 60 entries, indexed by GameManager.stage or
    /// GameManager.stageEndless, so stages 0 to 59 are valid and anything higher throws
    /// IndexOutOfRangeException.
    /// </summary>
    int[] HesoDamage = { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2, 2, 2, 2, 3, 3, 3, 4, 5, 5, 5, 5, 6, 8, 10, 12, 13, 15, 17, 20, 20, 22, 24, 25, 33, 36, 39, 42, 45, 48, 50, 54, 58, 62, 64, 68, 72, 76, 80, 84, 88, 95, 100, 120};
    int[] HesoDamageEndless = { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4, 5, 5, 5, 6, 6, 6, 7, 7, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 35, 39, 42, 46, 50, 54, 58,60,64,68,70,72,76,80,90,100,100,110,110,120};
    int[] HealthBossEndLess = { 18000, 24000, 20000, 20000, 30000, 35000, 30000, 30000, 40000, 40000,58000,64000,50000,60000,60000,65000,70000,80000,80000,100000,150000,150000,150000,150000,150000,150000,150000, 150000, 150000, 150000, 200000, 200000, 200000,200000,200000,250000,300000,400000 ,450000,500000,1000000, 1200000, 1300000, 1500000, 1800000, 1900000, 1800000, 1800000, 2000000, 2200000, 1000000, 1200000, 1300000, 1500000, 1800000, 1900000, 1800000, 1800000, 2000000, 2500000 };
    int[] DamageBossEndLess = { 1000,1000,2000,2000,3000,3000,4000,4000,5000,5000,6000,6000,8000, 8000, 10000, 12000, 16000, 18000, 21000, 25000, 25000, 30000, 32000, 35000, 35000, 38000, 40000, 42000, 45000, 50000, 55000, 55000, 60000, 60000,64000,64000,68000,72000,76000,80000,80000,80000, 84000, 84000, 88000, 88000, 92000, 96000, 96000, 100000, 110000, 110000, 120000, 120000, 130000, 130000, 140000,140000,150000,150000};
    float[] HesoHealth = { 1, 1.2f, 1.3f, 1.4f, 1.5f, 1.6f, 1.7f, 1.8f, 2, 2, 2.2f,2.4f,2.5f,2.5f,2.5f,2.5f,2.8f,2.8f,3f,3.2f,3.2f,3.5f,3.8f,4f,4.4f,5f,5f,5f,5f,5.5f,6f,6.4f,7f,7.5f,8f,10,11,13,15,18,22,25,30,36,40,45,50,60,70,80,85,90,100,105,110,120,130,140,140,150 };

    /// <summary>
    /// Sets damageEnemy and HealthMaxEnemy from the mode (campaign or endless), the type and the
    /// stage. It then copies the result into CurrentH and currentHealthEnemy, which later code
    /// treats as the full-health reference.
    /// </summary>
    void SetDataEnemy()
    {
        if (!GameManager.isEndless)
        {
            // Regular enemies are types 0 to 11 and 27 to 37. Every other type, meaning the bosses
            // 12 to 26 and 38 or above, takes the else branch.
            if (typeOfEnemy < 12 || (typeOfEnemy >= 27 && typeOfEnemy < 38))
            {
                if (GameManager.stage < 2)
                {
                    // Integer arithmetic multiplies first and truncates at the end. For type 0 at
                    // stage 1: 40 * 1 = 40, * 2 = 80, / 3 = 26.
                    damageEnemy = arraydamge[typeOfEnemy] * HesoDamage[GameManager.stage]*2/3;
                }
                else
                {
                    damageEnemy = arraydamge[typeOfEnemy] * HesoDamage[GameManager.stage];
                }
                // Health scales by float. For type 2 at stage 5: 180 * 1.6 = 288.
                HealthMaxEnemy = arrayHealth[typeOfEnemy] * HesoHealth[GameManager.stage];
            }
            else
            {
                // Bosses use their flat table values outside stage 59, except that stage 8
                // overrides health to 500000 whatever the boss type.
                if (GameManager.stage != 59)
                {
                    damageEnemy = arraydamge[typeOfEnemy];
                    if (GameManager.stage != 8)
                        HealthMaxEnemy = arrayHealth[typeOfEnemy];
                    else
                        HealthMaxEnemy = 500000;
                }
                else
                {
                    // At stage 59 only types 16 to 21 and 23 get values. Any other type is left
                    // with whatever damageEnemy and HealthMaxEnemy already hold.
                    switch (typeOfEnemy)
                    {
                        case 16: HealthMaxEnemy = 200000; damageEnemy = 10000; break;
                        case 17: HealthMaxEnemy = 240000; damageEnemy = 15000; break;
                        case 18: HealthMaxEnemy = 300000; damageEnemy = 20000; break;
                        case 19: HealthMaxEnemy = 360000; damageEnemy = 25000; break;
                        case 20: HealthMaxEnemy = 400000; damageEnemy = 30000; break;
                        case 21: HealthMaxEnemy = 500000; damageEnemy = 40000; break;
                        case 23: HealthMaxEnemy = 500000; damageEnemy = 60000; break;
                    }
                }
            }
        }
        else
        {
            if (typeOfEnemy < 12 || (typeOfEnemy >= 27 && typeOfEnemy < 38))
            {
                // Endless regular enemies get double damage and 1.5x health. For type 0 at
                // stageEndless 0: 40 * 2 * 2 = 160 damage and 220 * 1 * 1.5 = 330 health.
                damageEnemy = arraydamge[typeOfEnemy] * HesoDamageEndless[GameManager.stageEndless]*2;
                HealthMaxEnemy = arrayHealth[typeOfEnemy] * HesoHealth[GameManager.stageEndless]*1.5f;

            }
            else
            {
                // Endless bosses ignore their type and take the stage-indexed boss tables
                // directly.
                damageEnemy = DamageBossEndLess[GameManager.stageEndless];
                HealthMaxEnemy = HealthBossEndLess[GameManager.stageEndless];
            }
        }
        // All three health fields start equal here. get_hit and BuffHealth then change only
        // HealthMaxEnemy, so a gap between HealthMaxEnemy and CurrentH marks an enemy as damaged
        // for the healer types.
        CurrentH = HealthMaxEnemy;
        currentHealthEnemy = HealthMaxEnemy;
    }   
    public int damageEnemy;

    /// <summary>
    /// Rolled in AnimationComplete after each attack and read by the AllAnim methods to choose the
    /// next move: low values mean a plain attack, 3 to 5 mean skills.
    /// </summary>
    private int randomAttack;
    /// <summary>
    /// Counts type 12's deaths. The first one revives it and the second one is final.
    /// </summary>
    private int countDie;
    /// <summary>
    /// Incremented by GetHit for each ultimate hit, multiplied into the ultimate damage by
    /// CompleteUltimate, and reset by EndUltimate.
    /// </summary>
    public int countUltimate;
    private int randomCrit;
    /// <summary>
    /// Per-hit ultimate damage, fixed in Start as GameManager.DamagePlayer / 12 using integer
    /// division.
    /// </summary>
    private int damageUltimate;
    private int crrdamageUltimate;
    public Transform attack;//set điểm bắn tia để tấn công player

    private LayerMask LayerMask1;//check va chạm với những đối tượng nào

    RaycastHit2D hit;//ray bắn ra
    RaycastHit2D hit2;//ray bắn ra
    RaycastHit2D hit3;//ray bắn ra
    public tk2dClippedSprite clipHealthEnemy;//clip thanh máu ra
    /// <summary>
    /// Used as live health: get_hit subtracts from it and BuffHealth adds to it, capped at
    /// currentHealthEnemy. Zero or below triggers death.
    /// </summary>
    public float HealthMaxEnemy;
    /// <summary>
    /// Full-health value read by the healer types (5 and 33). An enemy whose HealthMaxEnemy is
    /// below its CurrentH counts as damaged and can be picked as a heal target.
    /// </summary>
    public float CurrentH;
    /// <summary>
    /// Full-health reference for the health bar fraction, the heal cap and type 12's revival
    /// refill.
    /// </summary>
    private float currentHealthEnemy;
    /// <summary>
    /// Cooldown clock. AnimationComplete zeroes it after attacks and skills, and the AllAnim
    /// methods only start a new attack once it passes 1 or 1.5 seconds.
    /// </summary>
    private float current_time;//khoảng thời gian trôi qua
    public float distanceAttack;//khoảng cách để bắn ray
    private float distance;
    private float distance2;
    private float distance3;
    private float distanceBuff;
    /// <summary>
    /// Accumulates time for type 17's beam, which deals one hit every 2.5 seconds.
    /// </summary>
    private float time_Guldan;

    bool isDeath;//check nếu chết r thì ko dc di chuyển nữa
    bool isBirth;
    bool isTake;
    /// <summary>
    /// Stays true from the moment a target is seen until some animation completes. While it is set,
    /// the enemy does not run even if the ray finds nothing.
    /// </summary>
    bool isAttacking;
    /// <summary>
    /// Pauses Update's behaviour selection during multi-phase skills and type 12's revival. The
    /// coroutines, the beam logic or a later completion callback clear it.
    /// </summary>
    bool isDie1st;
    bool isChaos;
    bool isruoi;
    /// <summary>
    /// While set, get_hit applies no damage and shows no popup.
    /// </summary>
    bool isShield;

    GameObject _UIGamePlay;
    GameObject _MonsterHouse;
    GameObject _Tree;
    GameObject target;
    GameObject SkillTrall;
    GameObject _EffFire;
    GameObject _Bear;
    GameObject _Demon;
    GameObject _FakeYU;
    GameObject _Player;
    public GameObject _Parent;
    GameObject _EffectGuldan;
    GameObject _shield1;
    GameObject _shield2;
    public GameObject _ClipHealth;
    GameObject _effLich;

    /// <summary>
    /// Copies y into z so that each object's depth order follows its vertical position on screen.
    /// </summary>
    void SetPosition()//set vị trí
    {
        Vector3 p = transform.position;
        p.z = transform.position.y;
        transform.position = p;
    }

    void Awake()
    {
        SetPosition();
    }

    void Start()
    {
        // These lookups by tag are done once. Later code uses the cached objects, and _Player is
        // null-checked only in some places.
        _Player = GameObject.FindGameObjectWithTag("Player");
        _MonsterHouse = GameObject.FindGameObjectWithTag("MonsterHouse");
        _UIGamePlay = GameObject.FindGameObjectWithTag("UIGamePlay");
       
        // The Complete, Event and Start handlers registered below are what drive
        // AnimationComplete, ActiveSkill and the reset to setup pose when each new animation
        // begins.
        skeletonEnemy = GetComponent<SkeletonAnimation>();//khai báo animaion là thằng Skeleton Animation

        //Khai đoạn lặp chạy khi kết thúc toàn bộ cái animation
        skeletonEnemy.state.Complete += AnimationComplete;

        // hàm chạy khi gặp name event được khai báo trong spine
        skeletonEnemy.state.Event += ActiveSkill;

        // hàm này để move cái vị trí, gọc quay, trượt màu của thằng bone root từ vị trí,gọc quay ... về đúng với vị trí,gọc quay,trượt màu khi chưa chạy animation
        // (để tránh lỗi ngay lần đầu tiên tạo enemy, vị trí spine sẽ k đúng)
        skeletonEnemy.state.Start += (Spine.AnimationState a, int b)
            => { skeletonEnemy.skeleton.SetToSetupPose(); };

        // Types 24 to 26 skip the table lookup. UpBear, UpDemon and UpYU write damage and health
        // straight onto the spawned controller before its Start runs, so for a spawned object of
        // any other type Start would overwrite those copied values with table values.
        if (typeOfEnemy != 24 && typeOfEnemy != 25 && typeOfEnemy != 26)//k set cho them 3 con nay
        {
            SetDataEnemy();
        }
        damageUltimate = GameManager.DamagePlayer/12;
        crrdamageUltimate = damageUltimate;
        // Type 10 begins in its birth animation with its collider off, so it cannot be hit until
        // the completion of AnimationEnemy[7] clears isBirth and turns the collider back on.
        if (typeOfEnemy == 10)
        {
            isBirth = true;
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (typeOfEnemy == 19)
        {
            // With randomAttack preset to 5, type 19's first decision in AllAnimBoss is skill1,
            // whose skillAttack1 event raises its shield.
            randomAttack = 5;
        }
        else if(typeOfEnemy == 24 || typeOfEnemy==11)
        {
            skeletonEnemy.skeleton.flipX = true;
        }
        else if (typeOfEnemy == 25 || typeOfEnemy == 26)
        {
            // Both flags make these types stand still at first: isChaos stops AllAnimBoss from
            // raycasting, so hit keeps its empty default, and isAttacking blocks running. The
            // first animation completion clears both flags.
            isChaos = true;
            isAttacking = true;
        }
        // The rays hit every layer except Enemy, MonsterHouse, Bullet and Shield, so other enemies
        // and their shields never stop or absorb an attack ray.
        LayerMask1 = ~(1 << LayerMask.NameToLayer("Enemy") | 1 << LayerMask.NameToLayer("MonsterHouse") | 1 << LayerMask.NameToLayer("Bullet") | 1 << LayerMask.NameToLayer("Shield"));//set  check va chạm
    }
    /// <summary>
    /// Raised from CheckProgressMission for every counted death except those of type 10.
    /// </summary>
    public event EventHandler EnemyKilled;
    /// <summary>
    /// Advances the cooldown clock each frame, then hands control to the movement and attack
    /// routine for this type unless the enemy is dead, paused, taken, being born or the game is
    /// over.
    /// </summary>
    void Update()
    {
        current_time += Time.deltaTime;//tính thời gian trôi qua
        // Types still alive when the game is won or lost fall into the branch below and go to
        // idle.
        if (isDeath == false && isDie1st == false && GameManager.isLose == false && GameManager.isWin == false)
        {
            if (isBirth == false && isTake == false && GameManager.isStop == false)
            {
                // Types 0 to 10 and 33 use the regular routine, type 11 only walks right, types 38
                // and up use AllAnimBossBiDu, and all other types, including the regular types 27
                // to 37 except 33, use AllAnimBoss.
                if (typeOfEnemy < 12 || typeOfEnemy == 33)
                {
                    if (typeOfEnemy != 11)
                    {
                        AllAnimEnemy();
                    }
                    else
                    {
                        FireEnemy();
                    }
                }
                else if (typeOfEnemy >= 38)
                {
                    AllAnimBossBiDu();
                }
                else
                {
                    AllAnimBoss();
                }
            }
            else if (isTake == true)
            {
                // A taken enemy idles in place until EndTaken clears isTake five seconds after the
                // last Taken call.
                SetAnim(AnimationEnemy[1], true);
            }
            else if (isBirth == true)
            {
                // The birth clip does not loop. Its completion callback ends the birth and
                // re-enables the collider.
                SetAnim(AnimationEnemy[7], false);
            }
            else if (GameManager.isStop == true)
            {
                SetAnim(AnimationEnemy[1], true);
            }
        }
        else if (GameManager.isLose == true || GameManager.isWin == true)
        {
            if (isDeath == false && isDie1st == false)
            {
                SetAnim(AnimationEnemy[1], true);
            }
        }
        // Type 17's beam runs here outside the death guard and keeps working while isDie1st pauses
        // the normal routine. It damages target every 2.5 seconds and stretches the effect toward
        // it.
        if (typeOfEnemy == 17 && _EffectGuldan != null)
        {
            
            if (target != null)
            {
                distance3 = Mathf.Abs(transform.position.x - target.transform.position.x);
                time_Guldan += Time.deltaTime;
                if (time_Guldan > 2.5f)
                {
                    time_Guldan = 0;
                    if (target.gameObject.tag == "Player")
                    {
                        // Damage falls off with horizontal distance. With damageEnemy 4000, a
                        // target 2 units away takes 12000 / 2 = 6000 and one 6 units away takes
                        // 2000.
                        _Player.GetComponent<PlayerController>().get_hitEnemy((int)(damageEnemy*3 / distance3), gameObject);
                    }
                    else if (target.gameObject.tag == "Unit")
                    {
                        target.GetComponent<UnitController>().get_hitEnemy((int)(damageEnemy*3 / distance3));
                    }
                }
                if (distance3 < 8)
                {
                    if (transform.position.x >= target.transform.position.x)
                    {
                        // The effect is widened with distance and thinned inversely. At distance 4
                        // the scale is (1.1, 1), and the x sign flips when the target stands to
                        // the right.
                        _EffectGuldan.transform.localScale = new Vector3((distance3 * 1.1f) / 4, 4 / distance3, 0);
                    }
                    else
                    {
                        _EffectGuldan.transform.localScale = new Vector3(-(distance3 * 1.1f) / 4, 4 / distance3, 0);
                    }
                }
                else
                {
                    // Once the target is 8 or more units away, the beam is removed and isDie1st is
                    // cleared so Update resumes the normal boss routine.
                    isDie1st = false;
                    Destroy(_EffectGuldan);
                }
            }
            else
            {
                isDie1st = false;
                Destroy(_EffectGuldan);
            }
        }
    }
    //hàm chạy khi end animation
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        // Compares the finished state's string form against animation names. The attack branch
        // restarts the cooldown and rolls randomAttack, whose range decides which skills each type
        // can reach next.
        if(state.ToString() == AnimationEnemy[2])
        {
            current_time = 0;//set thời gian đếm về 0, để đẻ tấn công bên dưới
            if (typeOfEnemy < 12)
            {
                if (typeOfEnemy != 7)
                {
                    randomAttack = 0;
                }
                else
                {
                    // Range with int bounds excludes the upper one, so type 7 rolls 0 to 2. In
                    // AllAnimEnemy, 2 selects the skill clip, which gives a one-in-three chance.
                    randomAttack = UnityEngine.Random.Range(0, 3);
                }
            }
            else if (typeOfEnemy == 12 || typeOfEnemy == 15)
            {
                // Rolling 0 to 4 means types 12 and 15 never reach randomAttack 5, so their skill2
                // is never picked by this roll.
                randomAttack = UnityEngine.Random.Range(0, 5);
            }
            else if (typeOfEnemy >= 24 && typeOfEnemy < 38)
            {
                // Types 24 to 37 always reset to 0, so whenever they run through AllAnimBoss they
                // only ever choose plain attack.
                randomAttack = 0;
            }
            else if (typeOfEnemy >= 38)
            {
                randomAttack = UnityEngine.Random.Range(0, 6);
            }
            else
            {
                // Other bosses roll 0 to 5, type 19 rolls 0 to 4 and never re-picks skill1, and
                // once type 18 has its fly summon (isruoi) it is held to plain attacks.
                if (isruoi == false)
                {
                    if (typeOfEnemy != 19)
                    {
                        randomAttack = UnityEngine.Random.Range(0, 6);
                    }
                    else
                    {
                        randomAttack = UnityEngine.Random.Range(0, 5);
                    }
                }
                else
                {
                    randomAttack = 0;
                }
            }
        }
        else if (state.ToString() == "skill1")
        {
            // When skill1 ends, several bosses enter a paused second phase with isDie1st. Each
            // phase is ended by a coroutine, by the beam logic in Update or by a later completion.
            if (typeOfEnemy == 14)
            {
                isDie1st = true;
                isShield = true;
                GetComponent<BoxCollider2D>().enabled = false;
            }
            else if (typeOfEnemy == 15)
            {
                isDie1st = true;
                isShield = true;
                // Type 15 shields and loops skill1_2, and ShowDemon spawns its demon three seconds
                // later.
                SetAnim("skill1_2", true);
                StartCoroutine(ShowDemon());
            }
            else if (typeOfEnemy == 17)
            {
                isDie1st = true;
                SetAnim("skill1_2", true);
                // Spawns type 17's beam effect. Update then aims it at the target that AllAnimBoss
                // stored when skill1 started.
                _EffectGuldan = Instantiate(Resources.Load("GamePlay/EffGuldan"),transform.position+new Vector3(-0.8f,0.9f,0), Quaternion.identity) as GameObject;
            }
            else if (typeOfEnemy == 18)
            {
                isDie1st = true;
                GetComponent<BoxCollider2D>().enabled = false;
                StartCoroutine(ShowBoHung());
            }
            else if (typeOfEnemy == 22)
            {
                isDie1st = true;
                SetAnim("skill1_2", true);
                StartCoroutine(EndWild());
            }
            randomAttack = 0;
            current_time = 0;
        }
        else if (state.ToString() == "skill2")
        {
            // Completes type 12's revival: get_hit has already refilled HealthMaxEnemy, and here
            // the bar is reset to full and the enemy becomes hittable and active again.
            if (typeOfEnemy == 12)
            {
                clipHealthEnemy.ClipRect = new Rect(0, 0, 1, 1);
                isDie1st = false;
                isShield = false;
                GetComponent<BoxCollider2D>().enabled = true;
            }
            else if (typeOfEnemy == 18)
            {
                randomAttack = 0;
                // Presetting the clock to 3 passes the 1.5 second cooldown at once, so type 18
                // attacks again on the next frame it sees a target.
                current_time = 3;
            }
            else if (typeOfEnemy == 20)
            {
                isDie1st = true;
                GetComponent<BoxCollider2D>().enabled = false;
                // Type 20 hides and disables itself and hands the fight to the spawned copy from
                // UpYU. That copy destroys this object when it dies.
                UpYU();
            }
            else
            {
                randomAttack = 0;
                current_time = 0;
            }
        }
        else if (state.ToString() == AnimationEnemy[6])
        {
            current_time = 0;//set thời gian đếm về 0, để đẻ tấn công bên dưới
            randomAttack = 0;
        }
        else if (state.ToString() == AnimationEnemy[7])
        {
            isBirth = false;
            GetComponent<BoxCollider2D>().enabled = true;
        }
        // This check is separate from the chain above, so completing either death clip always
        // removes the enemy from the shared list before destroying it.
        if (state.ToString() == AnimationEnemy[3] || state.ToString() == AnimationEnemy[5])//state.name==dead hoặc dead3
        {
            GameManager.Enemy.Remove(gameObject);
            Destroy(gameObject);//destroy enemy
        }
        // Cleared after every completion, so on the next frame the routine raycasts again and
        // either attacks or resumes running.
        isAttacking = false;
        isChaos = false;
    }

    /// <summary>
    /// Rebuilds the bar offset from health instead of applying deltas. With a maximum of 1000 and
    /// live health of 600, x = -1 + 0.6 = -0.4, and full health gives 0.
    /// </summary>
    public void SetclipAgain()
    {
        clipHealthEnemy.ClipRect = new Rect(-1 + HealthMaxEnemy / currentHealthEnemy, 0, 1, 1);
    }

    /// <summary>
    /// Handles Spine events raised inside animations. Damage is dealt on these keyframes, not when
    /// the animation starts, and each event reuses the latest ray hits stored by the routine.
    /// </summary>
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        if (e.ToString() == "attack")
        {
            if (typeOfEnemy == 2 || typeOfEnemy == 30)
            {
                // Ranged types fire a projectile through LoadResource. The offset sets the muzzle
                // point relative to the body and the last argument is the push force.
                LoadResource("arrowEnemy", new Vector3(0.4f, -0.55f, 0), 500);
            }
            else if (typeOfEnemy == 3 || typeOfEnemy == 31)
            {
                LoadResource("bullet1Enemy", new Vector3(0.75f, -0.55f, 0), 500);
            }
            else if (typeOfEnemy == 6 || typeOfEnemy == 34)
            {
                LoadResource("bullet2Enemy", new Vector3(0.5f, -0.7f, 0), 500);
            }
            else if(typeOfEnemy == 7 || typeOfEnemy == 35)
            {
                LoadResource("bullet3Enemy", new Vector3(1.5f, -1.1f, 0), 500);
            }
            else if(typeOfEnemy == 14)
            {
                LoadResource("bullet1Boss", new Vector3(2, -0.9f, 0), 500);
            }
            else if (typeOfEnemy == 17)
            {
                LoadResource("bullet3Boss", new Vector3(1, -0.9f, 0), 500);
            }
            else if (typeOfEnemy == 19)
            {
                LoadResource("bullet4Boss", new Vector3(0.8f, -0.8f, 0), 500);
            }
            else if (typeOfEnemy == 22)
            {
                LoadResource("bullet5Boss", new Vector3(0.8f, -1.8f, 0), 500);
            }
            else if (typeOfEnemy == 26)
            {
                LoadResource("bullet2Boss", new Vector3(1.5f, -1.2f, 0), 600);
            }
            else if (typeOfEnemy == 27)
            {
                LoadResource("bullet4Enemy", new Vector3(0.5f, -1f, 0), 600);
            }
            else
            {
                // Melee types damage whatever the last main ray hit, which can be a unit, the
                // player or the house.
                if (hit.collider != null )
                {
                    if (hit.collider.tag == "Unit")
                    {
                        hit.collider.gameObject.GetComponent<UnitController>().get_hitEnemy(damageEnemy);
                    }
                    else if (hit.collider.tag == "Player")
                    {
                        hit.collider.gameObject.GetComponent<PlayerController>().get_hitEnemy(damageEnemy,gameObject);
                    }
                    else if (hit.collider.tag == "MyHouse")
                    {
                        hit.collider.gameObject.GetComponent<MyHouseController>().get_hit(damageEnemy);
                    }
                }
                // hit3 reaches 0.8 further than the main ray and is checked only for the Prison
                // tag.
                if (hit3.collider != null)
                {
                    if (hit3.collider.tag == "Prison")
                    {
                        hit3.collider.gameObject.GetComponent<PrisonController>().get_hitEnemy(damageEnemy);
                    }
                }
            }


            // Types 5 and 33 heal their chosen enemy by damageEnemy. AllAnimEnemy never assigns
            // hit for them, so for these types the melee branch above finds no collider and deals
            // no damage.
            if (typeOfEnemy == 5 || typeOfEnemy == 33)
            {
                if (target != null)
                {
                    if (target.gameObject.tag == "Enemy")
                    {
                        target.GetComponent<EnemyController>().BuffHealth(damageEnemy);
                    }
                }
            }
        }

        // Multi-hit bosses deal one melee hit per event keyframe using the stored ray hit, without
        // the Prison check.
        if (e.ToString() == "attack1" || e.ToString() == "attack2" || e.ToString() == "attack3" || e.ToString() == "attackEnd2")
        {
            if (hit.collider != null)
            {
                if (hit.collider.tag == "Unit")
                {
                    hit.collider.gameObject.GetComponent<UnitController>().get_hitEnemy(damageEnemy);
                }
                else if (hit.collider.tag == "Player")
                {
                    hit.collider.gameObject.GetComponent<PlayerController>().get_hitEnemy(damageEnemy, gameObject);
                }
                else if (hit.collider.tag == "MyHouse")
                {
                    hit.collider.gameObject.GetComponent<MyHouseController>().get_hit(damageEnemy);
                }
            }
        }
        else if (e.ToString() == "skillAttack")
        {
            // Spawns a minion 0.4 to 0.8 units left of this enemy with a small random vertical
            // jitter, and registers it in GameManager.Enemy so that list tracks it.
            GameObject _bullet = Instantiate(Resources.Load("Enemy/10"), transform.position - new Vector3(UnityEngine.Random.Range(0.4f, 0.8f), UnityEngine.Random.Range(-0.2f, 0.2f)), Quaternion.identity) as GameObject;
            GameManager.Enemy.Add(_bullet);
        }
        else if (e.ToString() == "skillAttack1")
        {
            // skillAttack1 is each boss's first special. Most bosses do an area hit through
            // KillTarget, and types 21 and 39 use a both-sided wipe with a very large damage
            // value.
            switch (typeOfEnemy)
            {
                case 12: KillTarget(7.5f, damageEnemy*2); break;
                case 13: KillTarget(6.5f, damageEnemy * 5 / 2); break;
                case 16: KillTarget(4, damageEnemy*2); break;
                // The Lich effect is parented to this enemy, so it follows the boss. It marks the
                // shield that EndUltimate can break.
                case 19: isShield = true;
                    _effLich = Instantiate(Resources.Load("GamePlay/EffLich")) as GameObject;
                    _effLich.transform.parent = transform;
                    _effLich.transform.localPosition = new Vector3(0, 1.2f, 0);
                    break;
                case 20: KillTarget(5.5f, damageEnemy*2); break;
                case 21: Kill2Phia(30, 100000000); break;
                // The fire effect is kept in _EffFire so EndWild and type 22's death can remove
                // it.
                case 22: _EffFire = Instantiate(Resources.Load("GamePlay/EffPhut"), transform.position - new Vector3(5, 1.2f, 0), Quaternion.identity) as GameObject; break;
                case 23:
                    // This uses the last ray hit for placement; with the target gone, no effect.
                    if (hit.collider != null)
                    UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("GamePlay/EffNM"), hit.collider.transform.position - new UnityEngine.Vector3(0, 0.2f, 0), UnityEngine.Quaternion.identity);
                    break;
                case 38: KillTarget(4, damageEnemy * 2); break;
                case 39: Kill2Phia(30, 100000000); break;
                default:
                    break;
            }
        }
        else if (e.ToString() == "skillAttack2")
        {
            // skillAttack2 is each boss's second special. Summons and effects are positioned
            // relative to the boss, and type 14 roots nearby foes through TakenTaget.
            switch (typeOfEnemy)
            {
                case 13:
                    // Destroying the previous instance first keeps at most one of type 13's trail
                    // effects alive.
                    if (SkillTrall !=null)
                    {
                        Destroy(SkillTrall);
                    }
                    SkillTrall = Instantiate(Resources.Load("GamePlay/Skill2ThrallEnemy"), transform.position, Quaternion.identity) as GameObject; break;
                case 14:
                    TakenTaget();
                    break;
                case 16: KillTarget(4, damageEnemy * 5 / 2); break;
                case 17:
                    GameObject enemy = Instantiate(Resources.Load("Enemy/8"), transform.position + new Vector3(-5, 0, 0), Quaternion.identity) as GameObject;
                    GameManager.Enemy.Add(enemy);
                    break;
                case 18:
                    // From now on AnimationComplete holds type 18 to plain attacks, and its ray
                    // reach becomes 5.5 units.
                    isruoi = true;
                    GameObject ruoi = Instantiate(Resources.Load("GamePlay/Ruoi")) as GameObject;
                    ruoi.transform.parent = transform;
                    ruoi.transform.localPosition = new Vector3(0, 0.8f, 0);
                    distanceAttack = 5.5f;
                    break;
                case 19: KillTarget(5.5f, damageEnemy); break;
                case 21: KillTarget(6.5f, damageEnemy * 2); break;
                case 22:
                    UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("GamePlay/Egg"), transform.position + new Vector3(-1, 0.3f, 0), UnityEngine.Quaternion.identity); break;
                case 23:
                    _Player.GetComponent<PlayerController>().BombExplode(damageEnemy * 5 / 2);
                    break;
                case 38: KillTarget(4, damageEnemy * 2); break;
                case 39: KillTarget(6.5f, damageEnemy * 2); break;
                default:
                    break;
            }
        }       
        else if (e.ToString() == "skillBegin")
        {
            // The two shields land on opposite sides of the boss at random distances. The
            // hideShield event destroys both references.
            _shield1 = Instantiate(Resources.Load("GamePlay/Shield"), transform.position + new Vector3(UnityEngine.Random.Range(2.5f,4), 0, 0), Quaternion.identity) as GameObject;
            _shield2 = Instantiate(Resources.Load("GamePlay/Shield"), transform.position + new Vector3(UnityEngine.Random.Range(-5.5f, -6.5f), 0, 0), Quaternion.identity) as GameObject;
        }
        else if (e.ToString() == "hideShield")
        {
            Destroy(_shield1);
            Destroy(_shield2);
        }
    }

    /// <summary>
    /// Hits every live unit and the player within distanceAtk that stands at or left of this
    /// enemy's x. For example, with range 4 a unit 3.5 units away on the left is hit and the same
    /// unit on the right is not.
    /// </summary>
    void KillTarget(float distanceAtk, int dmg)
    {
        for (int j = 0; j < GameManager.AllUnit.Count; j++)
        {
            // Unity's bool conversion skips destroyed entries that are still in the list.
            if (GameManager.AllUnit[j])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllUnit[j].transform.position);
                if (distance < distanceAtk&& GameManager.AllUnit[j].transform.position.x <= transform.position.x)
                {
                    GameManager.AllUnit[j].gameObject.GetComponent<UnitController>().get_hitEnemy(dmg);
                }
            }
        }
        if (_Player != null)
        {
            distance2 = Vector3.Distance(transform.position, _Player.transform.position);

            if (distance2 < distanceAtk&& _Player.transform.position.x <= transform.position.x)
            {
                _Player.GetComponent<PlayerController>().get_hitEnemy(dmg,gameObject);
            }
        }
    }

    /// <summary>
    /// Same sweep as KillTarget but without the side check, so targets on both sides within range
    /// are hit. The player is hit with a null source.
    /// </summary>
    void Kill2Phia(float distanceAtk, int dmg)
    {
        for (int j = 0; j < GameManager.AllUnit.Count; j++)
        {
            if (GameManager.AllUnit[j])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllUnit[j].transform.position);
                if (distance < distanceAtk)
                {
                    GameManager.AllUnit[j].gameObject.GetComponent<UnitController>().get_hitEnemy(dmg);
                }
            }
        }
        if (_Player != null)
        {
            distance2 = Vector3.Distance(transform.position, _Player.transform.position);

            if (distance2 < distanceAtk)
            {
                _Player.GetComponent<PlayerController>().get_hitEnemy(dmg, null);
            }
        }
    }

    /// <summary>
    /// Roots every unit and the player strictly to the left within 5 units by calling Taken on
    /// them.
    /// </summary>
    void TakenTaget()
    {
        for (int j = 0; j < GameManager.AllUnit.Count; j++)
        {
            if (GameManager.AllUnit[j])
            {
                distance = Vector3.Distance(transform.position, GameManager.AllUnit[j].transform.position);
                if (distance < 5 && GameManager.AllUnit[j].transform.position.x < transform.position.x)
                {
                    GameManager.AllUnit[j].gameObject.GetComponent<UnitController>().Taken();
                }
            }
        }
        if (_Player != null)
        {
            distance2 = Vector3.Distance(transform.position, _Player.transform.position);

            if (distance2 < 5 && _Player.transform.position.x < transform.position.x)
            {
                _Player.GetComponent<PlayerController>().Taken();
            }
        }
    }

    //các thằng quái nói chung
    void AllAnimEnemy()
    {
        if (typeOfEnemy != 5 && typeOfEnemy != 33)
        {
            // Both rays go left from the attack point. hit decides whether to fight, and hit3 only
            // extends melee reach to prisons.
            hit = Physics2D.Raycast(new Vector2(attack.position.x, attack.position.y), - Vector2.right, distanceAttack, LayerMask1);           
            hit3 = Physics2D.Raycast(new Vector2(attack.position.x, attack.position.y), -Vector2.right, distanceAttack + 0.8f, LayerMask1);            
            Debug.DrawRay(attack.position, -Vector2.right, Color.blue);
            if (hit.collider != null)
            {
                isAttacking = true;
                // After a 1.5 second cooldown, randomAttack 0 or 1 starts the attack and anything
                // higher starts the skill clip. Because SetAnim skips a name that is already
                // current, the idle played during the cooldown is what lets the same attack start
                // again.
                if (current_time > 1.5f)
                {
                    if (randomAttack <= 1)
                    {
                        SetAnim(AnimationEnemy[2], false);//chay animation attack neu chua dc attack
                    }
                    else
                    {
                        SetAnim(AnimationEnemy[6], false);
                    }
                }
                else if (current_time < 1.5f)
                {
                    isAttacking = true;
                    SetAnim(AnimationEnemy[1], true);//chay animation idle neu dc attack
                }
            }
            else if (isAttacking == false)
            {
                // Runs only when the ray is empty and no attack is in progress. Movement is
                // frame-rate independent through Time.deltaTime.
                SetAnim(AnimationEnemy[0], true);//chay animation run neu k phai chay animation attack hoac idle
                transform.Translate(-Vector2.right * speed * Time.deltaTime);//enemy di chuyen
            }
        }
        else
        {
            // Drops the current heal target once it is back at full health. distanceBuff here is
            // the value left by the last scan, not a fresh distance to the target.
            if (target != null && target.GetComponent<EnemyController>().HealthMaxEnemy >= target.GetComponent<EnemyController>().CurrentH && distanceBuff < 4)
            {
                target = null;
            }
            if (target == null)
            {
                // Without a target the healer walks left until x 2.5 and then waits there.
                if (transform.position.x > 2.5f)
                {
                    SetAnim(AnimationEnemy[0], true);//chay animation run neu k phai chay animation attack hoac idle
                    transform.Translate(-Vector2.right * speed * Time.deltaTime);//enemy di chuyen
                }else
                {
                    SetAnim(AnimationEnemy[1], true);
                }
                // Picks the first non-Pig enemy that is damaged, to the left, and within 4 units
                // on x. This enemy is never to the left of itself, so it never picks itself.
                for (int i = 0; i < GameManager.Enemy.Count; i++)
                {
                    distanceBuff = Mathf.Abs(GameManager.Enemy[i].transform.position.x - transform.position.x);
                    if (GameManager.Enemy[i].tag != "Pig" && GameManager.Enemy[i].GetComponent<EnemyController>().HealthMaxEnemy < GameManager.Enemy[i].GetComponent<EnemyController>().CurrentH && GameManager.Enemy[i].transform.position.x < transform.position.x && distanceBuff < 4)
                    {
                        target = GameManager.Enemy[i];
                        break;
                    }
                }
            }
            else
            {
                // With a target the healer uses a shorter 1 second cooldown. The heal lands on the
                // attack event in ActiveSkill.
                if (current_time > 1)
                {
                    SetAnim(AnimationEnemy[2], false);
                }
                else if (current_time < 1)
                {
                    SetAnim(AnimationEnemy[1], true);//chay animation idle neu dc attack
                }
            }
        }
    }
    //animation attack của boss
    void AllAnimBoss()
    {
        //bắn ray
        if (!isChaos)
        {
            // While isChaos is set the stored hit is reused rather than refreshed.
            hit = Physics2D.Raycast(new Vector2(attack.position.x, attack.position.y), - Vector2.right, distanceAttack, LayerMask1);
        }
        if (hit.collider != null)
        {
            isAttacking = true;
            if (current_time > 1.5f)
            {
                // 0 to 2 plays attack, 3 or 4 plays skill1 and 5 plays skill2. Type 19 has the two
                // skills swapped.
                if (randomAttack <= 2)
                {
                    SetAnim("attack", false);
                }
                else
                {
                    if (randomAttack == 3 || randomAttack == 4)
                    {
                        if (typeOfEnemy != 19)
                        {
                            // skill1 is started directly, guarded by the current name, so the
                            // one-time actions for 14 and 17 run only on the frame the skill
                            // begins.
                            if (skeletonEnemy.AnimationName != "skill1")
                            {
                                skeletonEnemy.state.SetAnimation(0, "skill1", false);
                                if (typeOfEnemy == 14)
                                {
                                    UpBear();
                                    // Type 14 becomes untouchable while UpBear's spawned bear
                                    // carries its health.
                                    GetComponent<BoxCollider2D>().enabled = false;
                                }
                                else if (typeOfEnemy == 17)
                                {
                                    target = hit.collider.gameObject;
                                }
                            }
                        }
                        else
                        {
                            SetAnim("skill2", false);
                        }
                    }
                    else if (randomAttack == 5)
                    {
                        if (typeOfEnemy != 19)
                        {
                            SetAnim("skill2", false);
                        }
                        else
                        {
                            SetAnim("skill1", false);
                        }
                    }
                }
            }
            else if (current_time < 1.5f)
            {
                isAttacking = true;
                SetAnim("idle", true);
            }
        }
        else if (isAttacking == false)
        {
            SetAnim("run", true);
            transform.Translate(-Vector2.right * speed * Time.deltaTime);
        }
    }

    void AllAnimBossBiDu()
    {
        //bắn ray
        hit = Physics2D.Raycast(new Vector2(attack.position.x, attack.position.y), -Vector2.right, distanceAttack, LayerMask1);
        hit2 = Physics2D.Raycast(new Vector2(attack.position.x, attack.position.y), -Vector2.right, distanceAttack + 1.5f, LayerMask1);
        // Reaching x below 1.5 wins the stage. Setting isDeath first makes this fire once and
        // stops Update's routine.
        if (transform.position.x < 1.5f && !isDeath)
        {
            isDeath = true;
            _UIGamePlay.GetComponent<UIGamePlayController>().Win();
        }
        if (hit.collider != null)
        {
            isAttacking = true;
            if (current_time > 1)
            {
                if (randomAttack <= 2)
                {
                    SetAnim("attack", false);
                }
                else
                {
                    if (randomAttack == 3 || randomAttack == 4)
                    {
                        if (skeletonEnemy.AnimationName != "skill1")
                        {
                            skeletonEnemy.state.SetAnimation(0, "skill1", false);
                        }
                    }
                    else if (randomAttack == 5)
                    {
                        SetAnim("skill2", false);
                    }
                }
            }
            else if (current_time < 1)
            {
                isAttacking = true;
                SetAnim("idle", true);
            }
        }
        else if (isAttacking == false)
        {
            // Without a target in range, these bosses advance only if something is within the 1.5
            // units of extra reach. Otherwise they idle.
            if (hit2.collider != null)
            {
                SetAnim("run", true);//chay animation run neu k phai chay animation attack hoac idle
                transform.Translate(-Vector2.right * speed * Time.deltaTime);//enemy di chuyen
            }
            else
                SetAnim("idle", true);
        }
    }

    /// <summary>
    /// Type 11 walks right, since Start flips its sprite, and calls Lose once it reaches x 30.
    /// </summary>
    void FireEnemy()
    {
        transform.Translate(Vector2.right * speed * Time.deltaTime);
        if (transform.position.x >= 30)
        {
            _UIGamePlay.GetComponent<UIGamePlayController>().Lose();
        }
    }

    /// <summary>
    /// Skips when the name is already current, so it can be called every frame without restarting a
    /// looping animation.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonEnemy.AnimationName != nameAnim)
        {
            skeletonEnemy.state.SetAnimation(0, nameAnim, loop);
        }
    }

    /// <summary>
    /// Applies one hit: it may crit, lowers health, updates the bar and shows popups. On a zero or
    /// lower result it runs the per-type death, and for player hits (isPlayer 1) it applies
    /// knockback and lifesteal talents.
    /// </summary>
    public void get_hit(int damage, int percentLui, int isPlayer)
    {
        bool isCrit = false;
        if (!isShield && !isBirth)
        {
            randomCrit = UnityEngine.Random.Range(0, 100);
            // The roll is 0 to 99, so the crit chance is CritPlayer percent. With 20, rolls 80 to
            // 99 crit. Crit damage is integer damage * ICDPlayer / 100, so 300 at 150 becomes 450.
            if (randomCrit >= 100 - GameManager.CritPlayer)
            {
                damage = damage * GameManager.ICDPlayer/100;
                isCrit = true;
            }
            HealthMaxEnemy -= damage;
            // Each hit shifts the bar by damage over full health. With a maximum of 1000, a 250
            // hit moves x by 0.25.
            clipHealthEnemy.ClipRect = new Rect(clipHealthEnemy.ClipRect.x - damage / currentHealthEnemy, 0, 1, 1);  //clip thanh máu giảm đi bằng máu nhận đc
            if (isDeath == false)
            {
                GameObject blood = Instantiate(Resources.Load("systemBlood"), transform.position+ new Vector3(UnityEngine.Random.Range(-0.5f, 0.5f), UnityEngine.Random.Range(1.9f,2.4f), 0), Quaternion.identity) as GameObject;
                blood.GetComponent<TextmeshBlood>().Blood = damage;
                blood.GetComponent<TextmeshBlood>().isCrit = isCrit;
                Instantiate(Resources.Load("GamePlay/EffHit"), transform.position+new Vector3(0,0.5f,0), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360)));
            }
        }
        // Runs while shielded or being born as well. The isDeath check keeps a dead enemy from
        // being processed twice.
        if (HealthMaxEnemy <= 0 && isDeath == false)//nếu máu <=0 thì enemy chết, isDie =true để quái k chạy nữa, chuyển qua state 'die'
        {
            // Type 12's first death revives it, so only its second one counts as a kill.
            if (typeOfEnemy != 12 || countDie > 0)
            GameManager.countEnemy++;
            if (typeOfEnemy < 38)
            {
                if (typeOfEnemy != 12)
                {
                    isDeath = true;

                    // Only types 0 to 11 and 28 to 37 give this talent heal, equal to a percentage
                    // of the enemy's full health.
                    if (GameManager.levelTalent1[3] > 0)
                    {
                        if (typeOfEnemy < 12 || (typeOfEnemy > 27 && typeOfEnemy < 38))
                        {
                            _Player.GetComponent<PlayerController>().BuffHealth((int)(currentHealthEnemy * GameManager.InfoTalent1[3][GameManager.levelTalent1[3]] / 100f));
                        }
                    }             
                    if (typeOfEnemy == 13)
                    {
                        GameManager.progressMision[12]++;
                        if (SkillTrall != null)
                        {
                            Destroy(SkillTrall);
                        }
                    }
                    else if (typeOfEnemy == 14)
                    {
                        GameManager.progressMision[13]++;
                    }
                    else if (typeOfEnemy == 15)
                    {
                        GameManager.progressMision[14]++;
                    }
                    else if (typeOfEnemy == 17)
                    {
                        if(_EffectGuldan!=null)
                        Destroy(_EffectGuldan);
                    }
                    else if (typeOfEnemy == 22)
                    {
                        GameManager.isWild = false;
                        if (_EffFire != null)
                        {
                            Destroy(_EffFire);
                        }
                    }
                    else if (typeOfEnemy == 24 || typeOfEnemy == 25 || typeOfEnemy == 26)
                    {
                        if (_Parent != null)
                        {
                            GameManager.Enemy.Remove(_Parent);
                            Destroy(_Parent);
                        }
                    }

                    // chạy animation đánh chết
                    if (typeOfEnemy == 0 || typeOfEnemy == 2 || typeOfEnemy == 3 || typeOfEnemy == 6 || typeOfEnemy == 7 || typeOfEnemy == 9 || typeOfEnemy == 28 || typeOfEnemy == 30 || typeOfEnemy == 31 || typeOfEnemy == 34 || typeOfEnemy == 35|| typeOfEnemy == 37)
                    {
                        // The types listed above pick either death clip with equal chance. Both
                        // clips end in the removal done by AnimationComplete.
                        if (UnityEngine.Random.Range(0, 2) == 0)
                        {
                            SetAnim(AnimationEnemy[3], false);
                        }
                        else
                        {
                            SetAnim(AnimationEnemy[5], false);
                        }
                    }
                    else
                    {
                        SetAnim(AnimationEnemy[3], false);
                    }
                }
                else
                {
                    if (countDie > 0)
                    {
                        isDeath = true;
                        SetAnim(AnimationEnemy[3], false);
                        GameManager.progressMision[11]++;
                    }
                    else
                    {
                        // Type 12's first death refills health to full, shields it and plays
                        // skill2. The skill2 completion then finishes the revival.
                        isDie1st = true;
                        isShield = true;
                        HealthMaxEnemy = currentHealthEnemy;
                        SetAnim("skill2", false);
                        countDie++;
                    }                        
                }
                
                // This also runs on type 12's first death. Its skill2 completion re-enables the
                // box collider afterwards.
                GetComponent<Collider2D>().enabled = false;//tắt collider
            }
            else
            {
                isDeath = true;
                // For types 38 and above, the boss's death calls Lose, while AllAnimBossBiDu calls
                // Win when the boss walks past x 1.5.
                _UIGamePlay.GetComponent<UIGamePlayController>().Lose();
                // chạy animation đánh chết
                SetAnim(AnimationEnemy[3], false);
                GetComponent<Collider2D>().enabled = false;//tắt collider
            }
            // The stage checks run only for final deaths in campaign mode.
            if (isDeath && GameManager.isEndless == false)
            {
                CheckWinAndOpenBox();
            }
            CheckProgressMission();
        }
        if (isDeath == false && isPlayer == 1)
        {
            // Knockback fires when percentLui reaches the talent threshold, pushing the enemy 0.2
            // units right over 0.2 seconds with DOTween. Chaos types are not pushed.
            if (percentLui >= 100 - GameManager.InfoTalent1[1][GameManager.levelTalent1[1]]&&isChaos==false)
            {
                transform.DOMoveX(transform.position.x + 0.2f, 0.2f).SetEase(Ease.Linear);//animation lui lại
            }
            if (GameManager.levelTalent1[2] > 0)
            {
                // With the talent, 9 in 10 player hits heal the player by a percentage of the
                // damage after any crit.
                if (UnityEngine.Random.Range(0, 100) < 90)
                {
                    _Player.GetComponent<PlayerController>().BuffHealth((int)(damage * GameManager.InfoTalent1[2][GameManager.levelTalent1[2]] / 100f));
                }
            }
        }
    }

    /// <summary>
    /// Bumps GameManager mission counters by type, pairing each regular type with its 28 to 37
    /// counterpart, and raises EnemyKilled. It is also called from ShowPig.
    /// </summary>
    void CheckProgressMission()
    {
        if (typeOfEnemy < 10 || typeOfEnemy > 27)
        {
            GameManager.progressMissionStage[0]++;
        }
        if (typeOfEnemy > 27)
        {
            GameManager.progressMissionStage[1]++;
        }
        if (typeOfEnemy == 1 || typeOfEnemy == 29)
        {
            GameManager.progressMissionStage[2]++;
        }
        else if (typeOfEnemy == 2 || typeOfEnemy == 30)
        {
            GameManager.progressMissionStage[3]++;
        }
        else if (typeOfEnemy == 4 || typeOfEnemy == 32)
        {
            GameManager.progressMissionStage[4]++;
        }
        else if (typeOfEnemy == 5 || typeOfEnemy == 33)
        {
            GameManager.progressMissionStage[7]++;
        }
        else if (typeOfEnemy == 7 || typeOfEnemy == 35)
        {
            GameManager.progressMissionStage[5]++;
        }
        else if (typeOfEnemy == 11)
        {
            GameManager.progressMissionStage[6]++;
        }
        if (typeOfEnemy != 10)
        {
            EnemyKilled?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Counts one ultimate hit and shows a hit effect. The damage is applied later in one lump
    /// through CompleteUltimate.
    /// </summary>
    public void GetHit()// ulti
    {
        countUltimate++;
        Instantiate(Resources.Load("GamePlay/EffHit"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360)));
    }

    public void CompleteUltimate()
    {
        // For example, DamagePlayer 1200 gives damageUltimate 100, and 7 hits give 700. The total
        // is fixed now, so hits that arrive during the coming wait add to the count but not to
        // this damage.
        crrdamageUltimate = damageUltimate * countUltimate;
        StartCoroutine(EndUltimate());
    }

    IEnumerator EndUltimate()
    {
        yield return new WaitForSeconds(0.5f);
        // Passing 0 as isPlayer skips knockback and lifesteal. A crit can still apply.
        get_hit(crrdamageUltimate, 0,0);
        if (typeOfEnemy == 19)
        {
            // Only more than 50 hits in one ultimate break type 19's shield.
            if (countUltimate > 50)
            {
                isShield = false;
                if (_effLich != null)
                {
                    Destroy(_effLich);
                }
            }
            // Eight seconds later skill1 replays, and its skillAttack1 event raises the shield and
            // Lich effect again.
            StartCoroutine(RecoverShield());
        }
        countUltimate = 0;
    }
    IEnumerator RecoverShield()
    {
        yield return new WaitForSeconds(8);
        SetAnim("skill1", false);
    }

    /// <summary>
    /// On final boss deaths in set campaign stages, this either opens the box and calls AfterBoss
    /// or wins the stage, depending on the stage and type.
    /// </summary>
    void CheckWinAndOpenBox()
    {
        switch (GameManager.stage)
        {
            case 1:
                if (typeOfEnemy == 12)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            case 9:
                if (typeOfEnemy == 13)
                {
                    _UIGamePlay.GetComponent<UIGamePlayController>().Win();
                }
                break;
            case 13:
                if (typeOfEnemy == 14 || typeOfEnemy == 25)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            case 18:
                if (typeOfEnemy == 15 || typeOfEnemy == 26)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            case 24:
                if (typeOfEnemy == 16)
                {
                    _UIGamePlay.GetComponent<UIGamePlayController>().Win();
                }
                break;
            case 29:
                if (typeOfEnemy == 17)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            case 34:
                if (typeOfEnemy == 18)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            case 39:
                if (typeOfEnemy == 19)
                {
                    _UIGamePlay.GetComponent<UIGamePlayController>().Win();
                }
                break;
            case 44:
                if (typeOfEnemy == 20 || typeOfEnemy == 24)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            case 49:
                if (typeOfEnemy == 21)
                {
                    _UIGamePlay.GetComponent<UIGamePlayController>().Win();
                }
                break;
            case 54:
                if (typeOfEnemy == 22)
                {
                    _MonsterHouse.GetComponent<MonsterHouseController>().OpenBox();
                    _UIGamePlay.GetComponent<UIGamePlayController>().AfterBoss();
                }
                break;
            // Stage 59 runs the bosses in sequence: each of 16 to 21 passes its index 0 to 5 to
            // trunggianSinh, and only type 23 wins.
            case 59:
                switch (typeOfEnemy)
                {
                    case 16: _UIGamePlay.GetComponent<UIGamePlayController>().trunggianSinh(0); break;
                    case 17: _UIGamePlay.GetComponent<UIGamePlayController>().trunggianSinh(1); break;
                    case 18: _UIGamePlay.GetComponent<UIGamePlayController>().trunggianSinh(2); break;
                    case 19: _UIGamePlay.GetComponent<UIGamePlayController>().trunggianSinh(3); break;
                    case 20: _UIGamePlay.GetComponent<UIGamePlayController>().trunggianSinh(4); break;
                    case 21: _UIGamePlay.GetComponent<UIGamePlayController>().trunggianSinh(5); break;
                    case 23: _UIGamePlay.GetComponent<UIGamePlayController>().Win(); break;
                }
                break;
        }
    }
    Coroutine endTaken;
    /// <summary>
    /// Roots this enemy for five seconds with a tree effect. A repeated call replaces the effect
    /// and restarts the timer, so the root lasts five seconds from the latest call.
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
    /// Replaces this enemy with a pig registered in the enemy list and counts it as a kill for
    /// missions and EnemyKilled.
    /// </summary>
    public void ShowPig()
    {
        GameObject _Pig = Instantiate(Resources.Load("Unit/pig"), transform.position, Quaternion.identity) as GameObject;
        GameManager.Enemy.Add(_Pig);
        // Unity defers Destroy to the end of the frame, so the removal and the mission update
        // below still run on this component.
        Destroy(gameObject);
        GameManager.Enemy.Remove(gameObject);
        CheckProgressMission();
    }

    /// <summary>
    /// Spawns a projectile from the GamePlay resources, pushes it left with the given force, and
    /// gives it this enemy's damage and a reference back to this enemy.
    /// </summary>
    void LoadResource(string folder, Vector3 pos, float force)//load ý là để load cái viên đạn lên khi nhận animation event
    {
        // The offset is subtracted, so positive values place the muzzle to the left of and below
        // the body.
        GameObject _bullet = Instantiate(Resources.Load("GamePlay/" + folder), transform.position - pos, Quaternion.identity) as GameObject;
        _bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * force);//bắn viên đạn chạy
        _bullet.GetComponent<BulletController>().damageBl = damageEnemy;
        _bullet.GetComponent<BulletController>().targ = gameObject;
    }
    /// <summary>
    /// Adds health up to the full-health cap and moves the bar right by the same fraction. With a
    /// maximum of 1000, live health of 500 and a heal of 200, health becomes 700 and x rises by
    /// 0.2. A heal reaching the cap clamps health and resets the bar to full.
    /// </summary>
    public void BuffHealth(float healthBuff)
    {
        HealthMaxEnemy += healthBuff;
        Instantiate(Resources.Load("Menu/skill4YU"), transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
        if (HealthMaxEnemy < currentHealthEnemy)
        {
            clipHealthEnemy.ClipRect = new Rect(clipHealthEnemy.ClipRect.x + healthBuff / currentHealthEnemy, 0, 1, 1);
        }
        else
        {
            HealthMaxEnemy = currentHealthEnemy;
            clipHealthEnemy.ClipRect = new Rect(0, 0, 1, 1);
        }
    }

    /// <summary>
    /// Hides this boss's bar and spawns a bear that takes over its damage, live and full health,
    /// and parent link. The bar is rebuilt from those values, so the fight continues from the
    /// current health.
    /// </summary>
    void UpBear()
    {
        _ClipHealth.SetActive(false);
        _Bear = Instantiate(Resources.Load("Enemy/Bear"), transform.position, Quaternion.identity) as GameObject;
        _Bear.GetComponent<EnemyController>()._Parent = gameObject;
        _Bear.GetComponent<EnemyController>().damageEnemy = damageEnemy;
        _Bear.GetComponent<EnemyController>().HealthMaxEnemy = HealthMaxEnemy;
        _Bear.GetComponent<EnemyController>().currentHealthEnemy = currentHealthEnemy;
        _Bear.GetComponent<EnemyController>().CurrentH = CurrentH;
        _Bear.GetComponent<EnemyController>().SetclipAgain();
        GameManager.Enemy.Add(_Bear);
        // The bear starts in skill1 straight away.
        if (_Bear.GetComponent<SkeletonAnimation>().AnimationName != "skill1")
        {
            _Bear.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill1", false);
        }
    }
    /// <summary>
    /// Same handover as UpBear, with the demon starting in skill2.
    /// </summary>
    void UpDemon()
    {
        _ClipHealth.SetActive(false);
        _Demon = Instantiate(Resources.Load("Enemy/Demon"), transform.position, Quaternion.identity) as GameObject;
        _Demon.GetComponent<EnemyController>()._Parent = gameObject;
        _Demon.GetComponent<EnemyController>().damageEnemy = damageEnemy;
        _Demon.GetComponent<EnemyController>().HealthMaxEnemy = HealthMaxEnemy;
        _Demon.GetComponent<EnemyController>().currentHealthEnemy = currentHealthEnemy;
        _Demon.GetComponent<EnemyController>().CurrentH = CurrentH;
        _Demon.GetComponent<EnemyController>().SetclipAgain();
        GameManager.Enemy.Add(_Demon);
        if (_Demon.GetComponent<SkeletonAnimation>().AnimationName != "skill2")
        {
            _Demon.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "skill2", false);
        }
    }
    /// <summary>
    /// Same handover for the copy spawned by type 20's skill2. The copy keeps whatever animation it
    /// starts with.
    /// </summary>
    void UpYU()
    {
        _ClipHealth.SetActive(false);
        _FakeYU = Instantiate(Resources.Load("Enemy/24"), transform.position, Quaternion.identity) as GameObject;
        _FakeYU.GetComponent<EnemyController>()._Parent = gameObject;
        _FakeYU.GetComponent<EnemyController>().damageEnemy = damageEnemy;
        _FakeYU.GetComponent<EnemyController>().HealthMaxEnemy = HealthMaxEnemy;
        _FakeYU.GetComponent<EnemyController>().currentHealthEnemy = currentHealthEnemy;
        _FakeYU.GetComponent<EnemyController>().CurrentH = CurrentH;
        _FakeYU.GetComponent<EnemyController>().SetclipAgain();
        GameManager.Enemy.Add(_FakeYU);
    }

    /// <summary>
    /// Runs three seconds into type 15's paused phase. It makes the boss untouchable and hands the
    /// fight to the demon.
    /// </summary>
    IEnumerator ShowDemon()
    {
        yield return new WaitForSeconds(3);
        GetComponent<BoxCollider2D>().enabled = false;
        UpDemon();
        SetAnim("skill2", false);
    }
    /// <summary>
    /// Type 18's underground phase: traps start after 2 seconds and repeat every 3 seconds. After
    /// 12 seconds the boss resurfaces with skill1_3, becomes hittable again and stops the trap
    /// chain.
    /// </summary>
    IEnumerator ShowBoHung()
    {
        Invoke("Trap", 2);
        yield return new WaitForSeconds(12);
        isDie1st = false;
        GetComponent<BoxCollider2D>().enabled = true;
        SetAnim("skill1_3",false);
        CancelInvoke("Trap");
    }

    /// <summary>
    /// Reschedules itself through Invoke, so the chain keeps running until CancelInvoke in
    /// ShowBoHung stops it.
    /// </summary>
    void Trap()
    {
        StartCoroutine(ShowTrap());
        Invoke("Trap", 3);
    }
    /// <summary>
    /// Warns at the player's position, then after 0.4 seconds drops a trap 0.3 units below the
    /// warning that deals this enemy's damage.
    /// </summary>
    IEnumerator ShowTrap()
    {
        GameObject noti = Instantiate(Resources.Load("GamePlay/WarningTrap"), _Player.transform.position, Quaternion.identity) as GameObject;
        yield return new WaitForSeconds(0.4f);
        GameObject trap = Instantiate(Resources.Load("GamePlay/Trap"), noti.transform.position - new Vector3(0, 0.3f, 0), Quaternion.identity) as GameObject;
        trap.GetComponent<TrapController>().damage = damageEnemy;
    }

    /// <summary>
    /// Holds GameManager.isWild for 10 seconds, then removes the fire effect and ends type 22's
    /// paused phase. Type 22's death also clears isWild and the fire early.
    /// </summary>
    IEnumerator EndWild()
    {
        GameManager.isWild = true;
        yield return new WaitForSeconds(10);
        if (_EffFire != null)
        {
            Destroy(_EffFire);
        }
        GameManager.isWild = false;
        isDie1st = false;
    }
}
