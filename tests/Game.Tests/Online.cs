// The server's side of a test: requests to the server stand-in as the game sends them, and new players.
using System;
using SimpleJSON;

public static class Online
{
    public static JSONNode Post(params (string field, string value)[] fields)
    {
        World.Server();
        var form = new UnityEngine.WWWForm();
        foreach (var (field, value) in fields) form.AddField(field, value);
        return JSON.Parse(new UnityEngine.WWW("http://game-server.example/UserLogin.php", form).text);
    }

    public static JSONNode Get(string query)
    {
        World.Server();
        return JSON.Parse(new UnityEngine.WWW("http://game-server.example/UserLogin.php?" + query).text);
    }

    public static string NewId() { return "p" + Guid.NewGuid().ToString("N"); }

    // A new player name of 4-10 letters, free on the server.
    public static string NewName() { return "P" + Guid.NewGuid().ToString("N").Substring(0, 8).Replace('0', 'a').Replace('1', 'b'); }

    public static int Rank(string id) { return Get("GetUser&userID=" + id)["UserData"][0]["rank"].AsInt; }
}
