// The GamePlay scene and its prefabs as the editor would hold them: the game's classes, colliders, tags,
// layers, and skeleton placeholders filled with the animation events the code listens for.
using UnityEngine;

public static class Battle
{
    public static PlayerController Player;
    public static UIGamePlayController UI;
    public static MonsterHouseController Fort;
    public static MyHouseController House;
    public static InstanceEnemy Spawner;
    public static UnitCardController[] Cards;

    // Skeleton art: per animation its length and its events, spread evenly over it.
    public static SkeletonDataAsset Art(params (string animation, float length, string[] events)[] extra)
    {
        var art = new SkeletonDataAsset().Add("idle", 1).Add("run", 1).Add("dead", 0.5f).Add("dead2", 0.5f).Add("dead3", 0.5f).Add("shengli", 1);
        foreach (var (animation, length, events) in extra)
        {
            var times = new (string, float)[events.Length];
            for (int i = 0; i < events.Length; i++) times[i] = (events[i], length * (i + 1) / (events.Length + 1));
            art.Add(animation, length, times);
        }
        return art;
    }

    // Enemies, units and the pig: an attack, a skill and three numbered skills, a birth.
    public static SkeletonDataAsset Fighter()
    {
        return Art(("attack", 0.6f, new[] { "attack" }), ("skill", 0.8f, new[] { "skillAttack" }), ("skill1", 1, new[] { "skillAttack1" }),
            ("skill2", 1, new[] { "skillAttack2" }), ("skill3", 1, new[] { "skillAttack3" }), ("skill1_2", 1, new string[0]),
            ("skill1_3", 1, new string[0]), ("fuhuo", 0.5f, new string[0]), ("birth", 0.5f, new string[0]));
    }

    // The heroes: the combo, the hero attacks and the eight skills (PlayerController.nameSkill) with their events.
    public static SkeletonDataAsset HeroArt()
    {
        return Art(("attack", 0.6f, new[] { "attack1", "attack2", "attack3" }), ("attackPanda", 0.6f, new[] { "attackPanda" }),
            ("attackUltraMan", 0.6f, new[] { "attackUltraMan" }), ("attackIronMan", 0.6f, new[] { "attackIronMan" }),
            ("qianchuanci", 0.5f, new[] { "attackForward" }), ("houshan", 0.5f, new string[0]), ("houtui", 1, new string[0]),
            ("xuanfengzhan", 0.3f, new[] { "skillAttackWhirlWind" }), ("fengshen", 1, new[] { "skillAttackMirrorMaster" }),
            ("tujingjisha", 1, new[] { "skillAttackRushKill", "skillAttackRushKillEnd" }), ("huixuetuteng", 1, new[] { "skillAttackHpTotem" }),
            ("sanlianzhan", 1, new[] { "skillAttackGENJYURO" }), ("bengshan", 1, new[] { "skillAttackHillMash1", "skillAttackHillMash2", "skillAttackHillMash3" }),
            ("shihunfengmozhan", 1, new[] { "skillAttackSoulSwallow1", "skillAttackSoulSwallow3" }),
            ("huanglongzhan", 1, new[] { "skillAttackHayCutter1", "skillAttackHayCutter2" }));
    }

    public static T Body<T>(string name, string tag, string layer, float x) where T : MonoBehaviour
    {
        var c = Scenes.Add<T>(name, 3);
        c.tag = tag;
        c.gameObject.layer = LayerMask.NameToLayer(layer);
        c.gameObject.AddComponent<BoxCollider2D>().offset = new Vector2(0, 1);
        c.transform.position = new Vector3(x, -1.8f, 0);
        return c;
    }

    // A child object playing the art, for a body or a card whose code reads the skeleton below it.
    public static void Skeleton(Transform owner, SkeletonDataAsset art)
    {
        var skeleton = new GameObject("Skeleton").AddComponent<SkeletonAnimation>();
        skeleton.transform.parent = owner;
        skeleton.skeletonDataAsset = art;
    }

