// The start: does Unity's part for the game (scenes, frames, the player's input, quit) and prints what the screen shows.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    const float Frame = 1 / 30f;

    public static void Main()
    {
        Console.WriteLine("Save folder: " + Application.persistentDataPath + (ES2.Exists("FirstTimeStartGame") ? " (saved progress found)" : " (no save: new game)"));
        Scenes.Register();
        Host.LoadScene("LoadingShop");
        var lines = new ConcurrentQueue<string>();
        var input = Task.Run(() => { for (string line; (line = Console.ReadLine()) != null;) lines.Enqueue(line); });
        string scene = "";
        int waiting = 0;
        for (int frame = 0, shown = 1; !input.IsCompleted || !lines.IsEmpty || waiting > 0; frame++)
        {
            Host.Step(Frame);
            // A new scene is shown once its objects have started, then every second and after each action.
            if (SceneManager.GetActiveScene().name != scene) { scene = SceneManager.GetActiveScene().name; shown = frame + 2; }
            if (frame == shown || frame % 30 == 0) Console.WriteLine(Screen());
            if (waiting > 0) { waiting--; continue; }
            if (lines.TryDequeue(out var line) && line.Trim() != "")
            {
                string said = Act(line.Trim(), out waiting);
                if (said != null) Console.WriteLine("> " + said);
                Console.WriteLine(Screen());
            }
            else Thread.Sleep(33);
        }
        Host.Quit();
        Console.WriteLine("Quit: progress saved.");
    }

    // One typed line: the player's action, delivered as Unity delivers it. Returns why it could not be, or null.
    public static string Act(string line, out int waitFrames)
    {
        waitFrames = 0;
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0].ToLowerInvariant();
        var target = words.Length > 1 ? Find(words[1], words.Length > 2 ? words[2] : null) : null;
        if (verb == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            waitFrames = (int)Math.Round(seconds / Frame);
            return null;
        }
        if (verb == "release") { Host.Mouse(Input.mousePosition, false); return null; }
        if (verb == "swipe") return Swipe();
        if (verb == "look")
        {
            if (words.Length > 1 && target == null) return "nothing named " + words[1] + " is on screen";
            Console.WriteLine(Look(target));
            return null;
        }
        if (words.Length < 2) return "say what: tap, touch, doubletap, hold, release, type, swipe, look or wait (see README)";
        if (target == null) return "nothing named " + words[1] + " is on screen";
        // A tap on an object, a touch or a hold lands on the object itself, where the front-most collider takes it.
        string cover = verb == "touch" || verb == "doubletap" || verb == "hold" || verb == "tap" && words.Length == 2 ? Cover(target) : null;
        if (cover != null) return words[1] + " is covered by " + cover;
        switch (verb)
        {
            case "tap":
                if (words.Length == 2)
                {
                    var button = target.GetComponent<tk2dUIItem>();
                    if (button == null) return words[1] + " is not a button: say the method to send it";
                    return button.SimulateClick() ? null : words[1] + " is locked (its collider is off)";
                }
                int index = -1;
                if (words.Length > 3 && !int.TryParse(words[3], out index)) return "the index must be a number";
                return Tap(target, words[2], index);
            case "touch":
            case "doubletap":
                Host.Touch(target, verb == "doubletap");
                return null;
            case "hold":
                Host.Mouse(OnScreen(target.transform.position), true);
                return null;
            case "type":
                var field = target.GetComponentInChildren<tk2dUITextInput>();
                if (field == null) return words[1] + " holds no text input";
                field.Text = string.Join(" ", words.Skip(2));
                return null;
        }
        return "unknown action " + words[0];
    }

    // A tap on a button that sends the method to the target, carrying the IndexController index where it has one:
    // the button the layout holds for it, only while it is on screen with its collider on; else one made as the editor makes it.
    public static string Tap(GameObject target, string method, int index = -1)
    {
        var held = Host.Objects(true).Select(g => g.GetComponent<tk2dUIItem>()).Where(b => b != null && b.sendMessageTarget == target
            && b.SendMessageOnClickMethodName == method && (index < 0 || b.GetComponent<IndexController>()?.index == index)).ToList();
        if (held.Count > 0)
        {
            var shown = held.Where(b => b.gameObject.activeInHierarchy).ToList();
            if (shown.Count == 0) return method + " on " + target.name + " is not on screen";
            var reached = shown.Where(b => Cover(b.gameObject) == null).ToList();
            if (reached.Count == 0) return method + " on " + target.name + " is covered by " + Cover(shown[0].gameObject);
            return reached.Any(b => b.SimulateClick()) ? null : method + " on " + target.name + " is locked (its collider is off)";
        }
        string cover = Cover(target);
        if (cover != null) return method + " on " + target.name + " is covered by " + cover;
        var button = new GameObject(method);
        bool sent = Scenes.Button(button, target, method, index).SimulateClick();
        UnityEngine.Object.DestroyImmediate(button);
        return sent ? null : target.name + " has no " + method;
    }

    // In the game the front-most collider takes a tap: the popup opened last covers the scene and the popups under it, and
    // a confirm box or question open in it (tagged Box) covers the rest; the tutorial's pointer is placed in front of all
    // (z -2 to -5). What covers the object, or null.
    static string Cover(GameObject go)
    {
        for (var t = go.transform; t != null; t = t.parent) if (t.GetComponent<TutorialController>() != null) return null;
        var front = Popups().LastOrDefault();
        var cover = Host.Objects().LastOrDefault(g => g.tag == "Box" && (front == null || Under(g.transform, front.transform))) ?? front;
        return cover == null || Under(go.transform, cover.transform) ? null : cover.name.Replace("(Clone)", "");
    }

    // The ultimate's slash: the finger sweeps across the screen and the trail follows it, touching what it passes.
    static string Swipe()
    {
        var trail = UnityEngine.Object.FindObjectOfType<TrailController>();
        if (trail == null || !GameManager.isStop) return "nothing to swipe: the ultimate is not on";
        float x = Camera.main.transform.position.x;
        for (float dx = -10; dx <= 10; dx += 0.5f)
        {
            trail.transform.position = new Vector3(x + dx, -0.8f, 0);
            Host.Step(Frame);
        }
        trail.transform.position = new Vector3(x, 5, 0);
        return null;
    }

    // An active object by its name, a prefab's copy by its path too ("Menu/Battle" for "Menu/Battle(Clone)"):
    // one whose components take the method, else one the game's code runs on, else a scene's own (a root) first.
    static GameObject Find(string name, string method = null)
    {
        var all = Host.Objects().Where(g => g.name == name || g.name == name + "(Clone)").OrderBy(g => g.transform.parent == null ? 0 : 1).ToList();
        var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
        return all.FirstOrDefault(g => method != null && Host.Behaviours(g).Any(c => c.GetType().GetMethod(method, flags) != null))
            ?? all.FirstOrDefault(g => Host.Behaviours(g).Any()) ?? all.FirstOrDefault();
    }

    // What the screen shows under the object, or under each popup open: its texts (tk2d's and the names' TextMesh), then
    // the buttons on screen there that a tap reaches, by name.
    static string Look(GameObject under)
    {
        var roots = under != null ? new List<GameObject> { under } : Popups();
        if (roots.Count == 0) return "no popup is open: look <object> shows one";
        var lines = new List<string>();
        foreach (var root in roots)
        {
            var shown = Host.Objects().Where(g => Under(g.transform, root.transform)).ToList();
            lines.Add("[" + root.name.Replace("(Clone)", "") + "]");
            foreach (var g in shown)
            {
                string text = g.GetComponent<tk2dTextMesh>()?.text ?? g.GetComponent<TextMesh>()?.text;
                if (!string.IsNullOrEmpty(text)) lines.Add("  " + g.name + ": " + text.Replace("\n", " "));
            }
            var buttons = shown.Where(g => g.GetComponent<tk2dUIItem>() != null && g.GetComponent<Collider>()?.enabled == true && Cover(g) == null).Select(g => g.name).ToList();
            lines.Add("  buttons: " + (buttons.Count > 0 ? string.Join(", ", buttons) : "none"));
        }
        return string.Join("\n", lines);
    }

    static bool Under(Transform t, Transform root)
    {
        for (; t != null; t = t.parent) if (t == root) return true;
        return false;
    }

    static List<GameObject> Popups()
    {
        return Host.Objects().Where(g => g.name.EndsWith("(Clone)") && (g.name.StartsWith("Menu/") || g.name.StartsWith("GamePlay/System")) && Host.Behaviours(g).Any()).ToList();
    }

    // Where a point of the world is on the screen of the main camera (Camera.ScreenToWorldPoint the other way).
    static Vector3 OnScreen(Vector3 p)
    {
        var camera = Camera.main;
        float unit = camera.orthographicSize * 2 / UnityEngine.Screen.height;
        var c = camera.transform.position;
        return new Vector3((p.x - c.x) / unit + UnityEngine.Screen.width / 2f, (p.y - c.y) / unit + UnityEngine.Screen.height / 2f, 0);
    }

    static string X(Component c)
    {
        return c == null ? "" : c.transform.position.x.ToString("0.0", CultureInfo.InvariantCulture);
    }

    // One line of what the screen shows now.
    public static string Screen()
    {
        string scene = SceneManager.GetActiveScene().name;
        var parts = new List<string>();
        var bar = UnityEngine.Object.FindObjectOfType<LoadingShopController>()?.clipBar ?? UnityEngine.Object.FindObjectOfType<LoadingGamePlayController>()?.clipBar;
        if (bar != null) parts.Add("loading " + (1 + bar.ClipRect.x).ToString("P0", CultureInfo.InvariantCulture));
        if (scene == "Shop")
            parts.Add("stage " + GameManager.key_stage + ", hero level " + GameManager.levelPlayer);
        if (scene == "GamePlay")
        {
            var player = UnityEngine.Object.FindObjectOfType<PlayerController>();
            var house = UnityEngine.Object.FindObjectOfType<MyHouseController>();
            var fort = UnityEngine.Object.FindObjectOfType<MonsterHouseController>();
            var prison = UnityEngine.Object.FindObjectOfType<PrisonController>();
            var enemies = GameManager.Enemy.Where(e => e).Select(e => e.transform.position.x).ToList();
            parts.Add("hero " + player?.textMeshHealthProgress.text + " at x " + X(player) + ", house " + house?.healthMaxHouse + ", fort " + (fort == null ? "fallen" : fort.healthMaxHouse.ToString())
                + (prison != null ? ", cart at x " + X(prison) : "") + ", enemies " + enemies.Count
                + (enemies.Count > 0 ? " (nearest at x " + enemies.Min().ToString("0.0", CultureInfo.InvariantCulture) + ")" : "") + (GameManager.isStop ? ", ultimate on" : ""));
            var ui = UnityEngine.Object.FindObjectOfType<UIGamePlayController>();
            if (ui != null && ui.Question.activeSelf) parts.Add("the hero fell: revive for 50 gems? (UIGamePlay OnclickOK or OnclickNO)");
        }
        if (scene == "GamePVP")
            parts.Add("hero " + UnityEngine.Object.FindObjectOfType<PlayerPVPController>()?.textMeshHealthProgress.text
                + ", enemy hero " + UnityEngine.Object.FindObjectOfType<PlayerEnemyPVP>()?.textMeshHealthProgress.text);
        if ((scene == "GamePlay" || scene == "GamePVP") && (GameManager.isWin || GameManager.isLose)) parts.Add(GameManager.isWin ? "won" : "lost");
        if (scene != "LoadingShop") parts.Add("coins " + GameManager.totalCoin + ", gems " + GameManager.totalGem);
        var popups = Popups().Select(g => g.name.Substring(0, g.name.Length - 7)).ToList();
        if (popups.Count > 0) parts.Add("popups: " + string.Join(", ", popups));
        if (UnityEngine.Object.FindObjectOfType<TutorialController>() != null) parts.Add("tutorial hand on screen (tap Hand)");
        var notice = UnityEngine.Object.FindObjectOfType<NotificeController>();
        if (notice != null) parts.Add("notice " + notice.type + ": " + notice.textmesh.text);
        return "[" + scene + "] " + string.Join(" | ", parts);
    }
}
