/*
 * Runs HTTP GET requests as coroutines on a persistent object and hands each result to a callback.
 * Success is true when the request's error is empty, and the body comes as bytes from GetContents
 * or as text from Get.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.Networking;

public class UnityWebHandler : UnitySingleton<UnityWebHandler> {
    public void GetContents(string url, Action<bool, byte[]> callback) {
        StartCoroutine(HandleGet(url, www => callback(string.IsNullOrEmpty(www.error), www.downloadHandler.data)));
    }

    public void Get(string url, Action<bool, object> callback) {
        StartCoroutine(HandleGet(url, www => callback(string.IsNullOrEmpty(www.error), www.downloadHandler.text)));
    }

    IEnumerator HandleGet(string url, Action<UnityWebRequest> callback) {
        using (UnityWebRequest www = UnityWebRequest.Get(url)) {
            yield return www.SendWebRequest();
            if (!string.IsNullOrEmpty(www.error)) {
                Debugger.Log(string.Format("[Request]HTTP Errors:{0} {1}", url, www.error));
            }
            // The body is passed even on failure. The request is disposed right after the callback
            // returns, so the callback must read what it needs before then.
            callback(www);
        }
    }
}
