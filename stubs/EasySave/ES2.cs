// Replacement for Easy Save 2: values as JSON in real files under Application.persistentDataPath; "file?tag=t" keeps tags in one file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class ES2
{
    internal static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

    static string Path(string key, out string tag)
    {
        int q = key.IndexOf("?tag=", StringComparison.Ordinal);
        tag = q < 0 ? "" : key.Substring(q + 5);
        return System.IO.Path.Combine(Application.persistentDataPath, q < 0 ? key : key.Substring(0, q));
    }

    static JsonObject Read(string file)
    {
        return File.Exists(file) ? JsonNode.Parse(File.ReadAllText(file)) as JsonObject ?? new JsonObject() : new JsonObject();
    }

    public static void Save<T>(T data, string identifier)
    {
        var file = Path(identifier, out var tag);
        var all = Read(file);
        // Values are kept as JSON nodes, where Easy Save 2 writes its own binary format, so files
        // saved here and by Easy Save 2 cannot be read by each other.
        all[tag] = JsonSerializer.SerializeToNode(data, options);
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(file, all.ToJsonString());
    }

    public static bool Exists(string identifier)
    {
        var file = Path(identifier, out var tag);
        return File.Exists(file) && Read(file).ContainsKey(tag);
    }

    public static T Load<T>(string identifier)
    {
        var file = Path(identifier, out var tag);
        var all = Read(file);
        if (!all.ContainsKey(tag)) throw new Exception("ES2: no data saved with identifier '" + identifier + "'");
        return all[tag].Deserialize<T>(options);
    }

    public static T[] LoadArray<T>(string identifier) { return Load<T[]>(identifier); }
    public static List<T> LoadList<T>(string identifier) { return Load<List<T>>(identifier); }
}

// Easy Save 2's web part: uploads a value to ES2.php and downloads a file's tags from it.
public class ES2Web
{
    readonly string url;
    JsonObject downloaded;
    public bool isError;
    public string error, errorCode;

    public ES2Web(string url) { this.url = url; }

    IEnumerator Send(WWW w)
    {
        yield return w;
        isError = w.error != null;
        if (isError) { error = w.error; errorCode = w.error.Split(' ')[0]; }
    }

    public IEnumerator Upload<T>(T data)
    {
        var form = new WWWForm();
        form.AddField("data", JsonSerializer.Serialize(data, ES2.options));
        return Send(new WWW(url, form));
    }

    public IEnumerator Download()
    {
        var w = new WWW(url);
        yield return Send(w);
        if (!isError) downloaded = JsonNode.Parse(w.text) as JsonObject;
    }

    public T Load<T>(string tag) { return downloaded[tag].Deserialize<T>(ES2.options); }
    public List<T> LoadList<T>(string tag) { return Load<List<T>>(tag); }
}
