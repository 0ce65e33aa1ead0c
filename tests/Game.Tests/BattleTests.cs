/*
 * Battle tests start a fight with World.Fight, advance simulated time with Host.Step, Host.Run or
 * Host.RunUntil, and reach the game's handlers through World.Click, World.Act, Program.Tap,
 * Program.Act or reflection. They then assert on the static fields of GameManager and on the
 * Battle objects. Because that state is static, a test sets any field it relies on, such as gems
 * or item counts, before the action it checks. Program.Tap and Program.Act return a message when
 * an action is refused, so Assert.NotNull checks for a refusal. Each test ends with
 * World.NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J5 fight, J6 win, J7 lose, J8 pause, J9 endless.
public class BattleTests
{
    /// <summary>
    /// Loads the bullet1 prefab at from, pushes it along +x with a force of 400 and sets its
    /// damage; the fort test fires it from x = 27 with 1000 damage.
    /// </summary>
    static GameObject Shoot(Vector3 from, int damage)
    {
        var bullet = Object.Instantiate(Resources.Load("GamePlay/bullet1"), from, Quaternion.identity) as GameObject;
        bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 400);
        bullet.GetComponent<BulletController>().damageBl = damage;
        return bullet;
    }

    [Fact]
    public void TheHeroKillsTheSpawnedEnemiesWithHisAttackEvents()
    {
        World.Fight(0);
        // Stage 0 spawns two enemies, and they are copied into a list so they can still be checked
        // after GameManager.Enemy changes.
        var first = GameManager.Enemy.ToList();
        Assert.Equal(2, first.Count);
        World.Click(Battle.Player.gameObject, "OnclickAuto");
        Assert.True(Host.RunUntil(() => GameManager.countEnemy >= 2, 30));
        // !e is Unity's destroyed-object test, so both of the first enemies must be destroyed and
        // also gone from the list within 3 s.
        Assert.True(Host.RunUntil(() => first.All(e => !e && !GameManager.Enemy.Contains(e)), 3));
        Assert.True(GameManager.progressMissionStage[0] >= 2);
        World.NoErrors();
    }

    [Fact]
    public void TheHeroAttacksOnTouchRunsWhileTheButtonIsHeldAndDashesOnADoubleTap()
    {
        World.Fight(0);
        var skeleton = Battle.Player.GetComponentInChildren<SkeletonAnimation>();
        World.Act("touch BtnAttack");
        Host.Step();
        Assert.Equal("attack", skeleton.AnimationName);
        Host.Run(1);
        World.Act("hold BtnRight");
        Host.Run(0.5f);
        Assert.Equal("run", skeleton.AnimationName);
        Assert.InRange(Battle.Player.transform.position.x, 1.3f, 1.7f);
        World.Act("release");
        Host.Step();
        // The step after release lets it take effect before x is taken as the dash's starting
        // point.
        float x = Battle.Player.transform.position.x;
        World.Act("doubletap BtnRight");
        Host.Run(0.6f);
        Assert.InRange(Battle.Player.transform.position.x, x + 4.4f, x + 4.6f);
        World.NoErrors();
    }

    static void KillBoss(int type)
    {
        // e && skips entries that are destroyed but still listed; First throws
        // InvalidOperationException when no live enemy has that type, which fails the test.
        var boss = GameManager.Enemy.First(e => e && e.GetComponent<EnemyController>().typeOfEnemy == type);
        Host.Step();
        boss.GetComponent<EnemyController>().get_hit(10000000, 0, 1);
    }

    [Fact]
    public void ABoxStagesBossOpensTheBoxAndTheStageGoesOnWithItsWaves()
    {
        World.Fight(13);
        Assert.Single(GameManager.Enemy);
        Assert.Equal("Boss", GameManager.Enemy[0].tag);
        // A unit's skill kills it: its hit goes on over GameManager.Enemy after the boss falls.
        var unit = Unit(0, GameManager.Enemy[0].transform.position.x - 2);
        Host.Step();
        // KillEnemy is non-public, so Call invokes it with 7.5f and 10000000; the boss's death
        // must open the fort's box without a win, and one step later three live enemies are
        // present.
        Call(unit, "KillEnemy", 7.5f, 10000000);
        Assert.True(Battle.Fort.Box.activeSelf);
        Assert.False(GameManager.isWin);
        Host.Step();
        Assert.Equal(3, GameManager.Enemy.Count(e => e));
        World.NoErrors();
    }

    static UnitController Unit(int type, float x)
    {
        var unit = (Object.Instantiate(Resources.Load("Unit/" + type)) as GameObject).GetComponent<UnitController>();
        // y = -1.8 is the ground height at which these tests place units, enemies and the cart.
        unit.transform.position = new Vector3(x, -1.8f, 0);
        return unit;
    }

    // A handler of the game's own, as its animation event or skill reaches it.
    static void Call(MonoBehaviour target, string method, params object[] args)
    {
        // GetMethod with NonPublic | Instance finds only non-public instance methods: for a public
        // handler it gives null and Invoke throws NullReferenceException; args must also match the
        // parameters.
        target.GetType().GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(target, args);
    }

    [Fact]
    public void AUnitsFreezeAndDeathBlastAndAHealerPassOverAPig()
    {
        World.Fight(0);
        Host.Step();
        GameManager.Enemy[0].GetComponent<EnemyController>().ShowPig();
        // The test takes the pig to be the last entry in GameManager.Enemy after ShowPig; the
        // healer 2 units to its right is listed by the test itself.
        var pig = GameManager.Enemy.Last();
        var healer = Object.Instantiate(Resources.Load("Enemy/5"), pig.transform.position + new Vector3(2, 0, 0), Quaternion.identity) as GameObject;
        GameManager.Enemy.Add(healer);
        var unit = Unit(2, pig.transform.position.x - 2);
        Host.Run(0.6f);
        // After 0.6 s the unit's TakeEnemy and then ExplodeWhenDie run, and the pig must be
        // destroyed within 1 s.
        Call(unit, "TakeEnemy");
        Call(unit, "ExplodeWhenDie");
        Assert.True(Host.RunUntil(() => !pig, 1));
        World.NoErrors();
    }

    [Fact]
    public void AUnitsSkillHitsHarderAtEachLevelUpTo40()
    {
        World.Fight(0);
        var unit = Unit(1, 0);
        var enemy = GameManager.Enemy[0].GetComponent<EnemyController>();
        enemy.transform.position = new Vector3(3, -1.8f, 0);
        Host.Step();
        // Lost sets unit 1's level, refills the enemy to 1,000,000 health and fires one
        // skillAttack1 event, then returns the health taken: a hit of 5,000 leaves 995,000 and
        // returns 5,000.
        float Lost(int level)
        {
            GameManager.levelUnit[1] = level;
            enemy.HealthMaxEnemy = 1000000;
            Call(unit, "ActiveSkill", null, 0, new Spine.Event("skillAttack1"));
            return 1000000 - enemy.HealthMaxEnemy;
        }
        // Each Lost call rewrites levelUnit[1] and the health, and C# evaluates left to right, so
        // Lost(24) runs first; 24 to 26 must grow strictly, while 38 to 40 passes on equal damage.
        Assert.True(Lost(24) < Lost(26));
        Assert.True(Lost(40) >= Lost(38));
        World.NoErrors();
    }

    [Fact]
    public void TheLastStagesBossesFollowOneAnotherAndTheLastOneWins()
    {
        // Stage 59 brings bosses 16 to 21 in turn: no kill may win, and 2.1 s pass before the next
        // boss is looked up.
        World.Fight(59);
        foreach (int boss in new[] { 16, 17, 18, 19, 20, 21 })
        {
            KillBoss(boss);
            Assert.False(GameManager.isWin);
            Host.Run(2.1f);
        }
        // Its skill lands where its ray last hit: here nothing is in reach.
        Call(Enemy(23), "ActiveSkill", null, 0, new Spine.Event("skillAttack1"));
        KillBoss(23);
        Assert.True(GameManager.isWin);
        // There is no stage after the last one: Next plays it again.
        Assert.True(Host.RunUntil(() => World.Find<SystemWinControler>() != null, 3));
        World.Click(World.Find<SystemWinControler>().gameObject, "OnclickNext");
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "GamePlay", 3));
        Assert.Equal(59, GameManager.stage);
        World.NoErrors();
    }

    static EnemyController Enemy(int type)
    {
        // Unlike KillBoss, this does not skip destroyed entries, and First throws when no enemy
        // has the type.
        return GameManager.Enemy.Select(e => e.GetComponent<EnemyController>()).First(e => e.typeOfEnemy == type);
    }

    [Fact]
    public void TheEscortsCartWinsOnArrivalAndARunnerReachingTheFortLoses()
    {
        World.Fight(23);
        var cart = World.Find<PrisonController>();
        // Assert.Equal(double, double, int) rounds both values to 1 decimal place, so 26.04 passes
        // while 26.06 rounds to 26.1 and fails.
        Assert.Equal(26, cart.transform.position.x, 1);
        Assert.All(GameManager.Enemy.Where(e => e.GetComponent<EnemyController>().typeOfEnemy != 11), e => Assert.True(e.transform.position.x > 26));
        Host.Run(3);
        Assert.True(cart.transform.position.x < 26);
        // Placing the cart at x = 2.05 must win within 1 s; a second Fight(23) then starts over
        // for the type 11 runner, which moves right from about x = 6.
        cart.transform.position = new Vector3(2.05f, -1.8f, 0);
        Assert.True(Host.RunUntil(() => GameManager.isWin, 1));
        World.Fight(23);
        var runner = Enemy(11);
        Assert.Equal(6, runner.transform.position.x, 1);
        Host.Run(1);
        Assert.True(runner.transform.position.x > 6);
        runner.transform.position = new Vector3(29.99f, -1.8f, 0);
        Assert.True(Host.RunUntil(() => GameManager.isLose, 0.2f));
        World.NoErrors();
    }

    [Fact]
    public void ALureBossFollowsTheHeroWinsPastX15AndLosesWhenKilled()
    {
        World.Fight(8);
        var boss = Enemy(38);
        Assert.Single(GameManager.Enemy);
        // With the hero 2 units to its left, boss 38 must move below x = 6 within 1 s, and at x =
        // 1.4 it wins after one step.
        Battle.Player.transform.position = new Vector3(boss.transform.position.x - 2, -1.8f, 0);
        Host.Run(1);
        Assert.True(boss.transform.position.x < 6);
        boss.transform.position = new Vector3(1.4f, -1.8f, 0);
        Host.Step();
        Assert.True(GameManager.isWin);
        World.Fight(48);
        Host.Step();
        // Killing stage 48's boss 39 loses the battle at once, before any step.
        Enemy(39).get_hit(100000000, 0, 1);
        Assert.True(GameManager.isLose);
        World.NoErrors();
    }

    [Fact]
    public void EnemiesWalkToTheHeroAndHurtHim()
    {
        World.Fight(0);
        // "2497" is the hero's full health text at stage 0, so the wait ends on the first damage
        // taken.
        Assert.True(Host.RunUntil(() => Battle.Player.textMeshHealthProgress.text != "2497", 15));
        Assert.Contains(GameManager.Enemy, e => e.transform.position.x < 5);
        World.NoErrors();
    }

    [Fact]
    public void AUnitCardSummonsItsUnitAfterTheFirstCooldownAndThenCoolsDown()
    {
        World.Fight(0);
        World.Click(Battle.Player.gameObject, "OnclickAuto");
        // Card 0 refuses a click until 40.2 s have run; the click that succeeds summons one Unit/0
        // clone and makes the next click fail at once.
        var card = Battle.Cards[0].GetComponent<tk2dUIItem>();
        Assert.False(card.SimulateClick());
        Host.Run(40.2f, 0.1f);
        Assert.True(card.SimulateClick());
        Assert.Single(GameManager.AllUnit);
        Assert.Equal("Unit/0(Clone)", GameManager.AllUnit[0].name);
        Assert.Equal(1, GameManager.progressMision[20]);
        Assert.False(card.SimulateClick());
        Assert.False(Battle.Cards[1].gameObject.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void APotionHealsOnlyWhileThePlayerHasOne()
    {
        World.Fight(0);
        Battle.Player.get_hitEnemy(1000, null);
        Host.Step();
        string hurt = Battle.Player.textMeshHealthProgress.text;
        World.Click(Battle.Player.gameObject, "OnclickHealth");
        Host.Step();
        // With no potion the click changes nothing; with one in stock it refills the hero to 2497
        // and empties the stock.
        Assert.Equal(hurt, Battle.Player.textMeshHealthProgress.text);
        GameManager.numberItems[2] = 1;
        World.Click(Battle.Player.gameObject, "OnclickHealth");
        Host.Step();
        Assert.Equal("2497", Battle.Player.textMeshHealthProgress.text);
        Assert.Equal(0, GameManager.numberItems[2]);
        Assert.Equal("0", Battle.UI.textMeshHealth.text);
        World.NoErrors();
    }

    [Fact]
    public void TheUltimateStopsTheBattleAndEndsAfterItsTime()
    {
        World.Fight(0);
        // FIRE shows once the meter has filled (32 s).
        Assert.NotNull(Program.Tap(Battle.Player.gameObject, "OnclickUltimate"));
        Assert.True(Host.RunUntil(() => Battle.Player.ultimate.FIRE.activeSelf, 33));
        World.Click(Battle.Player.gameObject, "OnclickUltimate");
        Assert.True(GameManager.isStop);
        Assert.Equal(8, Battle.Player.transform.position.y);
        // The battle is still stopped at 7.5 s and running again by 8.5 s, so the ultimate ends
        // between those times; the hero is held at y = 8 during it.
        Host.Run(7.5f);
        Assert.True(GameManager.isStop);
        Host.Run(1);
        Assert.False(GameManager.isStop);
        Assert.Equal(1, GameManager.progressMision[19]);
        World.NoErrors();
    }

    [Fact]
    public void ABulletDamagesTheFortWhoseFallWinsAndGrantsTheFirstClearRewards()
    {
        World.Fight(0);
        Shoot(new Vector3(27, -1, 0), 1000);
        Assert.True(Host.RunUntil(() => GameManager.isWin, 2));
        Assert.True(Host.RunUntil(() => World.Find<SystemWinControler>() != null, 3));
        Host.Step();
        Assert.Equal(1, GameManager.key_stage);
        Assert.Equal(1, GameManager.stage);
        Assert.Equal(3, GameManager.star[0]);
        // The first clear doubles coins and unit EXP and sets BonusFirstStage[0] to 0: with
        // BonusCoinStage[0] at 100, totalCoin would be 200.
        Assert.Equal(GameManager.BonusCoinStage[0] * 2, GameManager.totalCoin);
        Assert.Equal(0, GameManager.BonusFirstStage[0]);
        Assert.Equal(2, GameManager.numberCraft[0]);
        Assert.Equal(2, GameManager.levelPlayer);
        Assert.Equal(GameManager.BonusEXPStage[0] * 2, GameManager.EXPUnit[0]);
        Assert.Equal(GameManager.totalCoin, ES2.Load<int>("totalCoin"));
        World.Click(World.Find<SystemWinControler>().gameObject, "OnclickNext");
        Host.Step();
        // Next goes through the LoadingGamePlay scene with stage already raised to 1.
        Assert.Equal("LoadingGamePlay", SceneManager.GetActiveScene().name);
        Assert.Equal(1, GameManager.stage);
        World.NoErrors();
    }

    [Fact]
    public void AReplayByAVipDoublesOnlyForVip()
    {
        // Each pass expects exactly one reward in totalCoin, so it relies on Fight starting from
        // zero coins; setting BonusFirstStage[0] to 0 makes the win a replay.
        foreach (bool vip in new[] { true, false })
        {
            World.Fight(0);
            GameManager.isVip = vip;
            GameManager.BonusFirstStage[0] = 0;
            Battle.Fort.get_hit(1000);
            Assert.True(Host.RunUntil(() => World.Find<SystemWinControler>() != null, 3));
            Host.Step();
            Assert.Equal(GameManager.BonusCoinStage[0] * (vip ? 2 : 1), GameManager.totalCoin);
        }
        World.NoErrors();
    }

    [Fact]
    public void AFallenHouseLosesAndTheNextBattleStartsFresh()
    {
        World.Fight(0);
        Battle.House.get_hit(1000);
        Assert.True(GameManager.isLose);
        Assert.Equal(1, GameManager.progressMision[17]);
        Assert.True(Host.RunUntil(() => World.Find<SystemLoseController>() != null, 2));
        World.Click(World.Find<SystemLoseController>().gameObject, "OnclickReStart");
        Host.Step();
        Assert.Equal("LoadingGamePlay", SceneManager.GetActiveScene().name);
        // Restart stops at LoadingGamePlay, so the test loads GamePlay itself and then expects a
        // battle that is not lost, with two enemies again.
        Host.LoadScene("GamePlay");
        Host.Step();
        Assert.False(GameManager.isLose);
        Assert.Equal(2, GameManager.Enemy.Count);
        World.NoErrors();
    }

    [Fact]
    public void TheHerosDeathAsksToReviveFor50Gems()
    {
        World.Fight(0);
        Battle.Player.get_hitEnemy(100000, null);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Battle.UI.Question.activeSelf);
        GameManager.totalGem = 49;
        // OK with 49 gems changes nothing; with 50 it takes all 50 gems, resumes time and closes
        // the question.
        World.Click(Battle.UI.gameObject, "OnclickOK");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(49, GameManager.totalGem);
        GameManager.totalGem = 50;
        // Talent 2 shields the revived hero for 2 s.
        GameManager.levelTalent2[2] = 1;
        World.Click(Battle.UI.gameObject, "OnclickOK");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, GameManager.totalGem);
        Assert.False(Battle.UI.Question.activeSelf);
        Host.Step();
        Battle.Player.get_hitEnemy(1000, null);
        Host.Step();
        // A 1000 hit one step after the revive leaves the hero at full health, which is the
        // talent's shield.
        Assert.Equal("2497", Battle.Player.textMeshHealthProgress.text);
        World.NoErrors();
    }

    [Fact]
    public void RefusingToReviveShowsTheLosePopup()
    {
        World.Fight(0);
        Battle.Player.get_hitEnemy(100000, null);
        World.Click(Battle.UI.gameObject, "OnclickNO");
        Assert.True(GameManager.isLose);
        Assert.Equal(1, GameManager.progressMision[17]);
        Assert.True(Host.RunUntil(() => World.Find<SystemLoseController>() != null, 2));
        World.NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsContinueRestartOrLeave()
    {
        World.Fight(0);
        World.Click(Battle.UI.gameObject, "OnclickPause");
        Assert.Equal(0, Time.timeScale);
        var pause = World.Find<SystemPauseController>();
        // While paused, the pause popup covers BtnRight, and one second at time scale 0 leaves the
        // enemy where it was.
        Assert.Equal("BtnRight is covered by GamePlay/SystemPause", Program.Act("hold BtnRight", out _));
        var x = GameManager.Enemy[0].transform.position.x;
        Host.Run(1);
        Assert.Equal(x, GameManager.Enemy[0].transform.position.x);
        World.Click(pause.gameObject, "OnclickContinue");
        Assert.Equal(1, Time.timeScale);
        Host.Step();
        Assert.Null(World.Find<SystemPauseController>());
        World.Click(Battle.UI.gameObject, "OnclickPause");
        // Back from a fresh pause leaves through LoadingShop and must reach Shop within 3 s.
        World.Click(World.Find<SystemPauseController>().gameObject, "OnclickBack");
        Host.Step();
        Assert.Equal("LoadingShop", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Shop", 3));
        World.NoErrors();
    }

    [Fact]
    public void AnEndlessRoundIsWonWhenAllItsWavesAreKilled()
    {
        World.Fight(0, endless: true);
        int stones = GameManager.totalStone;
        var seen = new System.Collections.Generic.HashSet<GameObject>();
        // An enemy is hit only on a poll after the one that first saw it, so each enemy lives
        // through at least one poll; ToList copies the list before the hits change it, and e &&
        // skips destroyed entries.
        Assert.True(Host.RunUntil(() =>
        {
            foreach (var e in GameManager.Enemy.Where(e => e && seen.Contains(e)).ToList()) e.GetComponent<EnemyController>().get_hit(1000000, 0, 1);
            seen.UnionWith(GameManager.Enemy);
            return GameManager.isWin;
        }, 40, 0.5f));
        Assert.True(Host.RunUntil(() => World.Find<SystemWinEndlessController>() != null, 3));
        Host.Step();
        // The round had 9 enemies; the win moves key_endless and stageEndless to 1, pays
        // BonusCoinEndless[0] and 5 stones, and saves the stones.
        Assert.Equal(9, GameManager.countEnemy);
        Assert.Equal(1, GameManager.key_endless);
        Assert.Equal(1, GameManager.stageEndless);
        Assert.Equal(GameManager.BonusCoinEndless[0], GameManager.totalCoin);
        Assert.Equal(stones + 5, GameManager.totalStone);
        Assert.Equal(GameManager.totalStone, ES2.Load<int>("totalStone"));
        World.NoErrors();
    }

    [Fact]
    public void EndlessMapsUnlockByProgressAndARoundOpensBattleInEndlessMode()
    {
        World.Fresh();
        GameManager.Tutorial = 10;
        // With key_endless at 12 before Boot, map 1 opens but map 2 does not; stage 11 is refused
        // and stage 12 can be played.
        GameManager.key_endless = 12;
        var menu = World.Boot();
        World.Click(menu.gameObject, "OnclickbtnRight", 6);
        var endless = World.Find<EndLessController>();
        Host.Step();
        Assert.True(endless.Map[1].enabled);
        Assert.False(endless.Map[2].enabled);
        Assert.True(endless.AllStageMap[1].activeSelf);
        Assert.NotNull(Program.Act("tap StageEndless11", out _));
        World.Act("tap StageEndless12");
        Assert.True(GameManager.isEndless);
        Assert.Equal(12, GameManager.stageEndless);
        Host.Step();
        Assert.Equal(GameManager.BonusCoinEndless[12].ToString(), World.Find<BattleController>().textMeshBonusCoin.text);
        World.NoErrors();
    }

    [Fact]
    public void ResettingEndlessNeeds100Gems()
    {
        World.Fresh();
        GameManager.key_endless = 12;
        var menu = World.Boot();
        World.Click(menu.gameObject, "OnclickbtnRight", 6);
        Host.Run(0.5f);
        var endless = World.Find<EndLessController>();
        GameManager.totalGem = 99;
        // Before the reset question is open, OK is refused; with 99 gems OK keeps key_endless at
        // 12, and with 100 gems it resets progress and takes all the gems.
        Assert.NotNull(Program.Tap(endless.gameObject, "OnclickOK"));
        World.Click(endless.gameObject, "OnclickResetEndless");
        Assert.True(endless.Question.activeSelf);
        World.Click(endless.gameObject, "OnclickOK");
        Assert.Equal(12, GameManager.key_endless);
        GameManager.totalGem = 100;
        World.Click(endless.gameObject, "OnclickResetEndless");
        World.Click(endless.gameObject, "OnclickOK");
        Assert.Equal(0, GameManager.key_endless);
        Assert.Equal(0, GameManager.totalGem);
        // Map 1 was opened by the progress the reset took back.
        Assert.False(endless.Map[1].enabled);
        Assert.True(endless.Locked[1].activeSelf);
        World.NoErrors();
    }
}
