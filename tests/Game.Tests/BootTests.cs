using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests
{
    [Fact]
    public void FirstStartLoadsShopCreatesTheBagAndShowsCounters()
    {
        World.Fresh();
        Host.LoadScene("LoadingShop");
        Assert.True(Host.RunUntil(() => SceneManager.GetActiveScene().name == "Shop", 5));
        Host.Run(0.2f);
        var menu = Object.FindObjectOfType<MenuShopController>();
        Assert.Equal(40, DataController.ItemBags.Count);
        for (int i = 0; i < 40; i++) Assert.Equal(i, DataController.ItemBags[i].ItemID);
        Assert.Equal(1, GameManager.FirstTimeStartGame);
        Assert.Equal("0", menu.textMeshCoin.text);
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "myfileDota.txt")));
        World.NoErrors();
    }
}
