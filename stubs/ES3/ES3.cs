// Easy Save 3（セーブ用アセット）の代わり: ES3.Save / Load / KeyExists。
// 指定のファイルに、キーごとの値を JSON で本当に保存する。クラスは公開フィールド（と [SerializeField]）だけを読み書きする。
// パスの区切りは \ と / のどちらでもよい。
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization.Metadata;

public static class ES3
{
    static readonly JsonSerializerOptions options = new JsonSerializerOptions
    {
        WriteIndented = true,
        TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
    };

    /// <summary>Unity と同じく、公開フィールドと [SerializeField] のフィールドだけを保存対象にする</summary>
    static void FieldsOnly(JsonTypeInfo info)
    {
        if (info.Kind != JsonTypeInfoKind.Object) return;
        info.Properties.Clear();
        foreach (FieldInfo f in info.Type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(UnityEngine.SerializeField)) || f.IsDefined(typeof(NonSerializedAttribute))) continue;
            JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name);
            p.Get = f.GetValue;
            p.Set = f.SetValue;
            info.Properties.Add(p);
        }
    }

    static string Normalize(string filePath) => filePath.Replace('\\', '/');

    static JsonObject ReadFile(string filePath)
    {
        string path = Normalize(filePath);
        return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject() : new JsonObject();
    }

    public static void Save<T>(string key, T value, string filePath)
    {
        // A relative path resolves against the process's working directory in this stub, whereas
        // Easy Save 3 places relative paths under Application.persistentDataPath.
        string path = Normalize(filePath);
        JsonObject root = ReadFile(path);
        root[key] = JsonSerializer.SerializeToNode(value, options);
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(path, root.ToJsonString(options));
    }

    public static T Load<T>(string key, string filePath)
    {
        JsonObject root = ReadFile(filePath);
        if (!root.TryGetPropertyValue(key, out JsonNode node)) throw new KeyNotFoundException($"Key \"{key}\" was not found in file \"{filePath}\".");
        return node.Deserialize<T>(options);
    }

    public static T Load<T>(string key, string filePath, T defaultValue) =>
        KeyExists(key, filePath) ? Load<T>(key, filePath) : defaultValue;

    public static bool KeyExists(string key, string filePath) => ReadFile(filePath).ContainsKey(key);
}
