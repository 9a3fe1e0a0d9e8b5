/*
 * Parses JSON text, returning null unless the result is a string-keyed object dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class JsonSerialize : Singleton<JsonSerialize> {
    public Dictionary<string, object> DecodeJsonToDict(string jsonData) {
        return Json.Deserialize(jsonData) as Dictionary<string, object>;
    }
}
