/*
 * Builds a random string of the requested length from digits and ASCII letters using
 * UnityEngine.Random; a length of zero or less gives an empty string.
 */
using UnityEngine;
using System.Text;

public class LoginUtils : Singleton<LoginUtils> {
	public string GetRandomString(int length){
		StringBuilder builder = new StringBuilder("0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ");
		StringBuilder random_str = new StringBuilder();
		int max = builder.Capacity;
		for(int i= 0; i < length; i++){
			int ran = Random.Range(0, max);
			random_str.Append(builder[ran]);
		}
		return random_str.ToString();
	}
}
