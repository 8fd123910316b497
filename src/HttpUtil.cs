/*
 * Builds signed form posts for the game server. Post encodes the parameter map into a data field,
 * adds the appKey entry, then signs the map by sorting keys, joining key:value& pairs and hashing
 * them with SHA-1 into uppercase hex.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Linq;
using System.Collections.Generic;
using LitJson;

//http请求工具类
public class HttpUtil {

	//生成签名
	public static string  BuildSign(Dictionary<string, string> postMap){
		// Example: a map of b=2 and a=1 becomes a:1&b:2&, trailing ampersand included, before
		// hashing.
		Dictionary<string,string> postDic = postMap.OrderBy(o=>o.Key).ToDictionary(p=>p.Key,p=>p.Value);
		string pre_sign = string.Empty;
		foreach(KeyValuePair<string, string> kv in postDic){
			pre_sign += kv.Key + ":"+ kv.Value+"&";
		}
		return EncryptToSHA1(pre_sign);
	}
	//对Map进行转换返回字符串
	public static string PostMap2Data(Dictionary<string, string> postMap){
		//1. 转为json
		string jsonString = JsonMapper.ToJson (postMap);
		//2.UrlEncode
		string urlEncode = Uri.EscapeDataString(jsonString);
		//3.Base64
		byte[] bytes = Encoding.GetEncoding ("utf-8").GetBytes (urlEncode);
		// Percent-encoding leaves only ASCII, so the UTF-8 bytes match the characters one for one
		// before Base64.
		return Convert.ToBase64String (bytes);
	}

	//签名并发送请求: data 只含 postMap, appKey 只参与签名
	public static WWW Post(string path, Dictionary<string, string> postMap){
		WWWForm form = new WWWForm();
		// data is built before appKey is added, so the key goes into the sign only. Add changes
		// the caller's dictionary and throws if it already holds an appKey entry.
		string data = PostMap2Data(postMap);
		postMap.Add("appKey", Constants.AppKey);
		form.AddField("data", data);
		form.AddField("sign", BuildSign(postMap));
		return new WWW(Constants.UrlServer + path, form);
	}

	//SHA1加密
	private static string EncryptToSHA1(string str) {	
		byte[] strbyte = System.Text.Encoding.UTF8.GetBytes(str);
		const int ChunkSize = 4;
		HashAlgorithm hashAlgorithm = HashAlgorithm.Create("sha1");
		// Feeding 4-byte blocks and then an empty final block gives the same SHA-1 as hashing the
		// whole buffer at once, and empty input still hashes.
		for (int i = 0; i < strbyte.Length; i += ChunkSize) {
			int count = Math.Min(ChunkSize, strbyte.Length - i);
			hashAlgorithm.TransformBlock(strbyte, i, count, null, 0);
		}
		hashAlgorithm.TransformFinalBlock(strbyte, strbyte.Length, 0);
		// BitConverter writes dash-separated byte pairs, so removing the dashes leaves 40
		// uppercase hex characters.
		return BitConverter.ToString(hashAlgorithm.Hash).Replace("-", string.Empty);
	}
}
