using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy spawner of the GamePlay scene. It starts each battle fresh, sends the waves of the stage
/// (or endless round) from its spawn point, brings each boss stage's boss, and wins an endless
/// round once every enemy of its waves is killed. Stages 8 and 48 bring a boss to lure back
/// (types 38 and 39); stage 23 is the escort of the cart, whose waves come from behind it, each
/// with a runner (type 11) from the spawn point.
/// </summary>
public class InstanceEnemy : MonoBehaviour
{
    public Transform pointInstance;
    // Where the escorted cart sets off, beside the enemy fort.
    public Transform pointPrison;
    public UIGamePlayController _UIGamePlay;
    // Seconds between two waves.
    public float timeWave = 10f;
    // Ordinary enemy types of each map (ten stages share a map).
    int[][] typeOfMap = new int[6][] {
        new int[] { 0, 1, 2 }, new int[] { 2, 3, 4 }, new int[] { 4, 5, 6 },
        new int[] { 6, 7, 8, 9 }, new int[] { 27, 28, 29, 30, 31 }, new int[] { 32, 33, 34, 35, 36, 37 } };
    // Boss stages and their boss (EnemyController.CheckWinAndOpenBox tells what each death does).
    int[] stageBoss = { 1, 9, 13, 18, 24, 29, 34, 39, 44, 49, 54, 59 };
    int[] typeBoss = { 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 16 };
    // The bosses of stage 59 that follow boss 16, one after another.
    int[] typeBossLastMap = { 17, 18, 19, 20, 21, 23 };
    // Stages whose boss is lured back (EnemyController.AllAnimBossBiDu), and the escort stage.
    int[] stageLure = { 8, 48 };
    int[] typeLure = { 38, 39 };
    int stageEscort = 23;
    // An endless round is this many waves; wave w brings w + 2 enemies.
    int numberWaveEndless = 3;
    int countSpawn;
    int countKill;
    bool isSpawning;

    void Awake()
    {
        // Every battle starts fresh, as UIPVPController.Start does for PVP.
        GameManager.isWin = false;
        GameManager.isLose = false;
        GameManager.isStop = false;
        GameManager.isWild = false;
        GameManager.Enemy.Clear();
        GameManager.AllUnit.Clear();
        Array.Clear(GameManager.progressMissionStage, 0, GameManager.progressMissionStage.Length);
    }

    void Start()
    {
        // The first battle's enemies come from the tutorial (SinhConTutorial and STutorial).
        if (GameManager.Tutorial == 0)
        {
            return;
        }
        int boss = GameManager.isEndless ? -1 : Array.IndexOf(stageBoss, GameManager.stage);
        int lure = GameManager.isEndless ? -1 : Array.IndexOf(stageLure, GameManager.stage);
        if (boss >= 0)
        {
            Spawn(typeBoss[boss], pointInstance.position);
        }
        else if (lure >= 0)
        {
            Spawn(typeLure[lure], pointInstance.position);
        }
        else
        {
            if (IsEscort())
            {
                Instantiate(Resources.Load("GamePlay/Prison"), pointPrison.position, Quaternion.identity);
            }
            StartCoroutine(Waves());
        }
    }

    bool IsEscort()
    {
        return !GameManager.isEndless && GameManager.stage == stageEscort;
    }

    IEnumerator Waves(bool afterHit = false)
    {
        isSpawning = true;
        // A boss falls inside the hit that killed it, which may still be going over GameManager.Enemy: its waves
        // begin on the next frame.
        if (afterHit)
        {
            yield return null;
        }
        int map = (GameManager.isEndless ? GameManager.stageEndless : GameManager.stage) / 10;
        for (int wave = 0; ; wave++)
        {
            if (GameManager.isWin || GameManager.isLose)
            {
                yield break;
            }
            // The escort's waves come from behind the cart.
            Vector3 from = IsEscort() ? pointPrison.position + new Vector3(3, 0, 0) : pointInstance.position;
            for (int i = 0; i < wave + 2; i++)
            {
                int[] types = typeOfMap[map];
                Spawn(types[UnityEngine.Random.Range(0, types.Length)], from + new Vector3(i, 0, 0));
            }
            if (IsEscort())
            {
                Spawn(11, pointInstance.position);
            }
            if (GameManager.isEndless && wave == numberWaveEndless - 1)
            {
                break;
            }
            yield return new WaitForSeconds(timeWave);
        }
        isSpawning = false;
    }

    GameObject Spawn(int type, Vector3 position)
    {
        GameObject enemy = Instantiate(Resources.Load("Enemy/" + type), position, Quaternion.identity) as GameObject;
        GameManager.Enemy.Add(enemy);
        enemy.GetComponent<EnemyController>().EnemyKilled += OnEnemyKilled;
        countSpawn++;
        return enemy;
    }

    void OnEnemyKilled(object sender, EventArgs e)
    {
        countKill++;
        if (GameManager.isEndless && !isSpawning && countKill >= countSpawn && !GameManager.isWin && !GameManager.isLose)
        {
            _UIGamePlay.WinEndLess();
        }
    }

    /// <summary>
    /// The tutorial's first enemies: two in front of the hero.
    /// </summary>
    public void SinhConTutorial()
    {
        for (int i = 0; i < 2; i++)
        {
            Spawn(0, pointInstance.position + new Vector3(i, 0, 0));
        }
    }

    /// <summary>
    /// The tutorial's wave for the ultimate.
    /// </summary>
    public void STutorial()
    {
        for (int i = 0; i < 4; i++)
        {
            Spawn(0, pointInstance.position + new Vector3(i, 0, 0));
        }
    }

    /// <summary>
    /// After the boss of a box stage dies, the stage goes on with its waves.
    /// </summary>
    public void AfterKillBoos()
    {
        StartCoroutine(Waves(true));
    }

    /// <summary>
    /// Stage 59: the next boss after boss id (0 after boss 16).
    /// </summary>
    public void InstanceBossLastMap(int id)
    {
        Spawn(typeBossLastMap[id], pointInstance.position);
    }
}