    // A hero: its body, the point its attack ray starts from, a child skeleton with the hero's art, and the player's two skill
    // buttons (an icon hidden when no skill is picked, its collider off during the cooldown) with their dark overlays.
    public static T Hero<T>(string tag, float x, float attackX) where T : MonoBehaviour
    {
        var hero = Body<T>(tag, tag, tag, x);
        hero.gameObject.AddComponent<Rigidbody2D>();
        ((Transform)typeof(T).GetField("attack").GetValue(hero)).localPosition = new Vector3(attackX, 0.5f, 0);
        Skeleton(hero.transform, HeroArt());
        var icons = (GameObject[])typeof(T).GetField("iconSkill")?.GetValue(hero);
        var boxes = (BoxCollider[])typeof(T).GetField("Boxskill")?.GetValue(hero);
        var masks = (GameObject[])typeof(T).GetField("layerMaskBlack")?.GetValue(hero);
        for (int i = 0; icons != null && i < 2; i++)
        {
            icons[i].AddComponent<tk2dSprite>();
            masks[i].AddComponent<tk2dClippedSprite>();
            boxes[i] = Scenes.Button(icons[i], hero.gameObject, "OnclickSkill" + (i + 1)).GetComponent<BoxCollider>();
        }
        return hero;
    }

    static GameObject Enemy(string path, int type)
    {
        var e = Body<EnemyController>(path, type < 12 || type >= 27 ? "Enemy" : "Boss", "Enemy", 0);
        e.typeOfEnemy = type;
        // Types that shoot on their attack event (EnemyController.ActiveSkill) reach further than the rest.
        e.distanceAttack = System.Array.IndexOf(new[] { 2, 3, 6, 7, 14, 17, 19, 22, 26, 27, 30, 31, 34, 35 }, type) >= 0 ? 4 : 0.8f;
        e.attack.localPosition = new Vector3(-0.5f, 0.5f, 0);
        e.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Fighter();
        return e.gameObject;
    }

    public static GameObject Unit<T>(string path, string side, int type) where T : MonoBehaviour
    {
        var unit = Body<T>(path, side, side, 0);
        var f = typeof(T);
        f.GetField("typeOfUnit").SetValue(unit, type);
        f.GetField("damageofUnit").SetValue(unit, 50);
        f.GetField("healthMaxUnit").SetValue(unit, 500f);
        ((Transform)f.GetField("attack").GetValue(unit)).localPosition = new Vector3(side == "UnitPVPEnemy" ? -0.5f : 0.5f, 0.5f, 0);
        unit.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Fighter();
        return unit.gameObject;
    }

    // A projectile: the game's BulletController on a trigger that its Rigidbody2D moves.
    static GameObject Bullet(string path)
    {
        var b = Prefabs.Shot(path);
        b.AddComponent<BulletController>();
        b.layer = LayerMask.NameToLayer("Bullet");
        b.AddComponent<BoxCollider2D>().isTrigger = true;
        return b;
    }

    // An effect played by a sprite animation whose clip carries one event.
    static T Animated<T>(string path, string clip) where T : MonoBehaviour
    {
        var c = Scenes.Add<T>(path);
        var anim = c.gameObject.AddComponent<tk2dSpriteAnimator>();
        anim.DefaultClip = new tk2dSpriteAnimationClip { name = clip, duration = 1, eventTimes = new[] { 0.5f } };
        typeof(T).GetField("anim").SetValue(c, anim);
        return c;
    }

