/*
 * Lazily created singleton around LitJson. Its constructor registers exporters for Vector2 and
 * Vector3. Its methods save an object as a JSON file, read a local JSON file, or download several
 * JSON tables one after another in a coroutine and return them as one dictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using System.IO;
using UnityEngine.Networking;

public class JsonController
{
    private static JsonController _Instance;

    /// <summary>
    /// Registration happens on first access, so the vector exporters apply only to
    /// JsonMapper.ToJson calls made after this property is first read.
    /// </summary>
    public static JsonController Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = new JsonController();
            }

            return _Instance;
        }
    }


    /// <summary>
    /// 给JsonMapper添加序列化方式
    /// </summary>
    public JsonController()
    {
        // Each component is written as a string from float.ToString, e.g. {"x":"1.5","y":"2"},
        // which Solder.Deserialization parses back.
        Action<Vector2, JsonWriter> writeVector2 = ( v2,w ) =>
        {
            w.WriteObjectStart();

            w.WritePropertyName("x");
            w.Write(v2.x.ToString());

            w.WritePropertyName("y");
            w.Write(v2.y.ToString());

            w.WriteObjectEnd();
        };

        JsonMapper.RegisterExporter<Vector2>(( v2, w ) =>
        {
            writeVector2(v2, w);
        });


        Action<Vector3, JsonWriter> writeVector3 = (v3, w) =>
        {
            w.WriteObjectStart();

            w.WritePropertyName("x");
            w.Write(v3.x.ToString());
            w.WritePropertyName("y");
            w.Write(v3.y.ToString());
            w.WritePropertyName("z");
            w.Write(v3.z.ToString());

            w.WriteObjectEnd();
        };

        JsonMapper.RegisterExporter<Vector3>((v3, w) =>
        {
            writeVector3(v3, w);
        });
    }


    public void Init() {


    }

    public void SaveJson(string path, object o)
    {
        string root = Path.GetDirectoryName(path);
        if (!Directory.Exists(root))
        {
            Directory.CreateDirectory(root);
        }
        JsonData data = (JsonData)JsonMapper.ToJson(o);
        File.WriteAllText(path, data.ToString());
    }

    /// <summary>
    /// 从本地读取json文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public JsonData ReadFromFile(string path)
    {
        string str = File.ReadAllText(path).ToString();
        return JsonMapper.ToObject(str);
    }

    /// <summary>
    /// unity的WWW加载本地配置
    /// </summary>
    public IEnumerator WWWReadFromFile(string root, string[] paths , Action<Dictionary<string,JsonData>> ac)
    {
        Dictionary<string, JsonData> allDatas = new Dictionary<string, JsonData>();
        // Each URL is root plus the table entry, so root must end with a separator; results are
        // keyed by the entry.
        for (int i = 0; i < paths.Length; i++) {
            string tablename = paths[i];
            string _url = root + tablename;

            UnityWebRequest www = UnityWebRequest.Get(_url);
            yield return www.SendWebRequest();

            if (www.isHttpError || www.isNetworkError)
            {
                Debug.LogError("UnityWebRequest加载出错");
                // A failed request ends the coroutine without calling ac, so tables already
                // fetched are dropped.
                yield break;
            }

            JsonData data = JsonMapper.ToObject(www.downloadHandler.text.ToString());
            // Add throws if paths lists the same table twice.
            allDatas.Add(tablename, data);
        }
        ac?.Invoke(allDatas);
    }
}
