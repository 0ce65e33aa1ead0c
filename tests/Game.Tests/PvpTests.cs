/*
 * Exercises the PVP features against the game server reached through Online: the level gate,
 * sign-in and naming, energy resets, finding an opponent, whole matches, and the ranking and
 * history boards. Players are created on the server with fresh ids and names, then the client is
 * booted with World.Fresh and World.Server after the needed GameManager statics are set. Shop,
 * Board, Opponent and Match are shared setups; Match gives both sides the same damage so the side
 * with more health wins. Results are checked both in GameManager and by asking the server again
 * through Online.Rank and Online.Get.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J22 sign-in and name, J23 opponents, J24 the PVP battle, J25 ranking and history.
public class PvpTests
{
    /// <summary>
    /// Set by every Shop call and used by the test that made it; being static, each call replaces
    /// the previous menu.
    /// </summary>
    static MenuShopController Menu;

    static void Shop(string userId = null, bool login = false, int level = 15)
    {
        World.Fresh();
        World.Server();
        // PLAY_GAMES_USER_ID takes userId, and a null userId removes the variable; with none set,
        // Google sign-in fails, as AFailedSignInSaysLoginFail checks.
        Environment.SetEnvironmentVariable("PLAY_GAMES_USER_ID", userId);
        GameManager.Tutorial = 10;
        GameManager.levelPlayer = level;
        // With login true the user counts as signed in before boot, so Board's OnclickPVP opens
        // the board without a sign-in screen.
        if (login)
        {
            GameManager.UserID = userId;
            GameManager.isLogin = true;
        }
        Menu = World.Boot();
    }

    static string CreateOnServer(string id, string name, string country = "VN")
    {
        // Each user is created at level 15, the PVP gate, and country VN unless given, which the
        // Google sign-in test expects back.
        Online.Post(("CreateUser", ""), ("userID", id), ("userName", name), ("level", "15"), ("country", country), ("timeZone", "UTC"));
        return id;
    }

    [Fact]
    public void PvpNeedsLevel15()
    {
        // Level 14 is one below the gate: OnclickPVP raises notice 13 and no DotaSave appears.
        Shop(level: 14);
        World.Click(Menu.gameObject, "OnclickPVP");
        Assert.Equal(13, World.Notice());
        Assert.Null(World.Find<DotaSave>());
        World.NoErrors();
    }

    [Fact]
    public void AKnownUserSignedInWithGoogleOpensTheBoard()
    {
        string name = Online.NewName();
        string id = CreateOnServer(Online.NewId(), name);
        Shop(id);
        World.Click(Menu.gameObject, "OnclickPVP");
        // Google sign-in takes the id from the environment; since that user already exists on the
        // server, its name, country, rank and 10 battles are loaded within 0.2 seconds.
        World.Click(World.Find<LoginController>().gameObject, "OnclickLoginGoogle");
        Host.Run(0.2f);
        Assert.True(GameManager.isLogin);
        Assert.Equal(id, GameManager.UserID);
        Assert.Equal(name, GameManager.Myname);
        Assert.Equal("VN", GameManager.MyCountry);
        Assert.Equal(10, GameManager.numberBattle);
        Assert.Equal(Online.Rank(id), GameManager.MyRanking);
        Assert.Equal(name, World.Find<BoardPVPController>().textmeshMyName.text);
        Assert.Null(World.Find<DotaSave>());
        World.NoErrors();
    }

    [Fact]
    public void AFailedSignInSaysLoginFail()
    {
        Shop();
        World.Click(Menu.gameObject, "OnclickPVP");
        // World.Log captures what the click writes so the text can be searched for the failure
        // message.
        string log = World.Log(() => World.Click(World.Find<LoginController>().gameObject, "OnclickLoginGoogle"));
        Assert.Contains("Login Fail", log);
        Assert.False(GameManager.isLogin);
        World.NoErrors();
    }

    [Fact]
    public void ANewUserChoosesAValidNameWhichCreatesTheUser()
    {
        Shop();
        World.Click(Menu.gameObject, "OnclickPVP");
        World.Click(World.Find<LoginController>().gameObject, "OnclickLoginFacebook");
        // Facebook sign-in yields this fixed id at once, before any run time, and the ranking
        // check at the end reuses it.
        Assert.Equal("g00000000000000000001", GameManager.UserID);
        Host.Run(0.2f);
        var enter = World.Find<EnterNamePVP>();
        // A new user's country is taken from the machine's current region.
        Assert.Equal(RegionInfo.CurrentRegion.TwoLetterISORegionName, GameManager.MyCountry);
        // An empty name, a three-letter name and one holding a symbol give notices 9, 8 and 10,
        // leave texhMeshCode empty and log nobody in; two seconds pass between tries.
        foreach (var (text, notice) in new[] { ("", 9), ("abc", 8), ("ab$cd", 10) })
        {
            enter.textIP.Text = text;
            World.Click(enter.gameObject, "OnclickAccept");
            Assert.Equal(notice, World.Notice());
            Assert.Equal("", enter.texhMeshCode.text);
            Host.Run(2);
        }
        Assert.False(GameManager.isLogin);
        string name = Online.NewName();
        enter.textIP.Text = name;
        // The avatar is set before accepting so it is sent along with the created user.
        GameManager.avatar = "https://play.example/avatar/g1";
        World.Click(enter.gameObject, "OnclickAccept");
        Host.Run(0.2f);
        Assert.True(GameManager.isLogin);
        Assert.Equal(name, GameManager.Myname);
        Assert.Equal(Online.Rank("g00000000000000000001"), GameManager.MyRanking);
        Assert.Equal("10", World.Find<BoardPVPController>().textMeshnumberBattle.text);
        Assert.Equal(20, World.Notice());
        // The avatar went with the new user: the ranking's first shows it.
        Online.Post(("ChangeRank", ""), ("userID", "g00000000000000000001"), ("rankCompretitor", "1"));
        Assert.Equal(GameManager.avatar, Online.Get("Top")["Top"][0]["avatar"].Value);
        World.NoErrors();
    }

    static BoardPVPController Board(string id)
    {
        Shop(id, login: true);
        World.Click(Menu.gameObject, "OnclickPVP");
        Host.Run(0.2f);
        return World.Find<BoardPVPController>();
    }

    [Fact]
    public void EnergyIsResetOnlyAtZeroAndFor80Gems()
    {
        string id = CreateOnServer(Online.NewId(), Online.NewName());
        Shop(id, login: true);
        // Run offline, the click can't load the board: notice 5 appears and the shop menu stays.
        World.Offline(() => World.Click(Menu.gameObject, "OnclickPVP"));
        Host.Step();
        Assert.Equal(5, World.Notice());
        Assert.NotNull(World.Find<MenuShopController>());
        var board = Board(id);
        // Energy isn't at zero yet, so the reset is refused with notice 12.
        World.Click(board.gameObject, "OnclickResetTurn");
        Assert.Equal(12, World.Notice());
        Host.Run(2);
        GameManager.numberBattle = 0;
        // At zero energy 79 gems gives notice 7, while 80 opens the confirm box; OK then spends
        // all 80 and restores 10 battles on both the value and its label.
        GameManager.totalGem = 79;
        World.Click(board.gameObject, "OnclickResetTurn");
        Assert.Equal(7, World.Notice());
        GameManager.totalGem = 80;
        World.Click(board.gameObject, "OnclickResetTurn");
        Assert.True(board.Bg_Notifice.activeSelf);
        World.Click(board.gameObject, "OnclickOK");
        Host.Run(0.2f);
        Assert.Equal(0, GameManager.totalGem);
        Assert.Equal(10, GameManager.numberBattle);
        Assert.Equal("10", board.textMeshnumberBattle.text);
        // The answered box's question hides with it.
        Assert.DoesNotContain("textMeshQuestion", World.Log(() => World.Act("look Menu/7")));
        World.NoErrors();
    }

    // A player whose profile reached the server on arrival in Shop, as SaveServerController sends it.
    static (string id, string name) Opponent()
    {
        string name = Online.NewName();
        string id = CreateOnServer(Online.NewId(), name, "FR");
        World.Fresh();
        World.Server();
        GameManager.UserID = id;
        GameManager.isLogin = true;
        GameManager.levelPlayer = 22;
        // Level 22, talent1 slot 0 at 3, one unit and item 5 in use form the profile the
        // matchmaking test reads back after picking this opponent.
        GameManager.levelTalent1[0] = 3;
        GameManager.unitBattle = new[] { 0, -1 };
        World.Boot();
        DataController.ItemBags[5].isUse = 1;
        Host.LoadScene("Shop");
        Host.Step();
        return (id, name);
    }

    [Fact]
    public void FindingOpponentsDownloadsTheirProfilesSpendsEnergyAndAPickStartsTheMatch()
    {
        var (enemyId, enemyName) = Opponent();
        string me = CreateOnServer(Online.NewId(), Online.NewName());
        var board = Board(me);
        // levelTalent2[4] is set after the board opens and before the match, so it is in force
        // when the unit dies below.
        GameManager.levelTalent2[4] = 1;
        World.Click(board.gameObject, "OnclickSelectTaget");
        var select = World.Find<SelectTargetPVPController>();
        // Searching spends one battle: the count falls from 10 to 9 within 2 seconds, and the
        // board's label shows it a step later.
        Assert.True(Host.RunUntil(() => GameManager.numberBattle == 9, 2));
        Host.Step();
        Assert.Equal("9", board.textMeshnumberBattle.text);
        // Of the up to three enemy boards, the visible one with the created opponent's name is
        // chosen, since other server players may fill the rest.
        int index = Enumerable.Range(0, 3).First(i => select.boardEnemy[i].activeSelf && select.boardEnemy[i].GetComponent<SetInfoPlayerAndUnitPVP>().textmeshName.text == enemyName);
        Assert.Equal("LV 22", select.boardEnemy[index].GetComponent<SetInfoPlayerAndUnitPVP>().textmeshLevelPlayer.text);
        // Picking it copies the profile into the enemy fields: name, FR, talent level 3, level 22,
        // the opponent's current server rank and a damage above zero.
        World.Click(select.gameObject, "OnclickGame", index);
        Assert.Equal(enemyName, GameManager.yourNamePVP);
        Assert.Equal("FR", GameManager.yourCountryPVP);
        Assert.Equal(3, GameManager.levelTalent1EnemyPVP[0]);
        Assert.Equal(22, GameManager.levelPlayerEnemy);
        Assert.Equal(Online.Rank(enemyId), GameManager.rankPlayerEnemy);
        Assert.True(GameManager.DamageEnemyPVP > 0);
        Host.Step();
        Assert.Equal("LoadingGamePVP", SceneManager.GetActiveScene().name);
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "GamePVP", 3));
        Host.Step();
        Assert.Single(GameManager.AllUnit);
        // The player's side holds its one unit while the enemy list counts two.
        Assert.Equal(2, GameManager.Enemy.Count);
        Host.Step();
        // The unit falls twice (it revives once): its death heals the hurt hero (talent 2 slot 4).
        var unit = World.Find<UnitPVPController>();
        // A million damage downs the unit, which is back when its collider is enabled again within
        // 5 seconds; the hero then takes 1000 so there is health to regain.
        unit.get_hitEnemy(1000000);
        Assert.True(Host.RunUntil(() => unit.GetComponent<BoxCollider2D>().enabled, 5));
        Pvp.Player.get_hitEnemy(1000, null);
        // ClipRect.x of the health clip serves as the gauge: read before the second kill, a larger
        // value after it shows the heal.
        float hurt = Pvp.Player.clipHealth.ClipRect.x;
        unit.get_hitEnemy(1000000);
        Assert.True(Pvp.Player.clipHealth.ClipRect.x > hurt);
        World.NoErrors();
    }

    // A match against an opponent ranked above the player, the opponent's stats as SetWearPVP leaves them.
    static (string me, string enemy) Match(float hp, float enemyHp)
    {
        string enemy = CreateOnServer(Online.NewId(), Online.NewName());
        string me = CreateOnServer(Online.NewId(), Online.NewName());
        World.Fresh();
        World.Server();
        GameManager.UserID = me;
        GameManager.unitBattle = new[] { -1, -1 };
        // Both sides deal 200, so health alone decides: Match(5000, 500) ends in a win and
        // Match(500, 5000) in a loss, as the tests using it expect.
        GameManager.HpPlayer = hp;
        GameManager.DamagePlayer = 200;
        GameManager.HpEnemyPVP = enemyHp;
        GameManager.DamageEnemyPVP = 200;
        // The opponent's current server rank is stored here, and the win test finds the two ranks
        // swapped afterwards.
        GameManager.rankPlayerEnemy = Online.Rank(enemy);
        GameManager.yourCountryPVP = "FR";
        // The opponent brings a unit at level 10; the player reflects a part of each hit (talent 2 slot 1).
        GameManager.unitBattleEnemyPVP = new[] { 0, -1 };
        GameManager.levelUnitEnemyPVP[0] = 10;
        GameManager.levelTalent2[1] = 1;
        // The last stage has been won.
        GameManager.stage = 60;
        // LoadingShop is loaded before GamePVP, as in every PVP scene setup of this file.
        Host.LoadScene("LoadingShop");
        Host.LoadScene("GamePVP");
        Host.Step();
        return (me, enemy);
    }

    [Fact]
    public void WinningAMatchTakesTheOpponentsBetterRankAndBothHistoriesRecordIt()
    {
        var (me, enemy) = Match(5000, 500);
        int myRank = Online.Rank(me), enemyRank = Online.Rank(enemy);
        // The opponent's unit strikes with its skill at its own level, and the hit is reflected onto it.
        Host.Step();
        var unit = World.Find<UnitPVPEnemyController>();
        var flags = BindingFlags.Instance | BindingFlags.NonPublic;
        // ActiveSkill is private, so it is reached by reflection and fired with a Spine event
        // named skillAttack1.
        var skill = typeof(UnitPVPEnemyController).GetMethod("ActiveSkill", flags);
        skill.Invoke(unit, new object[] { null, 0, new Spine.Event("skillAttack1") });
        // With the unit at level 10 the hit equals damageSkill[0][10 / 2], that is
        // damageSkill[0][5], the amount TextmeshBlood shows.
        Assert.Equal(((int[][])typeof(UnitPVPEnemyController).GetField("damageSkill", flags).GetValue(unit))[0][10 / 2], World.Find<TextmeshBlood>().Blood);
        // The second strike comes at level 40, and the match is then run until isWin, within 20
        // seconds.
        GameManager.levelUnitEnemyPVP[0] = 40;
        skill.Invoke(unit, new object[] { null, 0, new Spine.Event("skillAttack1") });
        Assert.True(Host.RunUntil(() => GameManager.isWin, 20));
        Assert.True(Host.RunUntil(() => World.Find<SystemWinPVPController>() != null, 3));
        Host.Run(0.2f);
        Assert.True(World.Find<SystemWinPVPController>().systemButton.activeSelf);
        // The win swaps ranks on the server: the player holds the opponent's old rank and the
        // opponent the player's.
        Assert.Equal(enemyRank, Online.Rank(me));
        Assert.Equal(myRank, Online.Rank(enemy));
        var history = Online.Get("History&userID=" + enemy)["History"][0]["User"];
        // The opponent's newest history entry records victory 0 for this match.
        Assert.Equal(0, history["victory"].AsInt);
        World.Click(World.Find<SystemWinPVPController>().gameObject, "OnclickHome");
        Host.Step();
        Assert.Equal("LoadingShop", SceneManager.GetActiveScene().name);
        World.NoErrors();
    }

    [Fact]
    public void TheOpponentRegeneratesByItsOwnTalentNotThePlayers()
    {
        World.Fresh();
        World.Server();
        GameManager.unitBattle = new[] { -1, -1 };
        GameManager.HpPlayer = GameManager.HpEnemyPVP = 5000;
        // Only the opponent has talent2 slot 5, and the DestroySomething found below lies with x
        // between 2.5 and 3.5.
        GameManager.levelTalent2EnemyPVP[5] = 1;
        // Giving the opponent the player's skill level lets both dmgSkill[0] values, read by
        // reflection, be compared directly.
        GameManager.levelSkillEnemyPVP[0] = GameManager.levelSkill[0];
        Host.LoadScene("LoadingShop");
        Host.LoadScene("GamePVP");
        Host.Step();
        var heal = World.Find<DestroySomething>();
        Assert.NotNull(heal);
        Assert.InRange(heal.transform.position.x, 2.5f, 3.5f);
        // At the same level the opponent's skill does the player's damage.
        var flags = BindingFlags.Instance | BindingFlags.NonPublic;
        Assert.Equal(((int[])typeof(PlayerPVPController).GetField("dmgSkill", flags).GetValue(Pvp.Player))[0],
            ((int[])typeof(PlayerEnemyPVP).GetField("dmgSkill", flags).GetValue(Pvp.Enemy))[0]);
        World.NoErrors();
    }

    [Fact]
    public void LosingAMatchKeepsTheRankAndIsCounted()
    {
        var (me, enemy) = Match(500, 5000);
        int myRank = Online.Rank(me);
        Assert.True(Host.RunUntil(() => GameManager.isLose, 20));
        Assert.True(Host.RunUntil(() => World.Find<SystemLosePVPController>() != null, 3));
        Host.Run(0.2f);
        // The loss adds 1 to progressMision[17], leaves the rank as it was and adds one history
        // entry.
        Assert.Equal(1, GameManager.progressMision[17]);
        Assert.Equal(myRank, Online.Rank(me));
        Assert.Equal(1, Online.Get("History&userID=" + me)["History"].Count);
        World.NoErrors();
    }

    [Fact]
    public void AResultTheServerAnswersWithAWarningStillShowsItsButtons()
    {
        Match(5000, 500);
        // rankPlayerEnemy is zeroed after the match has loaded, so the result is sent with rank 0;
        // both the win and the loss screen must still show systemButton.
        GameManager.rankPlayerEnemy = 0;
        Assert.True(Host.RunUntil(() => World.Find<SystemWinPVPController>() != null, 20));
        Host.Run(0.2f);
        Assert.True(World.Find<SystemWinPVPController>().systemButton.activeSelf);
        Match(500, 5000);
        GameManager.rankPlayerEnemy = 0;
        Assert.True(Host.RunUntil(() => World.Find<SystemLosePVPController>() != null, 20));
        Host.Run(0.2f);
        Assert.True(World.Find<SystemLosePVPController>().systemButton.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void MoreArmourLetsLessDamageThrough()
    {
        // Lost builds a fresh match with the given armour, hits the player for 1000 and returns
        // 5000 minus the health label; 5001 armour must lose strictly less than 5000.
        float Lost(int armour)
        {
            World.Fresh();
            GameManager.unitBattle = new[] { -1, -1 };
            GameManager.HpPlayer = GameManager.HpEnemyPVP = 5000;
            GameManager.ArmorPlayer = armour;
            Host.LoadScene("LoadingShop");
            Host.LoadScene("GamePVP");
            Host.Step();
            Pvp.Player.get_hitEnemy(1000, null);
            Host.Step();
            // InvariantCulture parses the label with a point as decimal mark whatever the
            // machine's locale.
            return 5000 - float.Parse(Pvp.Player.textMeshHealthProgress.text, CultureInfo.InvariantCulture);
        }
        Assert.True(Lost(5001) < Lost(5000));
        World.NoErrors();
    }

    [Fact]
    public void TheRankingShowsTheTopAndItsRewardIsReceivedOnce()
    {
        string name = Online.NewName();
        string id = CreateOnServer(Online.NewId(), name);
        // The player beats the first of the ranking and takes rank 1, whose reward is 100 gems.
        Online.Post(("ChangeRank", ""), ("userID", id), ("rankCompretitor", "1"));
        var board = Board(id);
        World.Click(board.gameObject, "OnclickRank");
        Host.Run(0.5f);
        var ranking = World.Find<RankingPVPController>();
        // At rank 1 the board lists the user's name first with a reward of 100; receiving it adds
        // 100 gems and hides the button, and a second tap is refused.
        Assert.Equal(name, ranking.textMeshnameTop[0].text);
        Assert.Equal("100", ranking.textMeshDiamon.text);
        World.Click(ranking.gameObject, "OnclickReceiveBonusRank");
        Host.Run(0.2f);
        Assert.Equal(100, GameManager.totalGem);
        Assert.False(ranking.btnReceive.activeSelf);
        Assert.NotNull(Program.Tap(ranking.gameObject, "OnclickReceiveBonusRank"));
        World.NoErrors();
    }

    [Fact]
    public void TheHistoryListsTheMatchesOrSaysThereIsNone()
    {
        string enemy = CreateOnServer(Online.NewId(), Online.NewName(), "FR");
        string id = CreateOnServer(Online.NewId(), Online.NewName());
        var board = Board(id);
        World.Click(board.gameObject, "OnclickHistory");
        Host.Run(0.2f);
        var empty = World.Find<HistoryPVPController>();
        // With no matches the board raises notice 20 and hides its first row.
        Assert.Equal(20, World.Notice());
        Assert.False(empty.HistoryBoard[0].activeSelf);
        // A LoseMatch post adds one record; after closing and reopening, only row 0 shows, marked
        // lose, with the opponent's FR flag.
        Online.Post(("LoseMatch", ""), ("userID", id), ("rankCompretitor", Online.Rank(enemy).ToString()));
        World.Click(empty.gameObject, "OnclickClose");
        Host.Run(2);
        World.Click(board.gameObject, "OnclickHistory");
        Host.Run(0.2f);
        var history = World.Find<HistoryPVPController>();
        Assert.True(history.HistoryBoard[0].activeSelf);
        Assert.False(history.HistoryBoard[1].activeSelf);
        Assert.Equal("PvPRecord_Lose", history.spriteWin[0].spriteName);
        Assert.Equal("Flag_FR", history.Flag[0].GetComponent<FlagPVPController>().spriteFlag.spriteName);
        // The board has 10 rows: the server answers the latest 10 matches.
        for (int i = 0; i < 10; i++) Online.Post(("ChangeRank", ""), ("userID", id), ("rankCompretitor", Online.Rank(enemy).ToString()));
        World.Click(history.gameObject, "OnclickClose");
        Host.Run(2);
        World.Click(board.gameObject, "OnclickHistory");
        Host.Run(0.2f);
        // After ten ChangeRank posts the newest record heads the list and is marked win.
        Assert.Equal("PvPRecord_Win", World.Find<HistoryPVPController>().spriteWin[0].spriteName);
        World.NoErrors();
    }
}
