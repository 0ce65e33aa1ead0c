// The GamePlay scene and its prefabs as the editor would hold them: the game's classes, colliders, tags,
// layers, and skeleton placeholders filled with the animation events the code listens for.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public static class Battle
{
    public static PlayerController Player;
    public static UIGamePlayController UI;
    public static MonsterHouseController Fort;
    public static MyHouseController House;
    public static InstanceEnemy Spawner;
    public static UnitCardController[] Cards;

    public static SkeletonDataAsset Art(params (string animation, float length, string[] events)[] extra)
    {
        var art = new SkeletonDataAsset().Add("idle", 1).Add("run", 1).Add("dead", 0.5f).Add("dead2", 0.5f).Add("dead3", 0.5f).Add("shengli", 1);
        foreach (var (animation, length, events) in extra)
        {
            var times = new (string, float)[events.Length];
            for (int i = 0; i < events.Length; i++) times[i] = (events[i], length / 2);
            art.Add(animation, length, times);
        }
        return art;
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

    public static void Register()
    {
        for (int type = 0; type < 40; type++)
        {
            int t = type;
            Host.Prefab("Enemy/" + t, () =>
            {
                var e = Body<EnemyController>("Enemy" + t, t < 12 || t >= 27 ? "Enemy" : "Boss", "Enemy", 0);
                e.typeOfEnemy = t;
                e.distanceAttack = 0.5f;
                e.attack.localPosition = new Vector3(-0.5f, 0.5f, 0);
                e.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Art(("attack", 0.6f, new[] { "attack" }));
                return e.gameObject;
            });
        }
        for (int type = 0; type < 8; type++)
        {
            int t = type;
            Host.Prefab("Unit/" + t, () =>
            {
                var u = Body<UnitController>("Unit" + t, "Unit", "Unit", 0);
                u.typeOfUnit = t;
                u.damageofUnit = 50;
                u.healthMaxUnit = 500;
                u.attack.localPosition = new Vector3(0.5f, 0.5f, 0);
                u.gameObject.AddComponent<SkeletonAnimation>().skeletonDataAsset = Art(("attack", 0.6f, new[] { "attack" }));
                return u.gameObject;
            });
        }
        Host.Prefab("GamePlay/bullet1", () =>
        {
            var b = Scenes.Add<BulletController>("bullet1");
            b.gameObject.layer = LayerMask.NameToLayer("Bullet");
            b.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            b.gameObject.AddComponent<Rigidbody2D>();
            return b.gameObject;
        });
        Host.Prefab("GamePlay/SystemWin", () =>
        {
            var w = Scenes.Add<SystemWinControler>("SystemWin", 3);
            w.ManhGhep.AddComponent<tk2dSprite>();
            return w.gameObject;
        });
        Host.Prefab("GamePlay/SystemWinEndless", () => Scenes.Add<SystemWinEndlessController>("SystemWinEndless").gameObject);
        Host.Prefab("GamePlay/SystemLose", () => Scenes.Add<SystemLoseController>("SystemLose").gameObject);
        Host.Prefab("GamePlay/SystemPause", () => Scenes.Add<SystemPauseController>("SystemPause").gameObject);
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
        Spawner._UIGamePlay = UI;
        House = Body<MyHouseController>("MyHouse", "MyHouse", "MyHouse", -6);
        House._UIGamePlay = UI.gameObject;
        Fort = Body<MonsterHouseController>("MonsterHouse", "MonsterHouse", "MonsterHouse", 30);
        Fort._UIGamePlay = UI.gameObject;
        Fort.Box.SetActive(false);
        Player = Body<PlayerController>("Player", "Player", "Player", 0);
        Player.gameObject.AddComponent<Rigidbody2D>();
        Player.attack.localPosition = new Vector3(0.5f, 0.5f, 0);
        foreach (var icon in Player.iconSkill) icon.AddComponent<tk2dSprite>();
        foreach (var mask in Player.layerMaskBlack) mask.AddComponent<tk2dClippedSprite>();
        var skeleton = new GameObject("Skeleton").AddComponent<SkeletonAnimation>();
        skeleton.transform.parent = Player.transform;
        skeleton.skeletonDataAsset = Art(("attack", 0.6f, new[] { "attack1" }));
        Player._UIGamePlay = UI;
        Player._Instance = Spawner;
        Player.CMR = follow;
        Player._MonsterHouse = Fort.gameObject;
        follow.Player = Player.gameObject;
        UI._InstanceEnemy = Spawner;
        UI.MyHouse = House;
        UI._Player = Player;
        UI.Question.SetActive(false);
        var ultimate = Scenes.Add<UltimateController>("Ultimate");
        var bg = Host.Blank(ultimate.BGUltimate.AddComponent<BGUltimateController>());
        bg._Player = Player;
        bg.ultimate = ultimate;
        bg.trail = Scenes.Add<TrailController>("Trail");
        ultimate.BGUltimate.SetActive(false);
        ultimate.FIRE.SetActive(false);
        Player.ultimate = ultimate;
        Scenes.Add<BtnAttackController>("BtnAttack").Player = Player;
        var right = Scenes.Add<BtnMoveController>("BtnRight");
        right.Player = Player.gameObject;
        right.tag = "Right";
        right.gameObject.AddComponent<BoxCollider>();
        right.transform.position = new Vector3(5, 3, 0);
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

    // A battle of the stage as the Shop leaves it: the hero's stats computed, the tutorial done.
    public static void Start(int stage, bool endless = false)
    {
        World.Fresh();
        Register();
        GameManager.Tutorial = 10;
        GameManager.isEndless = endless;
        if (endless) GameManager.stageEndless = stage; else GameManager.stage = stage;
        GameManager.HpPlayer = 2497;
        GameManager.DamagePlayer = 66;
        GameManager.ArmorPlayer = 100;
        GameManager.ICDPlayer = 200;
        Host.LoadScene("LoadingShop");
        Host.LoadScene("GamePlay");
        Host.Step();
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
    }
}
