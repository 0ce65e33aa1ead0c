// Stand-in for the game's PVP server (UserLogin.php, ES2.php) and the geo lookup (/json/): all state in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

public class GameServer
{
    class User
    {
        public string id, name, country, timeZone, avatar = "";
        public int rank, level, energy = 10;
        public bool rewardReceived;
        public readonly List<(User other, int victory, int attack)> history = new List<(User, int, int)>();
    }

    readonly List<User> users = new List<User>();
    readonly Dictionary<string, JsonObject> files = new Dictionary<string, JsonObject>();

    static JsonObject Message(string key, string en, string vn)
    {
        return new JsonObject { [key] = new JsonObject { ["messageEN"] = en, ["messageVN"] = vn } };
    }
    static JsonObject Profile(User u)
    {
        return new JsonObject { ["userID"] = u.id, ["userName"] = u.name, ["rank"] = u.rank, ["level"] = u.level, ["country"] = u.country, ["avatar"] = u.avatar };
    }
    User Find(string id) { return users.FirstOrDefault(u => u.id == id); }

    // Answers one UserLogin.php command (a bare flag in the query, or a form field); null for an empty answer.
    string Answer(Func<string, bool> has, Func<string, string> get)
    {
        lock (users)
        {
            var me = Find(get("userID"));
            if (has("CreateUser"))
            {
                string name = get("userName");
                if (me != null || users.Any(u => u.name == name)) return Message("Warning", "This name or account is taken.", "Tên hoặc tài khoản đã tồn tại.").ToJsonString();
                me = new User { id = get("userID"), name = name, level = int.Parse(get("level") ?? "1"), country = get("country"), timeZone = get("timeZone"), avatar = get("avatar") ?? "", rank = users.Count + 1 };
                users.Add(me);
                var ok = Message("Success", "Welcome, " + name + "!", "Chào mừng " + name + "!");
                ok["Success"]["rank"] = me.rank;
                return ok.ToJsonString();
            }
            if (has("Top")) return new JsonObject { ["Top"] = new JsonArray(users.OrderBy(u => u.rank).Take(20).Select(u => (JsonNode)Profile(u)).ToArray()) }.ToJsonString();
            if (me == null) return Message("Needed", "Please create your account.", "Hãy tạo tài khoản.").ToJsonString();
            if (has("GetUser"))
                return new JsonObject { ["UserData"] = new JsonArray(new JsonObject { ["rank"] = me.rank, ["userName"] = me.name, ["energy"] = me.energy, ["country"] = me.country }) }.ToJsonString();
            if (has("updateLevelUser")) { me.level = int.Parse(get("level")); return Message("Success", "Level updated.", "Đã cập nhật cấp.").ToJsonString(); }
            if (has("FindCompetitor"))
            {
                var near = users.Where(u => u != me && files.TryGetValue(u.id, out var f) && f.ContainsKey("Info") && f.ContainsKey("items"))
                                .OrderBy(u => Math.Abs(u.rank - me.rank)).Take(3).ToList();
                if (near.Count == 0) return Message("Warning", "No opponent found.", "Không tìm thấy đối thủ.").ToJsonString();
                return new JsonObject { ["Success"] = new JsonArray(near.Select(u => (JsonNode)Profile(u)).ToArray()) }.ToJsonString();
            }
            if (has("ChoiceBattle"))
            {
                if (me.energy <= 0) return Message("Warning", "You have no energy left.", "Bạn đã hết lượt.").ToJsonString();
                me.energy--;
                return Message("Success", "Battle chosen.", "Đã chọn trận.").ToJsonString();
            }
            if (has("ResetEnergy")) { me.energy = 10; return Message("Success", "Energy restored.", "Đã hồi lượt.").ToJsonString(); }
            if (has("ChangeRank") || has("LoseMatch"))
            {
                var other = users.FirstOrDefault(u => u.rank == int.Parse(get("rankCompretitor")));
                if (other == null) return Message("Warning", "Opponent not found.", "Không tìm thấy đối thủ.").ToJsonString();
                bool won = has("ChangeRank");
                // The winner takes the loser's rank when it is the better one.
                var winner = won ? me : other;
                var loser = won ? other : me;
                if (loser.rank < winner.rank) { int r = loser.rank; loser.rank = winner.rank; winner.rank = r; }
                me.history.Add((other, won ? 1 : 0, 1));
                other.history.Add((me, won ? 0 : 1, 0));
                return Message("Success", "Match saved.", "Đã lưu trận.").ToJsonString();
            }
            if (has("History"))
            {
                if (me.history.Count == 0) return null;
                // The latest matches first, as many as the history board has rows.
                return new JsonObject { ["History"] = new JsonArray(Enumerable.Reverse(me.history).Take(10).Select(h => (JsonNode)new JsonObject {
                    ["User"] = new JsonObject { ["name"] = h.other.name, ["rank"] = h.other.rank, ["country"] = h.other.country, ["victory"] = h.victory, ["attack"] = h.attack }
                }).ToArray()) }.ToJsonString();
            }
            if (has("RankUser"))
                return new JsonObject { ["Success"] = new JsonObject { ["rankReward"] = me.rank, ["isReward"] = me.rewardReceived ? 0 : 1 } }.ToJsonString();
            if (has("postRankReward"))
            {
                if (me.rewardReceived) return Message("Warning", "Reward already received.", "Đã nhận thưởng.").ToJsonString();
                me.rewardReceived = true;
                return Message("Success", "Reward received.", "Đã nhận thưởng.").ToJsonString();
            }
            return Message("Warning", "Unknown request.", "Yêu cầu không hợp lệ.").ToJsonString();
        }
    }

