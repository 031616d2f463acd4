using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Sends a request as a coroutine on owner: GET puts the params in the query, POST in a form body.
/// The callback gets the reply text, or null on a network or HTTP error.
/// </summary>
public static class HttpHelper
{
    public enum MethodType
    {
        GET,
        POST,
    }

    public static class DataType
    {
        public const string TEXT = "TEXT";
    }

    public static void Request(MonoBehaviour owner, string url, MethodType method, Dictionary<string, object> param, Action<object> callback, string dataType)
    {
        owner.StartCoroutine(Send(url, method, param, callback));
    }

    static IEnumerator Send(string url, MethodType method, Dictionary<string, object> param, Action<object> callback)
    {
        string form = string.Join("&", param.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(Convert.ToString(p.Value))));
        UnityWebRequest request;
        if (method == MethodType.GET)
        {
            request = UnityWebRequest.Get(url + "?" + form);
        }
        else
        {
            request = UnityWebRequest.Post(url, form);
            // The raw body keeps the form as built here; Post would encode it once more.
            request.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(form));
            request.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        }
        yield return request.SendWebRequest();

        if (request.isNetworkError || request.isHttpError)
        {
            Debug.LogError(url + " " + request.error);
            callback(null);
        }
        else
        {
            callback(request.downloadHandler.text);
        }
    }
}
