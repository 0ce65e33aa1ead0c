// The menu prefabs as the editor would hold them: the game's classes with blank art and their buttons.
using System.Linq;
using UnityEngine;

public static class Prefabs
{
    // A prefab whose root holds the component; the root is named by its path, as the screen line shows it.
    public static void Add<T>(string path, int length = 8, params (string, int)[] lengths) where T : MonoBehaviour
    {
        Host.Prefab(path, () => Scenes.Add<T>(path, length, lengths).gameObject);
    }

    // Art the code only places: a blank object.
    public static void Empty(params string[] paths)
    {
        foreach (var p in paths) Host.Prefab(p, () => new GameObject(p));
    }

    // An effect the code places and leaves: it removes itself (DestroySomething type 0, half a second).
    public static void Effect(params string[] paths)
    {
        foreach (var p in paths) Host.Prefab(p, () => Scenes.Add<DestroySomething>(p.Substring(p.IndexOf('/') + 1)).gameObject);
    }

    // A shot the code pushes by its Rigidbody2D; it removes itself after 1.5 s (DestroySomething type 1).
    public static GameObject Shot(string path)
    {
        var shot = Scenes.Add<DestroySomething>(path.Substring(path.IndexOf('/') + 1));
        shot.type = 1;
        shot.gameObject.AddComponent<Rigidbody2D>();
        return shot.gameObject;
    }

    // A flag or picture beside a PVP player.
    public static void Flag(GameObject go)
    {
        Host.Blank(go.AddComponent<FlagPVPController>());
    }

    // An item tile of the bag or upgrade screen: its item id, drawn through its ItemInUse.
    public static InfoItemController Tile(GameObject tile, int id)
    {
        tile.name = "Item" + id;
        tile.AddComponent<IndexController>().index = id;
        Host.Blank(tile.AddComponent<ItemInUse>(), 3);
        return tile.AddComponent<InfoItemController>();
    }

    // The unit and skill picks and the two slot buttons of a loadout popup (the battle's and the PVP board's).
    // The picked slots show only when filled; the slot purchase asks in a box.
    public static GameObject Loadout(MonoBehaviour popup, BoxCollider[] boxUnit, BoxCollider[] boxSkill, tk2dSprite[] unitSelected, tk2dSprite[] skillSelected,
        Component slotUnit, Component slotSkill, GameObject notice)
    {
        for (int i = 0; i < 2; i++)
        {
            Scenes.Button(unitSelected[i].gameObject, popup.gameObject, "OnclickUnitPicked", i).gameObject.SetActive(false);
            Scenes.Button(skillSelected[i].gameObject, popup.gameObject, "OnclickSkillPicked", i).gameObject.SetActive(false);
        }
        Scenes.Box(notice, popup.gameObject, "OnclickOK", "OnclickNO");
        for (int i = 0; i < 8; i++)
        {
            boxUnit[i].gameObject.name = "Unit" + i;
            boxSkill[i].gameObject.name = "Skill" + i;
            Scenes.Button(boxUnit[i].gameObject, popup.gameObject, "OnclickSelectUnit", i);
            Scenes.Button(boxSkill[i].gameObject, popup.gameObject, "OnclickSelectSkill", i);
        }
        Scenes.Button(slotUnit.gameObject, popup.gameObject, "OnclickBuySlotUnit");
        Scenes.Button(slotSkill.gameObject, popup.gameObject, "OnclickBuySlotSkill");
        return popup.gameObject;
    }

