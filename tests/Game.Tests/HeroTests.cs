/*
 * Shop-menu tests boot a fresh game past the tutorial, open a panel from the menu's right-hand
 * buttons by id and drive it with clicks. They then check levels, prices and bag items in
 * GameManager and DataController. Menu is static and shared by the helpers, so Open works only
 * after Shop or a Boot has set it. World.Notice gives the number of the notice the last action
 * showed, and Program.Tap returns a message when a tap is refused.
 */
using UnityEngine;
using Xunit;

// J10 skills, J11 units, J12 talents, J13 equipment, J14 item upgrade and craft.
public class HeroTests
{
    static MenuShopController Menu;

    /// <summary>
    /// Clicks the menu's right-hand button with that id, steps one frame and returns the T that
    /// World.Find sees, so the panel must already exist after that single step.
    /// </summary>
    static T Open<T>(int id) where T : MonoBehaviour
    {
        World.Click(Menu.gameObject, "OnclickbtnRight", id);
        Host.Step();
        return World.Find<T>();
    }

    /// <summary>
    /// Tutorial and levelPlayer are set before Boot because the boot reads them: at player level 3,
    /// skill 2 starts at level 1 and skill 3 at 0.
    /// </summary>
    static void Shop(int levelPlayer = 1)
    {
        World.Fresh();
        GameManager.Tutorial = 10;
        GameManager.levelPlayer = levelPlayer;
        Menu = World.Boot();
    }

    [Fact]
    public void SkillsUnlockByLevelAndAnUpgradeCostsItsPrice()
    {
        Shop(levelPlayer: 3);
        Assert.Equal(1, GameManager.levelSkill[2]);
        Assert.Equal(0, GameManager.levelSkill[3]);
        var skill = Open<SkillController>(0);
        Assert.False(skill.boxSkill[3].GetComponent<tk2dUIItem>().SimulateClick());
        Assert.True(skill.boxSkill[0].GetComponent<tk2dUIItem>().SimulateClick());
        // Skill 0's upgrade from level 1 costs 100, so 150 coins leave 50, which is too few for
        // the next upgrade.
        GameManager.totalCoin = 150;
        World.Click(skill.gameObject, "OnclickUpgradeSkill");
        Assert.Equal(2, GameManager.levelSkill[0]);
        Assert.Equal(50, GameManager.totalCoin);
        World.Click(skill.gameObject, "OnclickUpgradeSkill");
        Assert.Equal(2, GameManager.levelSkill[0]);
        Assert.Equal(50, GameManager.totalCoin);
        Host.Step();
        // After the refused upgrade, the coin text's green channel is 0 for a step and back to 1
        // within 0.5 s.
        Assert.Equal(0, Menu.textMeshCoin.color.g);
        Host.Run(0.5f);
        Assert.Equal(1, Menu.textMeshCoin.color.g);
        // The closed upgrade panel's texts hide with it.
        World.Click(skill.gameObject, "OnTap");
        Assert.DoesNotContain("textMeshPrice", World.Log(() => World.Act("look Menu/0")));
        World.NoErrors();
    }

    [Fact]
    public void ASkillAtTheCapOrPaidInGemsChargesByTheTable()
    {
        Shop();
        GameManager.levelSkill[0] = 20;
        GameManager.levelSkill[6] = 5;
        GameManager.totalCoin = 1000000;
        GameManager.totalGem = 5;
        var skill = Open<SkillController>(0);
        skill.boxSkill[0].GetComponent<tk2dUIItem>().SimulateClick();
        World.Click(skill.gameObject, "OnclickUpgradeSkill");
        // Skill 0 at level 20 stays there despite a million coins, while skill 6 goes from 5 to 6
        // for exactly 5 gems and no coins.
        Assert.Equal(20, GameManager.levelSkill[0]);
        skill.boxSkill[6].GetComponent<tk2dUIItem>().SimulateClick();
        World.Click(skill.gameObject, "OnclickUpgradeSkill");
        Assert.Equal(6, GameManager.levelSkill[6]);
        Assert.Equal(0, GameManager.totalGem);
        Assert.Equal(1000000, GameManager.totalCoin);
        World.NoErrors();
    }

