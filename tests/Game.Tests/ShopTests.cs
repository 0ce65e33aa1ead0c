/*
 * Drives the shop, VIP, ad gift, mission and rating screens through World's helpers and checks the
 * game's static GameManager state after each tap. Each test starts from World.Fresh, which resets
 * every static and points saves at a new empty folder, then boots into the Shop scene. Shop(tab)
 * and Vip() add the steps that open a tab or the VIP panel and keep the menu in Menu. World.Click
 * fails the test whenever Program.Tap returns a message, while direct Program.Tap calls expect
 * one. Each test ends with World.NoErrors.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// J15 shop, J16 in-app purchase, J17 VIP, J18 ad gift, J19 missions, J26 rating and leaderboard.
public class ShopTests
{
    /// <summary>
    /// Set by each boot so a test can still reach the menu's coin text and red dot after opening
    /// other screens; tests share it only because the assembly attribute beside World runs them one
    /// at a time.
    /// </summary>
    static MenuShopController Menu;

    /// <summary>
    /// Tutorial 10 is the value World.Fight also sets for a finished tutorial, indexShop picks the
    /// tab that right button 5 opens, and the half-second run lets the shop appear before it is
    /// looked up.
    /// </summary>
    static ShopController Shop(int tab)
    {
        World.Fresh();
        GameManager.Tutorial = 10;
        Menu = World.Boot();
        GameManager.indexShop = tab;
        World.Click(Menu.gameObject, "OnclickbtnRight", 5);
        Host.Run(0.5f);
        return World.Find<ShopController>();
    }

    [Fact]
    public void HeroesAreBoughtWithCoinsOrGemsAndAnOwnedOneIsPicked()
    {
        var shop = Shop(0);
        GameManager.totalCoin = 10000;
        // 10000 coins buy hero 1 and drop the balance to exactly 0, so key_Player[1] becomes 0 and
        // its label turns to PICK.
        World.Click(shop.gameObject, "OnclickBuyPlayer", 1);
        Assert.Equal(0, GameManager.key_Player[1]);
        Assert.Equal(0, GameManager.totalCoin);
        Assert.Equal("PICK", shop.textMeshBuyPlayer[1].text);
        GameManager.totalGem = 129;
        // 129 gems are not enough for hero 3: its key stays -1 and no gems are taken.
        World.Click(shop.gameObject, "OnclickBuyPlayer", 3);
        Assert.Equal(-1, GameManager.key_Player[3]);
        Assert.Equal(129, GameManager.totalGem);
        // Tapping a hero already owned picks it instead of buying again, so idPlayer becomes 1 and
        // its buy button hides.
        World.Click(shop.gameObject, "OnclickBuyPlayer", 1);
        Assert.Equal(1, GameManager.idPlayer);
        Assert.False(shop.btnBuy[1].activeSelf);
        // The card's preview plays the hero's own attack.
        World.Click(shop.gameObject, "OnclickCharacter", 6);
        Assert.Equal("attackPanda", shop.AllPlayer[6].GetComponentInChildren<SkeletonAnimation>().AnimationName);
        // A card turns to its items and back.
        World.Click(shop.gameObject, "OnclickInfoCharacter", 2);
        // The 0.6 s runs cover the card's turn before each side is checked.
        Host.Run(0.6f);
        Assert.True(shop.itemPlayer[2].activeSelf);
        World.Click(shop.gameObject, "OnclickRotate", 2);
        Host.Run(0.6f);
        Assert.True(shop.PL[2].activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void AnItemIsOwnedOnItsFirstPurchaseAndLaterGivesFragments()
    {
        var shop = Shop(2);
        var items = shop.systemShop[2].GetComponent<ShopItemController>();
        // The hero cards and their labels sit in the heroes tab, which has not been shown.
        Assert.Equal("OnclickCharacter on Menu/5(Clone) is not on screen", Program.Tap(shop.gameObject, "OnclickCharacter", 1));
        Assert.DoesNotContain("textMeshBuyPlayer", World.Log(() => World.Act("look Menu/5")));
        GameManager.totalCoin = 50000;
        World.Click(items.gameObject, "OnclickItem", 0);
        // The first buy of item 0 makes it owned and shows its fragment object; the second adds 5
        // fragments, and the two together use all 50000 coins.
        World.Click(items.gameObject, "OnclickBuyItem");
        Assert.Equal(0, GameManager.IdItem[0]);
        Assert.True(items.manhghep[0].activeSelf);
        World.Click(items.gameObject, "OnclickBuyItem");
        Assert.Equal(5, GameManager.numberCraft[0]);
        Assert.Equal(0, GameManager.totalCoin);
        // With 0 coins the third buy changes nothing.
        World.Click(items.gameObject, "OnclickBuyItem");
        Assert.Equal(5, GameManager.numberCraft[0]);
        Host.Step();
        // One frame later the menu's coin text has its green channel at 0.
        Assert.Equal(0, Menu.textMeshCoin.color.g);
        World.NoErrors();
    }

    [Fact]
    public void SupportItemsAddStonesExpItemsOrPotionsForTheirPrice()
    {
        var shop = Shop(3);
        var support = shop.systemShop[3].GetComponent<ShopSupportItemController>();
        // NotNull means the heroes tab's buy button cannot be tapped while the support tab is
        // shown.
        Assert.NotNull(Program.Tap(shop.gameObject, "OnclickBuyPlayer", 1));
        GameManager.totalCoin = 100000;
        GameManager.totalGem = 120;
        int stones = GameManager.totalStone, bigExp = GameManager.numberItems[0];
        // Three buys, of the first selection and then items 3 and 2, together add 100 stones,
        // bring numberItems[2] to 15, leave numberItems[0] as it was and spend all 120 gems.
        World.Click(support.gameObject, "OnclickBuySupportItem");
        World.Click(support.gameObject, "OnclickSupportItem", 3);
        World.Click(support.gameObject, "OnclickBuySupportItem");
        World.Click(support.gameObject, "OnclickSupportItem", 2);
        World.Click(support.gameObject, "OnclickBuySupportItem");
        Assert.Equal(stones + 100, GameManager.totalStone);
        Assert.Equal(15, GameManager.numberItems[2]);
        Assert.Equal(bigExp, GameManager.numberItems[0]);
        Assert.Equal(0, GameManager.totalGem);
        // This mission's progress matches the 120 gems spent.
        Assert.Equal(120, GameManager.progressMision[16]);
        World.NoErrors();
    }

    [Fact]
    public void AGemPackIsGrantedOnlyWhenTheStorePaysAndIsSaved()
    {
        var shop = Shop(4);
        var packs = shop.systemShop[4];
        // Until StandInStore.Pays is set the purchase is not paid, so gem pack 0 grants nothing.
        World.Click(packs, "OnclickBuyGem", 0);
        Assert.Equal(0, GameManager.totalGem);
        StandInStore.Pays = true;
        World.Click(packs, "OnclickBuyGem", 0);
        // Once paid, gem pack 0 gives 100 gems and coin pack 4 gives 4500000 coins, and the gem
        // total is written to the save.
        World.Click(packs, "OnclickBuyCoin", 4);
        Assert.Equal(100, GameManager.totalGem);
        Assert.Equal(4500000, GameManager.totalCoin);
        Assert.Equal(100, ES2.Load<int>("totalGem"));
        // An unknown product id leaves the gem total unchanged.
        InappController.Buy("com.welritec.sword.warrior.unknown");
        Assert.Equal(100, GameManager.totalGem);
        World.NoErrors();
    }

    /// <summary>
    /// Waits 2.5 s after booting so the map camera's VIP button is visible before it is tapped.
    /// </summary>
    static VIPController Vip()
    {
        World.Fresh();
        GameManager.Tutorial = 10;
        Menu = World.Boot();
        Host.Run(2.5f);
        var map = World.Find<CameraSelectMapController>();
        Assert.True(map.btnVIP.activeSelf);
        World.Click(map.gameObject, "OnclickVIP");
        return World.Find<VIPController>();
    }

    [Fact]
    public void VipBoughtThroughTheStoreUnlocksHero6AndGrantsItsBonuses()
    {
        var vip = Vip();
        int stones = GameManager.totalStone;
        StandInStore.Pays = true;
        // A paid VIP purchase sets isVip, unlocks hero 6, adds 500 stones, 200 gems and 50000
        // coins, hides the VIP button and saves isVip.
        World.Click(vip.gameObject, "OnclickBuyVIP");
        Assert.True(GameManager.isVip);
        Assert.Equal(0, GameManager.key_Player[6]);
        Assert.Equal(stones + 500, GameManager.totalStone);
        Assert.Equal(200, GameManager.totalGem);
        Assert.Equal(50000, GameManager.totalCoin);
        Assert.False(World.Find<CameraSelectMapController>().btnVIP.activeSelf);
        Assert.True(ES2.Load<bool>("isVip"));
        World.NoErrors();
    }

    [Fact]
    public void WatchingTheAdGrantsTheOfferedGift()
    {
        // The gift's roll: seed 1 draws 2 (coins), seed 2 draws 7 (gems).
        foreach (var (seed, coins, gems) in new[] { (1, 6000, 0), (2, 0, 10) })
        {
            World.Fresh();
            // Each seed restarts the world; key_stage is set to 20 before booting.
            GameManager.key_stage = 20;
            Menu = World.Boot();
            // The gift shows from the next arrival, once a video has loaded.
            Assert.NotNull(Program.Tap(Menu.gameObject, "OnclickGift"));
            // Reloading Shop is the next arrival that lets the gift be tapped.
            Host.LoadScene("Shop");
            Host.Step();
            Menu = World.Find<MenuShopController>();
            // Seeding just before the tap fixes the roll, so each seed yields one known reward.
            Host.Seed(seed);
            World.Click(Menu.gameObject, "OnclickGift");
            Host.Step();
            World.Click(World.Find<GiftController>().gameObject, "OnclickWatch");
            Assert.Equal(coins, GameManager.totalCoin);
            Assert.Equal(gems, GameManager.totalGem);
            World.NoErrors();
        }
    }

    [Fact]
    public void ACompletedMissionShowsTheRedDotAndItsRewardIsReceivedOnce()
    {
        World.Fresh();
        GameManager.levelPlayer = 10;
        // Set before booting, these complete the level-10 mission, which turns on the red dot, and
        // 499 kills show up as progressMision[28].
        GameManager.countEnemy = 499;
        Menu = World.Boot();
        Assert.Equal(499, GameManager.progressMision[28]);
        Assert.True(Menu.pointRed.activeSelf);
        World.Click(Menu.gameObject, "OnclickbtnRight", 3);
        var row = World.Find<BonusMissionController>();
        Assert.True(row.buttonReceive.activeSelf);
        Assert.Equal("Reach hero level 10", row.texhMeshnameMission.text);
        World.Act("tap Receive0");
        // A second Receive0 returns a message, so the 1000-coin reward is paid once; a frame later
        // the red dot is gone.
        Assert.NotNull(Program.Act("tap Receive0", out _));
        Assert.Equal(1000, GameManager.totalCoin);
        Assert.True(row.received.activeSelf);
        Host.Step();
        Assert.False(Menu.pointRed.activeSelf);
        World.NoErrors();
    }

    [Fact]
    public void RatingSetsRateAndAWinReportsTheKillCountAsTheScore()
    {
        World.Fresh();
        Menu = World.Boot();
        World.Click(Menu.gameObject, "OnclickRate");
        Assert.Equal(1, GameManager.rate);
        // Stage 0 with 7 kills; the 1000-damage hit on the fort ends the fight, and within 2.5 s
        // the log reports 7 as the score.
        World.Fight(0);
        GameManager.countEnemy = 7;
        Battle.Fort.get_hit(1000);
        Assert.Contains("score 7 reported", World.Log(() => Host.Run(2.5f)));
        World.NoErrors();
    }
}
