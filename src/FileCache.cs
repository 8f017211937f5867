/*
 * Keeps a disk cache of downloaded files, keyed by URL, under the app's persistent data folder. A
 * JSON index maps each URL to a GUID file name inside the files folder. Get serves the cached file
 * when the index points at an existing file; otherwise it downloads through UnityWebRequestHelper,
 * stores the bytes and hands back the new path. The byte, Texture2D and Sprite overloads each add
 * one conversion on top of the path overload.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine.Networking;

public class FileCache : MonoBehaviour
{
    /// <summary>
    /// Creates the folder whenever it is missing, so later paths can be written without a separate
    /// setup step.
    /// </summary>
    static string fileCacheRoot
    {
        get
        {
            DirectoryInfo dirInfo = new DirectoryInfo(Application.persistentDataPath + "/FileCache");
            if (!dirInfo.Exists) dirInfo.Create();
            return dirInfo.FullName;
        }
    }
    static FileInfo fileDir
    {
        get
        {
            return new FileInfo(fileCacheRoot + "/fileDir");
        }
    }
    static string filesRoot
    {
        get
        {
            DirectoryInfo dirInfo = new DirectoryInfo(fileCacheRoot + "/files");
            if (!dirInfo.Exists) dirInfo.Create();
            return dirInfo.FullName;
        }
    }
    /// <summary>
    /// Rereads and parses the index on every get; a missing file or a JSON null yields an empty
    /// map.
    /// </summary>
    static Dictionary<string, string> fileDic
    {
        get
        {
            Dictionary<string, string> dic = null;
            if (fileDir.Exists)
            {
                using (StreamReader sr = fileDir.OpenText())
                {
                    dic = JsonConvert.DeserializeObject<Dictionary<string, string>>(sr.ReadToEnd());
                }
            }
            if (dic == null) dic = new Dictionary<string, string>();
            return dic;
        }
        set
        {
            using (StreamWriter sw = fileDir.CreateText())
            {
                sw.Write(JsonConvert.SerializeObject(value));
            }
            // Saving the index also deletes every file under files that no entry names. This
            // removes the old file after a URL is downloaded again under a new GUID, and any empty
            // download left out of the index.
            DirectoryInfo dirInfo = new DirectoryInfo(filesRoot);
            List<string> names = new List<string>();
            foreach (var item in dirInfo.GetFiles()) names.Add(item.Name);
            foreach (var item in value) names.Remove(item.Value);
            foreach (var item in names) File.Delete(filesRoot + "/" + item);
        }
    }
    static string Set(string key, byte[] bytes)
    {
        var guid = Guid.NewGuid().ToString();
        var path = filesRoot + "/" + guid;
        File.WriteAllBytes(path, bytes);
        // Empty downloads are written and their path returned, but they are not indexed, so the
        // next lookup for that URL downloads again.
        if (bytes.Length > 0)
        {
            var dic = fileDic;
            dic[key] = guid;
            fileDic = dic;
        }
        return path;
    }
    public static void Get(string url, Action<string> action)
    {
        var dic = fileDic;
        var path = filesRoot + "/";
        // For a null, empty or unknown URL the path stays the folder itself, File.Exists is false
        // and a download runs.
        if (!string.IsNullOrEmpty(url) && dic.ContainsKey(url)) path += dic[url];
        if (File.Exists(path))
        {
            if (action != null) action(path);
        }
        else
        {
            UnityWebRequestHelper.Get(url, res =>
            {
                if (action != null) action(Set(url, res.downloadHandler.data));
            });
        }
    }
    public static void Get(string url, Action<byte[]> action)
    {
        Get(url, path =>
        {
            if (action != null) action(File.ReadAllBytes(path));
        });
    }
    public static void Get(string url, Action<Texture2D> action)
    {
        Get(url, bytes =>
        {
            if (action != null)
            {
                Texture2D texture = new Texture2D(0, 0);//宽高可以为0，当图片载入后会自动调整大小
                texture.LoadImage(bytes);
                action(texture);
            }
        });
    }
    public static void Get(string url, Action<Sprite> action)
    {
        Get(url, texture =>
        {
            if (action != null)
            {
                action(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
            }
        });
    }
}