    [Fact]
    public void UnitsAreBoughtInTheShopAndLevelledWithExpItems()
    {
        World.Fresh();
        GameManager.Tutorial = 10;
        GameManager.indexShop = 1;
        Menu = World.Boot();
        var shopUnit = Open<ShopController>(5).systemShop[1].GetComponent<ShopUnitController>();
        GameManager.totalCoin = 70000;
        // Unit 1 costs all 70,000 coins; buying it a second time is refused, and unit 3 cannot be
        // bought with 0 coins.
        World.Click(shopUnit.gameObject, "OnclickBuyUnit", 1);
        Assert.Equal(1, GameManager.levelUnit[1]);
        Assert.Equal(0, GameManager.totalCoin);
        Assert.NotNull(Program.Tap(shopUnit.gameObject, "OnclickBuyUnit", 1));
        World.Click(shopUnit.gameObject, "OnclickBuyUnit", 3);
        Assert.Equal(0, GameManager.levelUnit[3]);
        World.Click(shopUnit.transform.parent.gameObject, "OnclickClose");
        Host.Run(0.5f);

        var skill = Open<SkillController>(0);
        World.Click(skill.gameObject, "OnclickAllBtn", 1);
        Host.Step();
        var units = skill.systemSkill[1].GetComponent<SystemUnitController>();
        Assert.NotNull(Program.Tap(skill.gameObject, "OnclickSkill", 0));
        World.Click(units.gameObject, "OnclickbtnUnit", 1);
        Assert.Equal("1", units.textMeshLevel.text);
        // Unit 1 has two skills: the third slot is locked.
        Assert.Equal("OnclickSkillUnit on SkillTab1 is locked (its collider is off)", Program.Tap(units.gameObject, "OnclickSkillUnit", 2));
        // The preview plays the unit's second skill, which raises its tower.
        World.Click(units.gameObject, "OnclickSkillUnit", 1);
        Host.Run(1);
        Assert.Contains(Host.Objects(), g => g.name == "Skill2Thrall(Clone)");
        World.Click(units.gameObject, "OnclickUpgradeEXP");
        Host.Step();
        var exp = World.Find<UpgradeEXPController>();
        World.Click(exp.gameObject, "OnclickUnit", 1);
        // Without an EXP item the upgrade adds nothing; with one, unit 1 climbs from level 1 to
        // level 4.
        GameManager.numberItems[0] = 0;
        World.Click(exp.gameObject, "OnclickUpgradeExpUnit");
        Assert.Equal(0f, GameManager.EXPUnit[1]);
        GameManager.numberItems[0] = 1;
        World.Click(exp.gameObject, "OnclickUpgradeExpUnit");
        Assert.Equal(0, GameManager.numberItems[0]);
        Assert.Equal(4, GameManager.levelUnit[1]);
        // The expected 500 is 5000 EXP from the item minus 1000, 1500 and 2000 for the three
        // level-ups.
        Assert.Equal(5000 - 1000 - 1500 - 2000, GameManager.EXPUnit[1]);
        Assert.Equal("4", units.textMeshLevel.text);
        World.NoErrors();
    }

    [Fact]
    public void TalentPointsNeedAFreePointBelowTheMaxAndAResetRefundsThemFor100Gems()
    {
        Shop();
        GameManager.totalTalent = 3;
        var skill = Open<SkillController>(0);
        World.Click(skill.gameObject, "OnclickAllBtn", 2);
        Host.Step();
        var talents = skill.systemSkill[2].GetComponent<SystemTalentController>();
        World.Click(talents.gameObject, "OnclickTalent1", 7);
        World.Click(talents.gameObject, "OnclickAddPointTalent");
        // Talent 7 takes only one point: the second add is refused, so two of the three points
        // remain.
        World.Click(talents.gameObject, "OnclickAddPointTalent");
        Assert.Equal(1, GameManager.levelTalent1[7]);
        Assert.Equal(2, GameManager.totalTalent);
        World.Click(talents.gameObject, "OnclickTalent1", 0);
        World.Click(talents.gameObject, "OnclickAddPointTalent");
        World.Click(talents.gameObject, "OnclickAddPointTalent");
        // Talent 0 gets the last two points, so its third add fails; at level 2 it adds 10% of the
        // base 66, which is 66 * 10 / 100 = 6 in integer math, for 72.
        World.Click(talents.gameObject, "OnclickAddPointTalent");
        Assert.Equal(2, GameManager.levelTalent1[0]);
        Assert.Equal(0, GameManager.totalTalent);
        Assert.Equal(66 + 66 * 10 / 100, GameManager.DamagePlayer);
        GameManager.totalGem = 99;
        // With 99 gems OK keeps every talent and shows BGNotifice; the second OK with 100 gems
        // then refunds all 3 points and brings damage back to 66.
        World.Click(talents.gameObject, "OnclickResetTalent");
        World.Click(talents.gameObject, "OnclickOK");
        Assert.Equal(2, GameManager.levelTalent1[0]);
        Assert.True(talents.BGNotifice.activeSelf);
        GameManager.totalGem = 100;
        World.Click(talents.gameObject, "OnclickOK");
        Assert.Equal(0, GameManager.totalGem);
        Assert.Equal(3, GameManager.totalTalent);
        Assert.Equal(0, GameManager.levelTalent1[0]);
        Assert.Equal(0, GameManager.levelTalent1[7]);
        Assert.Equal(66, GameManager.DamagePlayer);
        World.NoErrors();
    }