    public static void Register()
    {
        for (int type = 0; type < 40; type++)
        {
            int t = type;
            Host.Prefab("Enemy/" + t, () => Enemy("Enemy/" + t, t));
        }
        // The copies bosses 14 and 15 turn into (EnemyController.UpBear, UpDemon).
        Host.Prefab("Enemy/Bear", () => Enemy("Enemy/Bear", 25));
        Host.Prefab("Enemy/Demon", () => Enemy("Enemy/Demon", 26));
        // Units 0-7 from the cards, then the Bear (8) and Demon (9) they turn into and the hero's mirror clone (10).
        string[] units = { "0", "1", "2", "3", "4", "5", "6", "7", "Bear", "Demon", "Clone" };
        for (int type = 0; type < units.Length; type++)
        {
            int t = type;
            Host.Prefab("Unit/" + units[t], () => Unit<UnitController>("Unit/" + units[t], "Unit", t));
            Host.Prefab("UnitPVP/" + units[t], () => Unit<UnitPVPController>("UnitPVP/" + units[t], "UnitPVP", t));
            Host.Prefab("UnitPVPEnemy/" + units[t], () => Unit<UnitPVPEnemyController>("UnitPVPEnemy/" + units[t], "UnitPVPEnemy", t));
        }
        Host.Prefab("Unit/pig", () =>
        {
            var pig = Body<PigController>("Unit/pig", "Pig", "Enemy", 0);
            pig.SkeletonPig = pig.gameObject.AddComponent<SkeletonAnimation>();
            pig.SkeletonPig.skeletonDataAsset = Fighter();
            return pig.gameObject;
        });
        foreach (var name in new[] { "bullet1", "bullet2", "bullet3", "bullet4", "Bow", "BowSkill", "bullet1E", "bullet2E", "bullet3E", "bullet4E",
            "BowE", "BowSkillE", "arrowEnemy", "bullet1Enemy", "bullet2Enemy", "bullet3Enemy", "bullet4Enemy", "bullet1Boss", "bullet2Boss",
            "bullet3Boss", "bullet4Boss", "bullet5Boss", "bulletTower", "bulletTowerEnemy", "skill6YU", "skill6YUEnemy" })
            Host.Prefab("GamePlay/" + name, () => Bullet("GamePlay/" + name));
        for (int type = 0; type < 2; type++)
        {
            int t = type;
            string path = t == 0 ? "GamePlay/Skill2Thrall" : "GamePlay/Skill2ThrallEnemy";
            Host.Prefab(path, () =>
            {
                var tower = Scenes.Add<Skill2Thrall>(path, 3);
                tower.typeOfTower = t;
                tower.DamageBuff = 100;
                return tower.gameObject;
            });
        }
        Prefabs.Empty("GamePlay/Skill2Fu", "GamePlay/EffGuldan", "GamePlay/EffLich", "GamePlay/Ruoi",
            "GamePlay/Map1", "GamePlay/Map2", "GamePlay/Map3", "GamePlay/Map4", "GamePlay/Map5", "GamePlay/Map6");
        Host.Prefab("GamePlay/Shield", () =>
        {
            var shield = new GameObject("GamePlay/Shield") { layer = LayerMask.NameToLayer("Shield") };
            shield.AddComponent<BoxCollider2D>().offset = new Vector2(0, 1);
            return shield;
        });
        // The escorted cart: on the friendly layer, which enemies' rays see and the hero's and units' skip.
        Host.Prefab("GamePlay/Prison", () => Body<PrisonController>("GamePlay/Prison", "Prison", "Unit", 0).gameObject);
        Prefabs.Add<EggController>("GamePlay/Egg");
        Host.Prefab("GamePlay/EffPhut", () => Animated<EffFireBird>("GamePlay/EffPhut", "EffPhut").gameObject);
        foreach (var trap in new[] { "Trap", "EffNM" })
            Host.Prefab("GamePlay/" + trap, () =>
            {
                var t = Animated<TrapController>("GamePlay/" + trap, trap);
                var box = t.gameObject.AddComponent<BoxCollider2D>();
                box.isTrigger = true;
                box.enabled = false;
                t.gameObject.AddComponent<Rigidbody2D>();
                return t.gameObject;
            });
        Host.Prefab("GamePlay/SystemWin", () =>
        {
            var w = Scenes.Add<SystemWinControler>("GamePlay/SystemWin", 3);
            w.ManhGhep.AddComponent<tk2dSprite>();
            return w.gameObject;
        });
        Prefabs.Add<SystemWinEndlessController>("GamePlay/SystemWinEndless");
        Prefabs.Add<SystemLoseController>("GamePlay/SystemLose");
        Prefabs.Add<SystemPauseController>("GamePlay/SystemPause");
        Host.Scene("GamePlay", Scene);
    }

