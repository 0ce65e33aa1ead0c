// The PVP popups and the GamePVP scene as the editor would hold them, and the server's side of a test.
using System;
using UnityEngine;
using SimpleJSON;

public static class Pvp
{
    public static PlayerPVPController Player;
    public static PlayerEnemyPVP Enemy;

    // A request to the server stand-in, as the game sends it.
    public static JSONNode Post(params (string field, string value)[] fields)
    {
        World.Server();
        var form = new WWWForm();
        foreach (var (field, value) in fields) form.AddField(field, value);
        return JSON.Parse(new WWW("http://game-server.example/UserLogin.php", form).text);
    }

    public static JSONNode Get(string query)
    {
        World.Server();
        return JSON.Parse(new WWW("http://game-server.example/UserLogin.php?" + query).text);
    }

    public static string NewId() { return "p" + Guid.NewGuid().ToString("N"); }

    // A new player name of 4-10 letters, free on the server.
    public static string NewName() { return "P" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('0', 'a').Replace('1', 'b'); }

    public static int Rank(string id) { return Get("GetUser&userID=" + id)["UserData"][0]["rank"].AsInt; }

    public static void Register()
    {
        World.Server();
        Host.Prefab("Menu/systemLogin", () =>
        {
            var save = Scenes.Add<DotaSave>("systemLogin");
            save.gameObject.AddComponent<LoginController>()._saveServerController = save;
            return save.gameObject;
        });
        Host.Prefab("Menu/name", () =>
        {
            var name = Scenes.Add<EnterNamePVP>("name");
            name.textIP.inputLabel = name.texhMeshCode;
            return name.gameObject;
        });
        Host.Prefab("Menu/7", () =>
        {
            var board = Scenes.Add<BoardPVPController>("BoardPVP", 8, ("UnitSelected", 2), ("SkillSelected", 2));
            board.slotUnit.gameObject.AddComponent<BoxCollider>();
            board.slotSkill.gameObject.AddComponent<BoxCollider>();
            board.Bg_Notifice.SetActive(false);
            return board.gameObject;
        });
        Host.Prefab("Menu/SelectTargetPVP", () =>
        {
            var select = Scenes.Add<SelectTargetPVPController>("SelectTargetPVP", 3);
            foreach (var card in select.boardEnemy)
            {
                var info = Host.Blank(card.AddComponent<SetInfoPlayerAndUnitPVP>());
                foreach (var s in new[] { info.skePlayer, info.skeUnit1, info.skeUnit2 }) s.gameObject.AddComponent<SkeletonAnimation>();
                Prefabs.Flag(info.Flag);
                card.SetActive(false);
            }
            return select.gameObject;
        });
        Host.Prefab("Menu/RankingPVP", () =>
        {
            var ranking = Scenes.Add<RankingPVPController>("RankingPVP", 20);
            foreach (var flag in ranking.Flag) Prefabs.Flag(flag);
            Prefabs.Flag(ranking.myFlag);
            return ranking.gameObject;
        });
        Host.Prefab("Menu/HistoryPVP", () =>
        {
            var history = Scenes.Add<HistoryPVPController>("HistoryPVP", 10);
            foreach (var flag in history.Flag) Prefabs.Flag(flag);
            foreach (var rank in history.spriteRank) rank.AddComponent<tk2dSprite>();
            foreach (var row in history.HistoryBoard) row.SetActive(false);
            return history.gameObject;
        });
        foreach (var path in new[] { "GamePlay/SystemWinPVP", "GamePlay/SystemLosePVP" })
        {
            bool win = path.EndsWith("WinPVP");
            Host.Prefab(path, () =>
            {
                var popup = win ? (MonoBehaviour)Scenes.Add<SystemWinPVPController>(path, 3) : Scenes.Add<SystemLosePVPController>(path, 3);
                foreach (var flag in new[] { "MyFlag", "FlagEnemy" }) Prefabs.Flag((GameObject)popup.GetType().GetField(flag).GetValue(popup));
                ((GameObject)popup.GetType().GetField("systemButton").GetValue(popup)).SetActive(false);
                return popup.gameObject;
            });
        }
        for (int i = 0; i < 8; i++)
        {
            int t = i;
            Host.Prefab("UnitPVP/" + t, () => Unit<UnitPVPController>("UnitPVP", t));
            Host.Prefab("UnitPVPEnemy/" + t, () => Unit<UnitPVPEnemyController>("UnitPVPEnemy", t));
        }
        Host.Scene("LoadingGamePVP", () => Scenes.Add<LoadingGamePlayController>("LoadingGamePVP", 4).typeLoading = 1);
        Host.Scene("GamePVP", Scene);
    }

    static GameObject Unit<T>(string side, int type) where T : MonoBehaviour
    {
        var unit = Battle.Body<T>(side + type, side, side, 0);
        var f = typeof(T);
        f.GetField("typeOfUnit").SetValue(unit, type);
        f.GetField("damageofUnit").SetValue(unit, 50);
        f.GetField("healthMaxUnit").SetValue(unit, 500f);
        ((Transform)f.GetField("attack").GetValue(unit)).localPosition = new Vector3(side == "UnitPVP" ? 0.5f : -0.5f, 0.5f, 0);
        unit.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Battle.Art(("attack", 0.6f, new[] { "attack" }));
        return unit.gameObject;
    }

    static T Hero<T>(string tag, float x, float attackX) where T : MonoBehaviour
    {
        var hero = Battle.Body<T>(tag, tag, tag, x);
        hero.gameObject.AddComponent<Rigidbody2D>();
        ((Transform)typeof(T).GetField("attack").GetValue(hero)).localPosition = new Vector3(attackX, 0.5f, 0);
        var skeleton = new GameObject("Skeleton").AddComponent<SkeletonAnimation>();
        skeleton.transform.parent = hero.transform;
        skeleton.skeletonDataAsset = Battle.Art(("attack", 0.6f, new[] { "attack1" }));
        return hero;
    }

    static void Scene()
    {
        Scenes.Anchor("pointMidR");
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var cmr = camera.AddComponent<CameraPVPController>();
        var ui = Scenes.Add<UIPVPController>("UIPVP");
        Player = Hero<PlayerPVPController>("PlayerPVP", -3, 0.5f);
        foreach (var icon in Player.iconSkill) icon.AddComponent<tk2dSprite>();
        foreach (var mask in Player.layerMaskBlack) mask.AddComponent<tk2dClippedSprite>();
        Player._UIPVP = ui;
        Player.CMR = cmr;
        Enemy = Hero<PlayerEnemyPVP>("PlayerPVPEnemy", 3, -0.5f);
        Enemy._UIPVP = ui;
        Enemy.CMR = cmr;
        ui.playerEnemy = Enemy.gameObject;
        Enemy._Player = Player.gameObject;
        Player._Player = Enemy.gameObject;
    }
}
