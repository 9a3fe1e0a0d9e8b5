/*
 * Runs HTTP requests as coroutines on this singleton and hands the response text to callbacks.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;

public class URLPost : UnitySingleton<URLPost> {
	/// <summary>
	/// This overload issues a GET request; the callback gets the body text, or null when the
	/// request reports an error.
	/// </summary>
	public void Post(string url, System.Action<object> callback){
		StartCoroutine(HandleReq(url, callback));
    }
	IEnumerator HandleReq(string url, System.Action<object> callback){
		using (UnityWebRequest www = UnityWebRequest.Get(url)) {
			yield return www.SendWebRequest();
			if(!string.IsNullOrEmpty(www.error)){
				Debugger.Log(string.Format("[Request]HTTP Errors:{0}", www.error));
				callback(null);
			}else if(www.isDone){
				callback(www.downloadHandler.text);
			}
		}
    }
	
    /// <summary>
    /// Sends the form as a POST; the callback follows the same rule as in the GET overload.
    /// </summary>
    public void Post(string url, WWWForm wf, System.Action<object> callback){
		StartCoroutine(HandleReq(url, wf, callback));
    }
	IEnumerator HandleReq(string url, WWWForm wf, System.Action<object> callback){
		using (UnityWebRequest www = UnityWebRequest.Post(url, wf)) {
			yield return www.SendWebRequest();
			if(!string.IsNullOrEmpty(www.error)){
				Debugger.Log(string.Format("[Request]HTTP Errors:{0}", www.error));
				callback(null);
			}else if(www.isDone){
				callback(www.downloadHandler.text);
			}
		}
    }

    /// <summary>
    /// Two-callback form: failed, if given, receives the error string, and success receives the
    /// body text.
    /// </summary>
    IEnumerator HandleReq(string url, WWWForm wf, System.Action<object> success, System.Action<object> failed) {
        using (UnityWebRequest www = UnityWebRequest.Post(url, wf)) {
            yield return www.SendWebRequest();
            if ( !string.IsNullOrEmpty(www.error)) {
                Debugger.Log(string.Format("[Request]HTTP Errors:{0}", www.error));
                if (failed != null) {
                    failed(www.error);
                }
            } else if ( www.isDone ) {
                success(www.downloadHandler.text);
            }
        }
    }
}