    static void Scene()
    {
        Scenes.Anchor("pointMidR");
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraFollow>();
        UI = Scenes.Add<UIGamePlayController>("UIGamePlay");
        UI.tag = "UIGamePlay";
        Spawner = Scenes.Add<InstanceEnemy>("InstanceEnemy");
        Spawner.pointInstance.position = new Vector3(6, -1.8f, 0);
        Spawner.pointPrison.position = new Vector3(26, -1.8f, 0);
        Spawner._UIGamePlay = UI;
        House = Body<MyHouseController>("MyHouse", "MyHouse", "MyHouse", -6);
        House._UIGamePlay = UI.gameObject;
        Fort = Body<MonsterHouseController>("MonsterHouse", "MonsterHouse", "MonsterHouse", 30);
        Fort._UIGamePlay = UI.gameObject;
        Fort.Box.SetActive(false);
        Player = Hero<PlayerController>("Player", 0, 0.5f);
        Player._UIGamePlay = UI;
        Player._Instance = Spawner;
        Player.CMR = follow;
        Player._MonsterHouse = Fort.gameObject;
        follow.Player = Player.gameObject;
        UI._InstanceEnemy = Spawner;
        UI.MyHouse = House;
        UI._Player = Player;
        Scenes.Box(UI.Question, UI.gameObject, "OnclickOK", "OnclickNO");
        var ultimate = Scenes.Add<UltimateController>("Ultimate");
        var bg = Host.Blank(ultimate.BGUltimate.AddComponent<BGUltimateController>());
        bg._Player = Player;
        bg.ultimate = ultimate;
        // The slash trail: a trigger that the player's finger moves during the ultimate.
        bg.trail = Scenes.Add<TrailController>("Trail");
        bg.trail.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        bg.trail.gameObject.AddComponent<Rigidbody2D>();
        bg.trail.transform.position = new Vector3(0, 5, 0);
        ultimate.BGUltimate.SetActive(false);
        // FIRE shows when the meter is full.
        Scenes.Button(ultimate.FIRE, Player.gameObject, "OnclickUltimate");
        ultimate.FIRE.SetActive(false);
        Player.ultimate = ultimate;
        // The attack button, touched (BtnAttackController) or tapped; auto mode hides it (Player.Atk).
        var attack = Scenes.Add<BtnAttackController>("BtnAttack");
        attack.Player = Player;
        Player.Atk = Scenes.Button(attack.gameObject, Player.gameObject, "OnclickAttack").gameObject;
        // The move buttons sit on the screen (children of the camera): right dashes right (type 0), left dashes left.
        Player.boxMove = new BoxCollider[2];
        for (int i = 0; i < 2; i++)
        {
            var move = Scenes.Add<BtnMoveController>(i == 0 ? "BtnRight" : "BtnLeft");
            move.Player = Player.gameObject;
            move.typeOfBtn = i;
            move.tag = i == 0 ? "Right" : "Left";
            Player.boxMove[i] = move.gameObject.AddComponent<BoxCollider>();
            move.transform.parent = camera.transform;
            move.transform.localPosition = new Vector3(i == 0 ? 5 : -5, 3, 10);
        }
        Cards = new UnitCardController[2];
        for (int i = 0; i < 2; i++)
        {
            Cards[i] = Scenes.Add<UnitCardController>("Card" + i);
            Cards[i].typeOfCard = i;
            Cards[i].posPlayer = Player.transform;
            Cards[i].Layermask.AddComponent<tk2dClippedSprite>();
            Scenes.Button(Cards[i].gameObject, Cards[i].gameObject, "OnclickCard");
        }
    }
}
