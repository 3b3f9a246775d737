using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// HTTP requests as coroutines. Callbacks run only on success; a failure is logged and nothing is
/// called.
/// </summary>
public class NetWorkMamager : MonoSingleton<NetWorkMamager>
{
    /// <summary>
    /// POSTs body as JSON to url and calls back with the reply text.
    /// </summary>
    public IEnumerator PostByString(string url, byte[] body, Action<string> callback)
    {
        using (UnityWebRequest request = new UnityWebRequest(url, "POST"))
        {
            request.uploadHandler = new UploadHandlerRaw(body);
            request.downloadHandler = new DownloadHandlerBuffer();
            request.SetRequestHeader("Content-Type", "application/json");
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.Log("PostByString " + url + " failed: " + request.error);
                yield break;
            }
            if (callback != null)
                callback(request.downloadHandler.text);
        }
    }

    /// <summary>
    /// Downloads an image and calls back with it as a texture.
    /// </summary>
    public static IEnumerator LoadImageAsync(string url, Action<Texture2D> callback)
    {
        using (UnityWebRequest request = UnityWebRequestTexture.GetTexture(url))
        {
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.Success)
            {
                Debug.Log("LoadImageAsync " + url + " failed: " + request.error);
                yield break;
            }
            if (callback != null)
                callback(DownloadHandlerTexture.GetContent(request));
        }
    }
}
