/*
 * Boots the game from a clean state to check the first start, then saves through Host.Pause(true)
 * and boots again over that save to check that each kind of value comes back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// J1 boot and J2 save and restore.
public class BootTests
{
    [Fact]
    public void FirstStartLoadsShopCreatesTheBagAndShowsCounters()
    {
        World.Fresh();
        var menu = World.Boot();
        // The bag's 40 items have an ItemID equal to their index, and other tests rely on this
        // when they treat ItemBags[5] and GetListItemByID(5) as the same item.
        Assert.Equal(40, DataController.ItemBags.Count);
        for (int i = 0; i < 40; i++) Assert.Equal(i, DataController.ItemBags[i].ItemID);
        Assert.Equal(1, GameManager.FirstTimeStartGame);
        Assert.Equal("0", menu.textMeshCoin.text);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "myfileDota.txt")));
        World.NoErrors();
    }

    [Fact]
    public void PauseSavesEveryKindOfValueAndTheNextStartReadsItBack()
    {
        World.Fresh();
        World.Boot();
        GameManager.totalCoin = 1234;
        GameManager.ExpPlayer = 12.5f;
        GameManager.levelSkill[3] = 5;
        GameManager.EXPUnit[2] = 300.5f;
        GameManager.isVip = true;
        GameManager.UserID = "player-1";
        DataController.ItemBags[7].levelUpgrade = 4;
        DataController.ItemBags[7].isUse = 1;
        Host.Pause(true);

        // keepSave clears the statics (totalCoin reads 0) but keeps the save, so after Boot the
        // int, float, array, bool, string and bag values can only come from it.
        World.Fresh(keepSave: true);
        Assert.Equal(0, GameManager.totalCoin);
        World.Boot();
        Assert.Equal(1234, GameManager.totalCoin);
        Assert.Equal(12.5f, GameManager.ExpPlayer);
        Assert.Equal(5, GameManager.levelSkill[3]);
        Assert.Equal(300.5f, GameManager.EXPUnit[2]);
        Assert.True(GameManager.isVip);
        Assert.Equal("player-1", GameManager.UserID);
        Assert.Equal(1, GameManager.FirstTimeStartGame);
        Assert.Equal(40, DataController.ItemBags.Count);
        Assert.Equal(4, DataController.GetListItemByID(7).levelUpgrade);
        Assert.Equal(1, DataController.GetListItemByID(7).isUse);
        World.NoErrors();
    }
}