    public static void Register()
    {
        Add<NotificeController>("Notifice");
        Add<Connection>("LoadingConnection");
        Add<SettingController>("Menu/Setting", 2);
        Host.Prefab("Menu/Battle", () =>
        {
            var b = Scenes.Add<BattleController>("Menu/Battle", 8, ("UnitSelected", 2), ("SkillSelected", 2));
            return Loadout(b, b.boxUnit, b.boxSkill, b.UnitSelected, b.SkillSelected, b.slotUnit, b.slotSkill, b.Bg_Notifice);
        });
        Host.Prefab("Menu/6", () =>
        {
            var e = Scenes.Add<EndLessController>("Menu/6", 6);
            for (int map = 0; map < 6; map++)
            {
                e.Map[map].enabled = map == 0;
                Scenes.Button(e.Map[map].gameObject, e.gameObject, "OnclickMap", map);
                for (int i = 0; i < 10; i++)
                {
                    var stage = Scenes.Add<StageEndlessController>("StageEndless" + (map * 10 + i));
                    stage.IdStageEndless = map * 10 + i;
                    stage.gameObject.AddComponent<tk2dSprite>();
                    Scenes.Button(stage.gameObject, stage.gameObject, "OnclickStage");
                    stage.transform.parent = e.AllStageMap[map].transform;
                }
            }
            Scenes.Box(e.Question, e.gameObject, "OnclickOK", "OnclickNO");
            return e.gameObject;
        });
        Host.Prefab("Menu/0", () =>
        {
            var skill = Scenes.Add<SkillController>("Menu/0", 8, ("BtnOn", 3), ("btnOFF", 3), ("systemSkill", 3));
            skill.Player.AddComponent<SkeletonAnimation>().skeletonDataAsset = Battle.HeroArt();
            // The skills tab holds the hero's stats, the skills and the upgrade panel, which shows the picked skill (OnclickSkill)
            // and its upgrade button.
            foreach (var part in new Component[] { skill.btnUpgradeSkill, skill.spriteIconSkill, skill.spriteCoinAndGem, skill.textMeshnameSkill, skill.textMeshLvNow,
                skill.textMeshLvAfter, skill.textMeshDamageNow, skill.textMeshDamageAfter, skill.textMeshPrice, skill.LVAfter.transform })
                part.transform.parent = skill.systemUpgrade.transform;
            foreach (var part in new Component[] { skill.textMeshLvPlayer, skill.textMeshMaxEXP, skill.textMeshExpPlayer, skill.clipEXP }.Concat(skill.TexhMeshInfoPlayer))
                part.transform.parent = skill.systemSkill[0].transform;
            Scenes.Button(skill.btnUpgradeSkill.gameObject, skill.gameObject, "OnclickUpgradeSkill");
            skill.systemUpgrade.transform.parent = skill.systemSkill[0].transform;
            skill.systemUpgrade.SetActive(false);
            for (int i = 0; i < 8; i++)
            {
                skill.boxSkill[i].transform.parent = skill.systemSkill[0].transform;
                Scenes.Button(skill.boxSkill[i].gameObject, skill.gameObject, "OnclickSkill", i);
            }
            // The units tab: a unit's skill slots, their colliders off past its count (SystemUnitController.SetInfoUnit).
            var unit = Host.Blank(skill.systemSkill[1].AddComponent<SystemUnitController>(), 3);
            for (int i = 0; i < 3; i++) Scenes.Button(unit.boxSkillUnit[i].gameObject, unit.gameObject, "OnclickSkillUnit", i);
            unit.SkillCon = skill;
            Host.Blank(unit.unit.AddComponent<UnitShopAnimController>()).skeletonUnit.gameObject.AddComponent<SkeletonAnimation>();
            var talent = Host.Blank(skill.systemSkill[2].AddComponent<SystemTalentController>(), 3, ("talent1", 8), ("talent2", 8), ("talent3", 8));
            talent.skillcon = skill;
            var trees = new[] { talent.talent1, talent.talent2, talent.talent3 };
            for (int t = 0; t < 3; t++)
                for (int i = 0; i < 8; i++)
                {
                    var one = Host.Blank(trees[t][i].AddComponent<TalentController>(), 6);
                    one.idtalent = i;
                    one.typetalent = t;
                }
            Scenes.Box(talent.BGNotifice, talent.gameObject, "OnclickOK", "OnclickNO");
            skill.systemSkill[1].name = "SkillTab1";
            skill.systemSkill[2].name = "SkillTab2";
            skill.systemSkill[1].SetActive(false);
            skill.systemSkill[2].SetActive(false);
            return skill.gameObject;
        });
        Host.Prefab("Menu/UpgradeEXP", () =>
        {
            var exp = Scenes.Add<UpgradeEXPController>("Menu/UpgradeEXP", 8, ("tick", 2), ("textMeshnumberItem", 2));
            Scenes.Button(exp.btnUpgradeExP, exp.gameObject, "OnclickUpgradeExpUnit");
            return exp.gameObject;
        });
        Host.Prefab("Menu/1", () =>
        {
            var equip = Scenes.Add<SystemEquipController>("Menu/1", 12, ("BG_item", 5));
            equip.skeletonPlayer.gameObject.AddComponent<SkeletonAnimation>();
            equip.dialog = Host.Blank(new GameObject("Dialog").AddComponent<DialogItemController>(), 3, ("textMeshBase", 5), ("textMeshNumber", 5));
            equip.dialog.transform.parent = equip.transform;
            equip.dialog.systemEquip = equip;
            Scenes.Button(equip.dialog.BtnEquip, equip.dialog.gameObject, "OnclickEquip");
            Scenes.Button(equip.dialog.BtnUnEquip, equip.dialog.gameObject, "OnclickUnEquip");
            // The worn-item slots show only what is worn (SystemEquipController.Start).
            for (int i = 0; i < 5; i++)
            {
                equip.BG_item[i].name = "Slot" + i;
                Host.Blank(equip.BG_item[i].AddComponent<ItemInUse>(), 3).Dialog = equip.dialog.gameObject;
                Scenes.Button(equip.BG_item[i], equip.BG_item[i], "OnclickMyseft");
                equip.BG_item[i].SetActive(false);
            }
            // The bag: a tile for each of the 40 items, the five starters first.
            var starters = new[] { equip.btnItem1, equip.btnItem2, equip.btnItem3, equip.btnItem4, equip.btnItem5 };
            for (int i = 0; i < 40; i++)
            {
                var tile = i < 5 ? starters[i] : new GameObject();
                tile.transform.parent = equip.transform;
                Tile(tile, i).Dialog = equip.dialog.gameObject;
                Scenes.Button(tile, tile, "OnclickItem");
            }
            equip.dialog.gameObject.SetActive(false);
            return equip.gameObject;
        });
        Host.Prefab("Menu/2", () =>
        {
            var upgrade = Scenes.Add<SystemUpgradeController>("Menu/2", 2, ("BoxAllItem", 40));
            for (int i = 0; i < 40; i++) Scenes.Button(Tile(upgrade.BoxAllItem[i], i).gameObject, upgrade.gameObject, "OnclickItemUpgrade");
            Scenes.Box(upgrade.dialogShop, upgrade.gameObject, "OnclickCloseDialog", "OnclickShop");
            // The level upgrade tab (0, shown first) and the star craft tab (1) hold their buttons and what they show.
            foreach (var part in new Component[] { upgrade.BoxItem.transform, upgrade.textMeshStoneNeed, upgrade.textMeshStoneAll, upgrade.textMeshCoinNeed,
                upgrade.textMeshGemNeed, upgrade.textMeshInfoUpLvNow, upgrade.textMeshInfoUpLvAfter })
                part.transform.parent = upgrade.systemUpgrade[0].transform;
            foreach (var part in new Component[] { upgrade.spriteManhGhep, upgrade.spriteCoinAndGemCraft, upgrade.NumberManhGhepMax, upgrade.NumberManhGhepProgress,
                upgrade.textMeshpriceCraft }.Concat(upgrade.textMeshInfoUpStarNow).Concat(upgrade.textMeshInfoUpStarAfter).Concat(upgrade.BoxItemCraft.Select(b => b.transform)))
                part.transform.parent = upgrade.systemUpgrade[1].transform;
            Scenes.Buttons(upgrade.systemUpgrade[0], upgrade.gameObject, "OnclickBtnUpgradeLevelCoin", "OnclickBtnUpgradeLevelGem");
            Scenes.Buttons(upgrade.systemUpgrade[1], upgrade.gameObject, "OnClickCraft");
            upgrade.systemUpgrade[1].SetActive(false);
            return upgrade.gameObject;
        });
        Host.Prefab("Menu/3", () =>
        {
            // Missions: tab 0 level and stages (0-9), tab 1 battles (10-19), tab 2 summons and kills (20-32); each pays 1000 coins.
            var missions = Scenes.Add<SystemMissionController>("Menu/3", 3);
            var goals = (int[])typeof(MenuShopController).GetField("maxOfMission", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(new MenuShopController());
            for (int i = 0; i < goals.Length; i++)
            {
                var row = Scenes.Add<BonusMissionController>("Mission" + i);
                row.typeOfMission = i;
                row.maxClip = goals[i];
                row.CoinReceive = 1000;
                row.buttonReceive.name = "Receive" + i;
                Scenes.Button(row.buttonReceive, row.gameObject, "OnclickReceive");
                row.transform.parent = missions.systemMis[i < 10 ? 0 : i < 20 ? 1 : 2].transform;
            }
            for (int i = 1; i < 3; i++) missions.systemMis[i].SetActive(false);
            return missions.gameObject;
        });
        Host.Prefab("Menu/4", () =>
        {
            // The book: a tab for each roster of InfoCharacterController (13, 14 and 10 entries); the fourth tab is empty.
            var book = Scenes.Add<BookController>("Menu/4", 4);
            int[] rosters = { 13, 14, 10 };
            for (int type = 0; type < 3; type++)
                for (int i = 0; i < rosters[type]; i++)
                {
                    var hero = new GameObject("Hero" + type + "-" + i);
                    var index = hero.AddComponent<IndexHeroController>();
                    index.indexType = type;
                    index.indexrandomHero = i;
                    hero.transform.parent = book.systemBook[type].transform;
                    Scenes.Button(hero, book.gameObject, "OnclickCharacter");
                }
            for (int i = 1; i < 4; i++) book.systemBook[i].SetActive(false);
            return book.gameObject;
        });
        Add<ItemUpgradeAndCraft>("ItemUpgrade", 3);
        Effect("Menu/EffEXP", "GamePlay/EffHit", "Menu/skill4YU", "Uplevel", "Menu/Skill2Thrall", "Menu/Skill2Fu", "Menu/pig", "GamePlay/WarningTrap");
        Empty("Menu/FakeYU");
        foreach (var shot in new[] { "Menu/skill6YU", "Menu/bullet1", "Menu/bullet2", "Menu/bullet3", "Menu/Bow", "Menu/bowSkill" }) Host.Prefab(shot, () => Shot(shot));
        foreach (var summon in new[] { "Bear", "Demon" }) Host.Prefab(summon, () => Scenes.Add<SkeletonAnimation>(summon).gameObject);
        // The swipe hint of the ultimate: it slides and removes itself (type 2).
        Host.Prefab("Hand", () =>
        {
            var hand = Scenes.Add<HandTutorialController>("Hand");
            hand.typeOfHand = 2;
            return hand.gameObject;
        });
        Add<TextmeshBlood>("systemBlood");
        for (int i = 0; i < 8; i++) Host.Prefab("UnitSkeleton/" + i, () => Battle.Fighter());
        Host.Prefab("Menu/5", () =>
        {
            var shop = Scenes.Add<ShopController>("Menu/5", 9, ("BtnOn", 5), ("btnOFF", 5), ("systemShop", 5));
            var units = Host.Blank(shop.systemShop[1].AddComponent<ShopUnitController>());
            // The previews play their attack (AllAnimShopController); a buy button shows while the hero or unit is not owned.
            // The heroes' cards sit in the heroes' tab, the units' in theirs. A hero's card turns between its face (PL: the
            // preview, tapped to attack, and its info button) and its items (itemPlayer, tapped to turn back); its buy
            // button holds its label and price.
            for (int i = 0; i < 9; i++)
            {
                shop.systemCharacter[i].transform.parent = shop.systemShop[0].transform;
                shop.PL[i].transform.parent = shop.itemPlayer[i].transform.parent = shop.systemCharacter[i].transform;
                shop.AllPlayer[i].transform.parent = shop.PL[i].transform;
                shop.btnBuy[i].transform.parent = shop.systemShop[0].transform;
                shop.textMeshBuyPlayer[i].transform.parent = shop.pricePlayer[i].transform.parent = shop.btnBuy[i].transform;
                shop.AllPlayer[i].AddComponent<AllAnimShopController>();
                Battle.Skeleton(shop.AllPlayer[i].transform, Battle.HeroArt());
                Scenes.Button(shop.btnBuy[i], shop.gameObject, "OnclickBuyPlayer", i);
                Scenes.Button(shop.AllPlayer[i], shop.gameObject, "OnclickCharacter", i);
                Scenes.Button(shop.PL[i], shop.gameObject, "OnclickInfoCharacter", i);
                Scenes.Button(shop.itemPlayer[i], shop.gameObject, "OnclickRotate", i);
                shop.itemPlayer[i].SetActive(false);
            }
            for (int i = 0; i < 8; i++)
            {
                units.AllUnit[i].AddComponent<AllAnimShopController>();
                Battle.Skeleton(units.AllUnit[i].transform, Battle.Fighter());
                Scenes.Button(units.btnBuyUnit[i], units.gameObject, "OnclickBuyUnit", i);
            }
            var items = Host.Blank(shop.systemShop[2].AddComponent<ShopItemController>(), 40, ("textMeshBase", 2), ("textMeshNumber", 2));
            items._shopController = shop;
            Host.Blank(shop.systemShop[3].AddComponent<ShopSupportItemController>(), 4)._shopController = shop;
            shop.systemShop[4].AddComponent<ShopGoldGemController>();
            for (int i = 0; i < 5; i++) shop.systemShop[i].name = "ShopTab" + i;
            foreach (var tab in shop.systemShop) tab.SetActive(false);
            return shop.gameObject;
        });
        Add<VIPController>("Menu/VIP");
        Add<InfoCharacterController>("Menu/InfoCharacter", 2, ("sprite3Skill", 3), ("textMesh3Skill", 3), ("textMesh3DesSkill", 3),
            ("textMesh4Skill", 4), ("textMesh4DesSkill", 4), ("textMeshSkill", 4), ("spriteIconItem", 5));
        Add<GiftController>("Menu/Gift");
    }
}
