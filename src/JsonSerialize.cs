using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Security.Cryptography;
using System.Net.Sockets;

public class JsonSerialize : Singleton<JsonSerialize> {
    public Dictionary<string, object> DecodeJsonToDict(string jsonData) {
        Dictionary<string, object> dict = Json.Deserialize(jsonData) as Dictionary<string, object>;
        if (dict == null) {
            return null;
        }

        foreach (KeyValuePair<string, object> kvp in dict) {
            if (kvp.Value is IDictionary) {
                Dictionary<string, object> sub_dict = (Dictionary<string, object>)kvp.Value;
            }
        }

        return dict;
    }
}
