// Unity's part for the scenes: what the editor put in each scene, built with the game's classes.
using System;
using UnityEngine;

public static class Scenes
{
    // A new object holding the component, its inspector fields filled with blank art and child objects.
    public static T Add<T>(string name, int length = 8, params (string field, int length)[] lengths) where T : MonoBehaviour
    {
        T component = null;
        Host.Build(() => component = Host.Blank(new GameObject(name).AddComponent<T>(), length, lengths));
        return component;
    }

    // A button: a collider and a tk2dUIItem that sends its click by name to the target.
    public static tk2dUIItem Button(GameObject go, GameObject target, string method, int index = -1)
    {
        if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
        var item = go.AddComponent<tk2dUIItem>();
        item.sendMessageTarget = target;
        item.SendMessageOnClickMethodName = method;
        if (index >= 0) go.AddComponent<IndexController>().index = index;
        return item;
    }

    // The buttons of a box the game shows and hides: a child for each method, named by it.
    public static void Buttons(GameObject box, GameObject target, params string[] methods)
    {
        foreach (var method in methods)
        {
            var go = new GameObject(method);
            go.transform.parent = box.transform;
            Button(go, target, method);
        }
    }

    // A confirm box or question the game shows over its popup, hidden until then: its background takes every tap outside
    // its buttons (tag Box, Program.Cover).
    public static void Box(GameObject box, GameObject target, params string[] methods)
    {
        Buttons(box, target, methods);
        box.tag = "Box";
        box.SetActive(false);
    }

    public static GameObject Anchor(string tag)
    {
        return new GameObject(tag) { tag = tag };
    }

    // Every scene the game loads and every path it passes to Resources.Load.
    public static void Register()
    {
        Host.Scene("LoadingShop", LoadingShop);
        Host.Scene("Shop", Shop);
        Host.Scene("LoadingGamePlay", () => Loading("LoadingGamePlay", 0));
        Host.Scene("LoadingGamePVP", () => Loading("LoadingGamePVP", 1));
        Host.Prefab("Tutorial", () =>
        {
            var tutorial = Add<TutorialController>("Tutorial");
            Button(tutorial.Hand.gameObject, tutorial.gameObject, "OnclickHandtutorial");
            return tutorial.gameObject;
        });
        Host.Prefab("Menu/ArrowStage", () => Add<ArrowStageController>("ArrowStage").gameObject);
        Prefabs.Register();
        Battle.Register();
        Pvp.Register();
    }

    static void LoadingShop()
    {
        Add<AudioController>("AudioController");
        // SaveServerController shares the save object, whose duplicate guard also removes its copy on each return.
        var save = Add<SaveGameController>("SaveGameController");
        save.gameObject.AddComponent<SaveServerController>();
        Add<InappController>("InappController");
        var loading = Add<LoadingShopController>("LoadingShop", 8, ("sprite3Skill", 3), ("textMesh2Skill", 2), ("textMesh2DesSkill", 2),
            ("textMesh3Skill", 3), ("textMesh3DesSkill", 3), ("textMesh4Skill", 4), ("textMesh4DesSkill", 4));
        loading.clipBar.ClipRect = new Rect(-1, 0, 1, 1);
    }

    static void Loading(string name, int type)
    {
        var loading = Add<LoadingGamePlayController>(name, 4, ("spriteIconItem", 5), ("textMeshIncreaseItem", 2));
        loading.typeLoading = type;
        loading.clipBar.ClipRect = new Rect(-1, 0, 1, 1);
    }

    static void Shop()
    {
        var mid = Anchor("pointMid").transform;
        Anchor("pointMidL");
        Anchor("pointMidR");
        var menu = Add<MenuShopController>("MenuShop", 5);
        menu.pointMid = mid;
        // The gift shows once a video is ready (MenuShopController.Start).
        Button(menu._Gift, menu.gameObject, "OnclickGift");
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<tk2dCamera>();
        var map = Host.Blank(camera.AddComponent<CameraSelectMapController>(), 6, ("AllBtn", 0));
        map.MenuShop = menu;
        map.posMiddle = mid;
        // The VIP button shows once the map intro has ended (CameraSelectMapController.Finish).
        map.btnVIP.SetActive(false);
        Button(map.btnVIP, map.gameObject, "OnclickVIP");
        map.AllBtn = new GameObject[60];
        for (int i = 0; i < 60; i++)
        {
            var stage = Add<StageController>("Stage" + i, 3);
            stage.gameObject.AddComponent<tk2dSprite>();
            Button(stage.gameObject, stage.gameObject, "OnclickStage");
            stage.IdStage = i;
            stage.posMiddle = mid;
            stage.transform.position = new Vector3(i % 10 - 5, i / 10 - 3, 0);
            stage.gameObject.SetActive(false);
            map.AllBtn[i] = stage.gameObject;
        }
    }
}