    [Fact]
    public void ABagItemIsEquippedInItsSlotReplacingTheWornOneAndUnequipped()
    {
        Shop();
        GameManager.levelTalent1[6] = 2;
        // SetTextInfoPlayer applies talent 6 before crit is read, so opening the equip panel must
        // leave crit unchanged.
        Menu.SetTextInfoPlayer();
        float crit = GameManager.CritPlayer;
        var equip = Open<SystemEquipController>(1);
        Assert.Equal(crit, GameManager.CritPlayer);
        Assert.False(equip.BG_item[0].activeSelf);
        World.Act("tap Item5");
        Assert.True(equip.dialog.BtnEquip.activeSelf);
        World.Click(equip.dialog.gameObject, "OnclickEquip");
        Assert.Equal(5, GameManager.indexPosItem[0]);
        Assert.Equal(1, DataController.ItemBags[5].isUse);
        Assert.Equal(GameManager.DataInfoItem[5][0] + 66, GameManager.DamagePlayer);
        World.Act("tap Item0");
        // Equipping item 0 moves it into slot 0 and frees item 5, while tapping item 0 again as it
        // is worn keeps it equipped.
        World.Click(equip.dialog.gameObject, "OnclickEquip");
        Assert.Equal(0, GameManager.indexPosItem[0]);
        Assert.Equal(0, DataController.ItemBags[5].isUse);
        Assert.Equal(1, DataController.ItemBags[0].isUse);
        World.Act("tap Item0");
        World.Click(equip.dialog.gameObject, "OnclickEquip");
        Assert.Equal(1, DataController.ItemBags[0].isUse);
        // Unequipping is done through the slot itself, which sets indexPosItem[0] to -1 and brings
        // damage back to 66.
        World.Click(equip.BG_item[0], "OnclickMyseft");
        Assert.True(equip.dialog.BtnUnEquip.activeSelf);
        World.Click(equip.dialog.gameObject, "OnclickUnEquip");
        Assert.Equal(-1, GameManager.indexPosItem[0]);
        Assert.Equal(0, DataController.ItemBags[0].isUse);
        Assert.False(equip.BG_item[0].activeSelf);
        Assert.Equal(66, GameManager.DamagePlayer);
        World.NoErrors();
    }

    static SystemUpgradeController Upgrade(int tab)
    {
        Shop();
        var upgrade = Open<SystemUpgradeController>(2);
        World.Click(upgrade.gameObject, "OnclickbtnUpgrade", tab);
        return upgrade;
    }

    [Fact]
    public void ALevelUpgradeSpendsStonesAndCoinsAndSucceedsByItsOdds()
    {
        var upgrade = Upgrade(0);
        World.Click(upgrade.gameObject, "OnclickBtnUpgradeLevelCoin");
        // With no item chosen the upgrade gives notice 3; with item 5 chosen but no stones or
        // coins it gives notice 4 and opens the shop dialog at tab 3.
        Assert.Equal(3, World.Notice());
        Host.Run(2);
        World.Click(upgrade.gameObject, "OnclickItemUpgrade", 5);
        World.Click(upgrade.gameObject, "OnclickBtnUpgradeLevelCoin");
        Assert.Equal(4, World.Notice());
        Assert.True(upgrade.dialogShop.activeSelf);
        Assert.Equal(3, GameManager.indexShop);
        Host.Run(2);
        // The shop's dialog covers the rest of the popup.
        Assert.Equal("OnclickBtnUpgradeLevelCoin on Menu/2(Clone) is covered by dialogShop", Program.Tap(upgrade.gameObject, "OnclickBtnUpgradeLevelCoin"));
        World.Click(upgrade.gameObject, "OnclickCloseDialog");
        GameManager.totalStone = 20;
        // 20 stones and exactly the item's coin price make the upgrade succeed with notice 0,
        // costing 10 stones and every coin.
        GameManager.totalCoin = DataController.GetListItemByID(5).priceCoinUPlv;
        World.Click(upgrade.gameObject, "OnclickBtnUpgradeLevelCoin");
        Assert.Equal(0, World.Notice());
        var item = DataController.GetListItemByID(5);
        Assert.Equal(1, item.levelUpgrade);
        // ATKlv holds only the gain from the level 0 column to the level 1 column of
        // DataInfoItem[5].
        Assert.Equal(GameManager.DataInfoItem[5][1] - GameManager.DataInfoItem[5][0], item.ATKlv);
        Assert.Equal(10, GameManager.totalStone);
        Assert.Equal(0, GameManager.totalCoin);
        Assert.Equal("+1", upgrade.BoxAllItem[5].GetComponent<ItemInUse>().textMeshLevelUpgrade.text);
        World.NoErrors();
    }

