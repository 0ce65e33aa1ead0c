// The start: does Unity's part for the game (scenes, frames, quit) and prints what the screen shows, until input ends.
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Console.WriteLine("Save folder: " + Application.persistentDataPath + (ES2.Exists("FirstTimeStartGame") ? " (saved progress found)" : " (no save: new game)"));
        Scenes.Register();
        Host.LoadScene("LoadingShop");
        var input = Task.Run(() => { while (Console.ReadLine() != null) { } });
        string scene = "";
        for (int frame = 0, shown = 1; !input.IsCompleted; frame++)
        {
            Host.Step(1 / 30f);
            // A new scene is shown once its objects have started, then every second.
            if (SceneManager.GetActiveScene().name != scene) { scene = SceneManager.GetActiveScene().name; shown = frame + 2; }
            if (frame == shown || frame % 30 == 0) Screen(scene);
            Thread.Sleep(33);
        }
        Host.Quit();
        Console.WriteLine("Quit: progress saved.");
    }

    // One line of what is on screen now.
    static void Screen(string scene)
    {
        var loading = UnityEngine.Object.FindObjectOfType<LoadingShopController>();
        var menu = UnityEngine.Object.FindObjectOfType<MenuShopController>();
        if (loading != null)
            Console.WriteLine("[LoadingShop] loading bar " + (1 + loading.clipBar.ClipRect.x).ToString("P0"));
        else if (menu != null)
            Console.WriteLine("[Shop] coins " + menu.textMeshCoin.text + ", gems " + menu.textMeshGem.text + ", items in bag " + DataController.ItemBags.Count
                + ", stage " + GameManager.key_stage + ", hero level " + GameManager.levelPlayer + ", first start done " + GameManager.FirstTimeStartGame);
        else
            Console.WriteLine("[" + scene + "]");
    }
}