    async Task UserLogin(HttpContext c)
    {
        string text;
        if (c.Request.HasFormContentType)
        {
            var form = await c.Request.ReadFormAsync();
            text = Answer(k => form.ContainsKey(k), k => form.ContainsKey(k) ? form[k].ToString() : null);
        }
        else text = Answer(k => c.Request.Query.ContainsKey(k), k => c.Request.Query.ContainsKey(k) ? c.Request.Query[k].ToString() : null);
        await c.Response.WriteAsync(text ?? "");
    }

    // Easy Save 2's web storage: a file per user name, a value per tag.
    async Task ES2(HttpContext c)
    {
        string file = c.Request.Query["webfilename"], tag = c.Request.Query["tag"];
        if (c.Request.HasFormContentType)
        {
            var form = await c.Request.ReadFormAsync();
            lock (files)
            {
                if (!files.TryGetValue(file, out var f)) files[file] = f = new JsonObject();
                f[tag] = JsonNode.Parse(form["data"].ToString());
            }
            await c.Response.WriteAsync("Success");
            return;
        }
        string json;
        lock (files) json = files.TryGetValue(file, out var f) && f.ContainsKey(tag) ? f.ToJsonString() : null;
        if (json == null) { c.Response.StatusCode = 404; await c.Response.WriteAsync("File does not exist"); return; }
        await c.Response.WriteAsync(json);
    }

    // Geo lookup: this machine's own region and time zone.
    static Task Geo(HttpContext c)
    {
        var answer = new JsonObject { ["country_code"] = RegionInfo.CurrentRegion.TwoLetterISORegionName, ["time_zone"] = TimeZoneInfo.Local.Id };
        return c.Response.WriteAsync(answer.ToJsonString());
    }

    public static WebApplication Start(string url)
    {
        var builder = WebApplication.CreateBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        var server = new GameServer();
        app.Map("/UserLogin.php", server.UserLogin);
        app.Map("/ES2.php", server.ES2);
        app.Map("/json/", Geo);
        app.Urls.Add(url);
        app.StartAsync().Wait();
        return app;
    }

    public static void Main()
    {
        string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8085";
        var app = Start("http://127.0.0.1:" + port);
        Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port);
        app.WaitForShutdownAsync().Wait();
    }
}
