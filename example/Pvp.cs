// The PVP popups and the GamePVP scene as the editor would hold them.
using UnityEngine;

public static class Pvp
{
    /// <summary>
    /// Set each time the GamePVP scene is built and replaced on the next build, so they point at
    /// the heroes of the latest match.
    /// </summary>
    public static PlayerPVPController Player;
    public static PlayerEnemyPVP Enemy;

    public static void Register()
    {
        Host.Prefab("Menu/systemLogin", () =>
        {
            var save = Scenes.Add<DotaSave>("Menu/systemLogin");
            // The login controller works through the DotaSave component on its own object.
            save.gameObject.AddComponent<LoginController>()._saveServerController = save;
            return save.gameObject;
        });
        Host.Prefab("Menu/name", () =>
        {
            var name = Scenes.Add<EnterNamePVP>("Menu/name");
            // The name input writes its text into the texhMeshCode mesh.
            name.textIP.inputLabel = name.texhMeshCode;
            return name.gameObject;
        });
        Host.Prefab("Menu/7", () =>
        {
            var board = Scenes.Add<BoardPVPController>("Menu/7", 8, ("UnitSelected", 2), ("SkillSelected", 2));
            // Parenting under Bg_Notifice makes the question text show and hide with the notice
            // box.
            board.textMeshQuestion.transform.parent = board.Bg_Notifice.transform;
            return Prefabs.Loadout(board, board.boxUnit, board.boxSkill, board.UnitSelected, board.SkillSelected, board.slotUnit, board.slotSkill, board.Bg_Notifice);
        });
        Host.Prefab("Menu/SelectTargetPVP", () =>
        {
            var select = Scenes.Add<SelectTargetPVPController>("Menu/SelectTargetPVP", 3);
            foreach (var card in select.boardEnemy)
            {
                var info = Host.Blank(card.AddComponent<SetInfoPlayerAndUnitPVP>());
                foreach (var s in new[] { info.skePlayer, info.skeUnit1, info.skeUnit2 }) s.gameObject.AddComponent<SkeletonAnimation>();
                Prefabs.Flag(info.Flag);
                card.SetActive(false);
            }
            // Card i calls OnclickGame with i, from 0 to 2, so boardEnemy needs at least three
            // entries.
            for (int i = 0; i < 3; i++) Scenes.Button(select.boardEnemy[i], select.gameObject, "OnclickGame", i);
            return select.gameObject;
        });
        Host.Prefab("Menu/RankingPVP", () =>
        {
            var ranking = Scenes.Add<RankingPVPController>("Menu/RankingPVP", 20);
            foreach (var flag in ranking.Flag) Prefabs.Flag(flag);
            Prefabs.Flag(ranking.myFlag);
            Scenes.Button(ranking.btnReceive, ranking.gameObject, "OnclickReceiveBonusRank");
            return ranking.gameObject;
        });
        Host.Prefab("Menu/HistoryPVP", () =>
        {
            var history = Scenes.Add<HistoryPVPController>("Menu/HistoryPVP", 10);
            foreach (var flag in history.Flag) Prefabs.Flag(flag);
            foreach (var rank in history.spriteRank) rank.AddComponent<tk2dSprite>();
            foreach (var row in history.HistoryBoard) row.SetActive(false);
            return history.gameObject;
        });
        foreach (var path in new[] { "GamePlay/SystemWinPVP", "GamePlay/SystemLosePVP" })
        {
            // Each pass of the loop captures its own path and win, so the two builders stay apart.
            bool win = path.EndsWith("WinPVP");
            Host.Prefab(path, () =>
            {
                var popup = win ? (MonoBehaviour)Scenes.Add<SystemWinPVPController>(path, 3) : Scenes.Add<SystemLosePVPController>(path, 3);
                // The win and lose controllers are read by field name, so both must declare public
                // MyFlag, FlagEnemy and systemButton fields. Without one, GetField gives null and
                // the GetValue call throws.
                foreach (var flag in new[] { "MyFlag", "FlagEnemy" }) Prefabs.Flag((GameObject)popup.GetType().GetField(flag).GetValue(popup));
                // The Home button shows once the match is saved.
                var home = (GameObject)popup.GetType().GetField("systemButton").GetValue(popup);
                Scenes.Buttons(home, popup.gameObject, "OnclickHome");
                home.SetActive(false);
                return popup.gameObject;
            });
        }
        Host.Scene("GamePVP", Scene);
    }

    static void Scene()
    {
        Scenes.Anchor("pointMidR");
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var cmr = camera.AddComponent<CameraPVPController>();
        var ui = Scenes.Add<UIPVPController>("UIPVP");
        Player = Battle.Hero<PlayerPVPController>("PlayerPVP", -3, 0.5f);
        Player._UIPVP = ui;
        Player.CMR = cmr;
        Enemy = Battle.Hero<PlayerEnemyPVP>("PlayerPVPEnemy", 3, -0.5f);
        Enemy._UIPVP = ui;
        Enemy.CMR = cmr;
        // Both heroes exist before these links are made, and each one's _Player is the other hero.
        ui.playerEnemy = Enemy.gameObject;
        Enemy._Player = Player.gameObject;
        Player._Player = Enemy.gameObject;
    }
}