    [Fact]
    public void AFailedUpgradeStillSpendsAndGivesNotice1()
    {
        var upgrade = Upgrade(0);
        World.Click(upgrade.gameObject, "OnclickItemUpgrade", 0);
        // Item 0 is selected again after its level is set to 19; the loop stops at the first level
        // change or after 20 tries.
        DataController.GetListItemByID(0).levelUpgrade = 19;
        World.Click(upgrade.gameObject, "OnclickItemUpgrade", 0);
        GameManager.totalStone = 5;
        GameManager.totalGem = 1000;
        int fails = 0, atk = DataController.GetListItemByID(0).ATKlv;
        for (int i = 0; i < 20 && DataController.GetListItemByID(0).levelUpgrade == 19; i++)
        {
            // Stones are refilled before each try, and notice 1 marks a failure, which must leave
            // ATKlv unchanged.
            GameManager.totalStone = 5;
            World.Click(upgrade.gameObject, "OnclickBtnUpgradeLevelGem");
            if (World.Notice() != 1) continue;
            fails++;
            Assert.Equal(atk, DataController.GetListItemByID(0).ATKlv);
            Host.Run(2);
        }
        Assert.True(fails > 0);
        // Gems must drop below 1000 minus 18 per failure, so with 2 failures they must end under
        // 964.
        Assert.True(GameManager.totalGem < 1000 - fails * 18);
        World.NoErrors();
    }

    [Fact]
    public void CraftingAStarSpendsFragmentsAndMoneyAndRaisesTheStars()
    {
        var upgrade = Upgrade(1);
        Assert.NotNull(Program.Tap(upgrade.gameObject, "OnclickBtnUpgradeLevelCoin"));
        World.Click(upgrade.gameObject, "OnclickItemUpgrade", 5);
        World.Click(upgrade.gameObject, "OnClickCraft");
        // Crafting without fragments gives notice 16 and opens the shop at tab 2.
        Assert.Equal(16, World.Notice());
        Assert.Equal(2, GameManager.indexShop);
        Host.Run(2);
        World.Click(upgrade.gameObject, "OnclickCloseDialog");
        GameManager.numberCraft[5] = 12;
        GameManager.totalCoin = 800;
        // 12 fragments and 800 coins craft a second star with notice 2, using 10 fragments
        // (leaving 2) and all 800 coins.
        World.Click(upgrade.gameObject, "OnClickCraft");
        Assert.Equal(2, World.Notice());
        var item = DataController.GetListItemByID(5);
        Assert.Equal(2, item.stars);
        Assert.Equal(2, GameManager.numberCraft[5]);
        Assert.Equal(0, GameManager.totalCoin);
        Assert.Equal(GameManager.DataInfoItemUpStar1[5][1] - GameManager.DataInfoItemUpStar1[5][0], item.ATKStar);
        Assert.True(upgrade.BoxAllItem[5].GetComponent<ItemInUse>().starsAll[1].activeSelf);
        Host.Run(2);
        item.stars = 3;
        World.Click(upgrade.gameObject, "OnclickItemUpgrade", 5);
        World.Click(upgrade.gameObject, "OnClickCraft");
        // At 3 stars the craft gives notice 14 instead.
        Assert.Equal(14, World.Notice());
        // The craft tab's texts hide with it.
        World.Click(upgrade.gameObject, "OnclickbtnUpgrade", 0);
        Assert.DoesNotContain("textMeshpriceCraft", World.Log(() => World.Act("look Menu/2")));
        World.NoErrors();
    }
}
