// The prefabs the tested jobs instantiate, as the editor would hold them: the game's classes with blank art and their buttons.
using UnityEngine;

public static class Prefabs
{
    static void Add<T>(string path, int length = 8, params (string, int)[] lengths) where T : MonoBehaviour
    {
        Host.Prefab(path, () => Scenes.Add<T>(path, length, lengths).gameObject);
    }

    public static void Empty(params string[] paths)
    {
        foreach (var p in paths) Host.Prefab(p, () => new GameObject(p));
    }

    // A flag or picture beside a PVP player.
    public static void Flag(GameObject go)
    {
        Host.Blank(go.AddComponent<FlagPVPController>());
    }

    // An item tile of the bag or upgrade screen: its item id, drawn through its ItemInUse.
    public static InfoItemController Tile(GameObject tile, int id)
    {
        tile.AddComponent<IndexController>().index = id;
        Host.Blank(tile.AddComponent<ItemInUse>(), 3);
        return tile.AddComponent<InfoItemController>();
    }

    public static void Register()
    {
        Add<NotificeController>("Notifice");
        Add<Connection>("LoadingConnection");
        Add<SettingController>("Menu/Setting", 2);
        Host.Prefab("Menu/Battle", () =>
        {
            var b = Scenes.Add<BattleController>("Battle", 8, ("UnitSelected", 2), ("SkillSelected", 2));
            for (int i = 0; i < 8; i++)
            {
                Scenes.Button(b.boxUnit[i].gameObject, b.gameObject, "OnclickSelectUnit", i);
                Scenes.Button(b.boxSkill[i].gameObject, b.gameObject, "OnclickSelectSkill", i);
            }
            Scenes.Button(b.slotUnit.gameObject, b.gameObject, "OnclickBuySlotUnit");
            Scenes.Button(b.slotSkill.gameObject, b.gameObject, "OnclickBuySlotSkill");
            b.Bg_Notifice.SetActive(false);
            return b.gameObject;
        });
        Host.Prefab("Menu/6", () =>
        {
            var e = Scenes.Add<EndLessController>("Endless", 6);
            for (int i = 1; i < 6; i++) e.Map[i].enabled = false;
            e.Question.SetActive(false);
            return e.gameObject;
        });
        Host.Prefab("Menu/0", () =>
        {
            var skill = Scenes.Add<SkillController>("Skill", 8, ("BtnOn", 3), ("btnOFF", 3), ("systemSkill", 3));
            skill.Player.AddComponent<SkeletonAnimation>();
            for (int i = 0; i < 8; i++) Scenes.Button(skill.boxSkill[i].gameObject, skill.gameObject, "OnclickSkill", i);
            var unit = Host.Blank(skill.systemSkill[1].AddComponent<SystemUnitController>(), 3);
            unit.SkillCon = skill;
            Host.Blank(unit.unit.AddComponent<UnitShopAnimController>()).skeletonUnit.gameObject.AddComponent<SkeletonAnimation>();
            var talent = Host.Blank(skill.systemSkill[2].AddComponent<SystemTalentController>(), 3, ("talent1", 8), ("talent2", 8), ("talent3", 8));
            talent.skillcon = skill;
            foreach (var tree in new[] { talent.talent1, talent.talent2, talent.talent3 })
                for (int i = 0; i < 8; i++) Host.Blank(tree[i].AddComponent<TalentController>(), 6).idtalent = i;
            talent.BGNotifice.SetActive(false);
            skill.systemSkill[1].SetActive(false);
            skill.systemSkill[2].SetActive(false);
            return skill.gameObject;
        });
        Host.Prefab("Menu/UpgradeEXP", () => Scenes.Add<UpgradeEXPController>("UpgradeEXP", 8, ("tick", 2), ("textMeshnumberItem", 2)).gameObject);
        Host.Prefab("Menu/1", () =>
        {
            var equip = Scenes.Add<SystemEquipController>("Equip", 12, ("BG_item", 5));
            equip.skeletonPlayer.gameObject.AddComponent<SkeletonAnimation>();
            equip.dialog = Host.Blank(new GameObject("Dialog").AddComponent<DialogItemController>(), 3, ("textMeshBase", 5), ("textMeshNumber", 5));
            equip.dialog.transform.parent = equip.transform;
            equip.dialog.systemEquip = equip;
            foreach (var slot in equip.BG_item) Host.Blank(slot.AddComponent<ItemInUse>(), 3).Dialog = equip.dialog.gameObject;
            var starters = new[] { equip.btnItem1, equip.btnItem2, equip.btnItem3, equip.btnItem4, equip.btnItem5 };
            for (int i = 0; i < 5; i++) Tile(starters[i], i).Dialog = equip.dialog.gameObject;
            equip.dialog.gameObject.SetActive(false);
            return equip.gameObject;
        });
        Host.Prefab("Menu/2", () =>
        {
            var upgrade = Scenes.Add<SystemUpgradeController>("Upgrade", 2, ("BoxAllItem", 40));
            for (int i = 0; i < 40; i++) Tile(upgrade.BoxAllItem[i], i);
            upgrade.dialogShop.SetActive(false);
            return upgrade.gameObject;
        });
        Host.Prefab("ItemUpgrade", () => Scenes.Add<ItemUpgradeAndCraft>("ItemUpgrade", 3).gameObject);
        Empty("Menu/EffEXP", "Menu/skill6YU", "Menu/FakeYU", "Hand", "GamePlay/Map1", "GamePlay/Map2", "GamePlay/Map3", "GamePlay/Map4",
            "GamePlay/Map5", "GamePlay/Map6", "GamePlay/EffHit", "Menu/skill4YU", "Uplevel");
        Host.Prefab("systemBlood", () => Scenes.Add<TextmeshBlood>("systemBlood").gameObject);
        for (int i = 0; i < 8; i++) Host.Prefab("UnitSkeleton/" + i, () => Battle.Art());
        Host.Prefab("Menu/5", () =>
        {
            var shop = Scenes.Add<ShopController>("Shop", 9, ("BtnOn", 5), ("btnOFF", 5), ("systemShop", 5));
            Host.Blank(shop.systemShop[1].AddComponent<ShopUnitController>());
            var items = Host.Blank(shop.systemShop[2].AddComponent<ShopItemController>(), 40, ("textMeshBase", 2), ("textMeshNumber", 2));
            items._shopController = shop;
            Host.Blank(shop.systemShop[3].AddComponent<ShopSupportItemController>(), 4)._shopController = shop;
            shop.systemShop[4].AddComponent<ShopGoldGemController>();
            foreach (var tab in shop.systemShop) tab.SetActive(false);
            return shop.gameObject;
        });
        Add<VIPController>("Menu/VIP");
        Add<InfoCharacterController>("Menu/InfoCharacter", 2, ("sprite3Skill", 3), ("textMesh3Skill", 3), ("textMesh3DesSkill", 3),
            ("textMesh4Skill", 4), ("textMesh4DesSkill", 4), ("textMeshSkill", 4), ("spriteIconItem", 5));
        Add<GiftController>("Menu/Gift");
        Host.Scene("LoadingGamePlay", () => Scenes.Add<LoadingGamePlayController>("LoadingGamePlay", 4));
    }
}
