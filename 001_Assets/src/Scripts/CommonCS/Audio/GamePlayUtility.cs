/*
 * Static helpers shared across the game: conversion between Unix timestamps, the server's time
 * offset and DateTime; string-table lookups with placeholder substitution; a merge sort keyed on
 * int values; icon loading with per-type fallbacks; bad-word masking; JSON key-path reading; MD5
 * hex hashing; and a 32-bit flag holder. Most helpers stand alone. The only state they share is
 * the static _tmpColor and the single MD5 instance, and several read global tables through
 * Wars_Values and CfgMgr. The server-time helpers read Wars_Values.p_data.timeOffset and
 * TimeSystem, so their results depend on those being set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using NorneDor;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

public static class GamePlayUtility {

    /// <summary>
    /// Selects which default icon LoadIcon falls back to when the named icon is missing.
    /// </summary>
    public enum LoadIconType{
        None,
        Ship,
        Gun,
        Item,
        Officer,
        OfficerHalf,
        BattleMessage,
        BattleMap,
        MiniMap,
        Skill,
    }

    public const float FLOAT_DIFF = 0.0001f;

    /// <summary>
    /// Deep-copies sourceObj through a BinaryFormatter round trip in memory, so it and everything
    /// it references must be marked [Serializable] or Serialize throws; the copy comes back as
    /// object and the caller casts it.
    /// </summary>
    public static object CloneReferenceObject<T>(T sourceObj) {
        MemoryStream stream = new MemoryStream();
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Serialize(stream, sourceObj);
        stream.Position = 0;
        return formatter.Deserialize(stream);
    }

    public static DateTime UnixTimeStampToLocalDateTime( double unixTimeStamp ) {
        // Unix timestamp is seconds past epoch
        System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        // AddSeconds on a UTC epoch followed by ToLocalTime gives the device's wall time; stamp
        // 3600 is one hour past the epoch in UTC, shifted by the device's zone.
        dtDateTime = dtDateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
        return dtDateTime;
    }

    public static DateTime UnixTimeStampToLocalDateTimeWithOffset( double unixTimeStamp ) {
        // Unix timestamp is seconds past epoch
        System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        // GetTimeOffset is added as seconds before conversion, so an offset of -2 turns stamp 100
        // into the epoch plus 98 seconds.
        dtDateTime = dtDateTime.AddSeconds( unixTimeStamp + MonoSingleton<TimeSystem>.Instance.GetTimeOffset()).ToLocalTime();
        return dtDateTime;
    }

	//將UnixTimeStamp轉成當下UTC時間的DateTime
	public static DateTime UnixTimeStampToSpecificDateTime( double unixTimeStamp )
	{
		//先將UnixTimeStamp轉成已經是UTC時間的DateTime
		System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
		// The result stays labelled UTC, but after the hour shift it holds the server's wall time:
		// with timeOffset 8, stamp 3600 becomes the epoch plus 9 hours.
		dtDateTime = dtDateTime.AddSeconds( unixTimeStamp );
		//再將此UTC時間+時差
		return dtDateTime.AddHours( Wars_Values.p_data.timeOffset );
	}

	public static double ServerDateTimeToServerTimeStamp(DateTime dateTime)
	{
		// Inverse of UnixTimeStampToSpecificDateTime: subtracting timeOffset hours first turns the
		// epoch plus 9 hours back into 3600 when timeOffset is 8. DateTime subtraction ignores
		// Kind, so the input's Kind does not change the result.
		return (dateTime.AddHours(Wars_Values.p_data.timeOffset *  -1) - new DateTime(1970,1,1,0,0,0,0,System.DateTimeKind.Utc)).TotalSeconds;
	}

    /// <summary>
    /// Returns a value below zero while server time is before the parsed time, 0 when they are
    /// equal and above zero after it. Both sides are compared as server wall time, and
    /// DateTime.Parse uses the current culture and throws on text it can't read.
    /// </summary>
    public static int CheckCurrentTime(string time){
        double serverTime = MonoSingleton<TimeSystem>.Instance.GetServerTime();
        DateTime nowDT = UnixTimeStampToSpecificDateTime(serverTime);

        DateTime nextDT = DateTime.Parse(time);
        return DateTime.Compare(nowDT , nextDT);
    }

    /// <summary>
    /// Same sign convention as CheckCurrentTime, applied to two parsed strings.
    /// </summary>
    public static int CompareTime1ToTime2(string time1, string time2){
        DateTime dt1 = DateTime.Parse(time1);
        DateTime dt2 = DateTime.Parse(time2);
        return DateTime.Compare(dt1, dt2);
    }

    /// <summary>
    /// Looks up the text by ID and replaces every "$num" in it; a missing or empty entry logs a
    /// warning and yields an empty string.
    /// </summary>
    public static string StringReplaceDigit(int strID,string replaceStr){
        string resultStr;
        Wars_Values.stringsDic.TryGetValue(strID,out resultStr);
        if(string.IsNullOrEmpty(resultStr)){
            DebugHandler.LogWarning("Warning!! There is no such string ID in stringDic, the ID: " + strID);
            return string.Empty;
        }
        resultStr = resultStr.Replace("$num",replaceStr);
        return resultStr;
    }

    /// <summary>
    /// Replaces $str1 with the first value, $str2 with the second and so on, in that order;
    /// placeholders without a matching value stay in the text.
    /// </summary>
    public static string StringReplaceString( int strID , params string[] values ) {
        string resultStr;
        Wars_Values.stringsDic.TryGetValue( strID , out resultStr );
        if( string.IsNullOrEmpty( resultStr ) ) {
            DebugHandler.LogWarning( "Warning!! There is no such string ID in stringDic, the ID: " + strID );
            return string.Empty;
        }
        for( int i = 0 ; i < values.Length ; i++ )
            resultStr = resultStr.Replace( "$str" + (i + 1) , values[i] );

        return resultStr;
    }
    //回傳由小到大排序的list
    public static List<KeyValuePair<object, int>> MergeSort(List<KeyValuePair<object, int>> data) {
        // Splits at Count / 2, so 5 items give halves of 2 and 3; lists of 0 or 1 items come back
        // as the same list object, larger ones as new lists.
        if(data.Count > 1) {
            List<KeyValuePair<object, int>> leftData = new List<KeyValuePair<object, int>>(), rightData = new List<KeyValuePair<object, int>>();
            int midPos = data.Count / 2;
            for(int i = 0; i < midPos; i++) {
                leftData.Add(data[i]);
            }
            for(int i = midPos; i < data.Count; i++) {
                rightData.Add(data[i]);
            }

            leftData = MergeSort(leftData);
            rightData = MergeSort(rightData);

            return _merge(leftData, rightData);
        }
        else
            return data;
        
    }

    /// <summary>
    /// Takes from the right list on ties, so equal Values from the right half come first: [(a,1)]
    /// and [(b,1)] merge to b, a.
    /// </summary>
    static List<KeyValuePair<object, int>> _merge( List<KeyValuePair<object, int>> leftData , List<KeyValuePair<object, int>> rightData ){
        List<KeyValuePair<object, int>> result = new List<KeyValuePair<object, int>>();

        int leftIndex = 0, rightIndex = 0;
        // Runs once per item across both lists; the first two checks drain whichever side remains
        // once the other is used up.
        for(int i = 0; i < leftData.Count + rightData.Count; i++) {
            if(leftIndex == leftData.Count)
                result.Add(rightData[rightIndex++]);
            else if(rightIndex == rightData.Count)
                result.Add(leftData[leftIndex++]);
            else if(leftData[leftIndex].Value < rightData[rightIndex].Value)
                result.Add(leftData[leftIndex++]);
            else
                result.Add(rightData[rightIndex++]);
        }

        return result;
    }

    /// <summary>
    /// Tries the named icon first; if it is null, Ship, Gun, Item, Officer and OfficerHalf fall
    /// back to a default asset, while the other types return null.
    /// </summary>
    public static object LoadIcon(LoadIconType type ,string fileName){
        object icon = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, fileName, false);
        if(icon == null){
            switch(type){
                case LoadIconType.Ship:
                    icon = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, "DefShipIcon", false);
                    break;
                case LoadIconType.Gun:
                    icon = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, "DefGunIcon", false);
                    break;
                case LoadIconType.Item:
                    icon = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, "tongyonglibao_xiao", false);
                    break;
                case LoadIconType.Officer:
                    icon = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, "DefOfficerIcon", false);
                    break;
                case LoadIconType.OfficerHalf:
                    icon = Wars_Values.ab_handler.LoadObject(LoadAssetType.icons, "DefOfficerHalfIcon", false);
                    break;
                case LoadIconType.BattleMessage:
                    break;
                case LoadIconType.BattleMap:
                    break;
                case LoadIconType.MiniMap:
                    break;
                case LoadIconType.Skill:
                    break;
                case LoadIconType.None:
                break;
                default:
            DebugHandler.LogWarning("Try to load an undefined type Icon!!");
            break;
            }
        }
        return icon;
    }

    //接收字串，並在比對過BadWords表後，若有任何違禁字會回傳false
    public static bool BadWorldsFilter(string source, out string result){
        bool isCanUse = true;
        result = source;
        Dictionary<int, BadWordsCfg> refDic = Singleton<CfgMgr>.Instance.GetUniqueDic<BadWordsCfg>(CfgType.BadWords);
        // With no BadWords config the text passes through unchanged and true is returned.
        if (refDic == null || refDic.Count <= 0)
        {
            DebugHandler.LogError("No BadWord data!!");
            return true;
        }

        // Matching runs on a lowercase copy while stars are written into the original characters,
        // so unmatched text keeps its case: "Abcd" with bad word "BC" becomes "A**d" and the
        // method returns false.
        char[] tmpSource = source.ToCharArray();
        source = source.ToLower();

        string check = string.Empty;
        foreach(int ID in refDic.Keys){
            int pos = 0;
            check = refDic[ID].BadWordString.ToLower();
            // Each search resumes after the previous match, so matches of one word don't overlap;
            // every entry searches the same unmasked lowercase text, so stars from earlier words
            // don't block later ones.
            while(source.IndexOf(check, pos) != -1) {
                pos = source.IndexOf(check, pos);
                isCanUse = false;
                for(int i = 0; i < check.Length; i++) {
                    tmpSource[pos + i] = '*';
                }
                pos += check.Length;
            }
        }

        result = new string(tmpSource);
        return isCanUse;
    }

    /// <summary>
    /// Both color helpers fill the shared static _tmpColor, and Color is a struct, so each caller
    /// gets its own copy; the disabled color keeps the RGB and uses alpha 0.5.
    /// </summary>
    public static Color GetDisableColor(Color origin){
        _tmpColor.r = origin.r;
        _tmpColor.g = origin.g;
        _tmpColor.b = origin.b;
        _tmpColor.a = 0.5f;
        return _tmpColor;
    }

    /// <summary>
    /// Keeps the RGB and uses alpha 1.
    /// </summary>
    public static Color GetNormalColor(Color origin){
        _tmpColor.r = origin.r;
        _tmpColor.g = origin.g;
        _tmpColor.b = origin.b;
        _tmpColor.a = 1f;
        return _tmpColor;
    }

    static Color _tmpColor = new Color();

    /// <summary>
    /// Follows itemNames as a key path, so ("data", "id") reads data["data"]["id"]. A missing key
    /// logs and returns false with result untouched, and a final value that is not an integer makes
    /// int.Parse throw.
    /// </summary>
    public static bool GetJsonInt(ref int result, JsonData data, params string[] itemNames) {
        JsonData target = data;
        for(int i = 0; i < itemNames.Length; i++) {
            if(target.HasKey(itemNames[i]))
                target = target[itemNames[i]];
            else {
                DebugHandler.LogError("错误:Web端返回数据解析" + itemNames[i] + "项出错!");
                return false;
            }
        }
        result = int.Parse(target.ToString());
        return true;
    }

    /// <summary>
    /// Same key-path walk as GetJsonInt, returning the final node's ToString text.
    /// </summary>
    public static bool GetJsonString(ref string result, JsonData data, params string[] itemNames) {
        JsonData target = data;
        for(int i = 0; i < itemNames.Length; i++) {
            if(target.HasKey(itemNames[i]))
                target = target[itemNames[i]];
            else {
                DebugHandler.LogError("错误:Web端返回数据解析" + itemNames[i] + "项出错!");
                return false;
            }
        }
        result = target.ToString();
        return true;
    }

    /// <summary>
    /// Parses jsonStr with JsonMapper first, then walks the same key path.
    /// </summary>
    public static bool GetJsonString(ref string result, string jsonStr, params string[] itemNames) {
        JsonData target = JsonMapper.ToObject(jsonStr);
        for(int i = 0; i < itemNames.Length; i++) {
            if(target.HasKey(itemNames[i]))
                target = target[itemNames[i]];
            else {
                DebugHandler.LogError("错误:Web端返回数据解析" + itemNames[i] + "项出错!");
                return false;
            }
        }
        result = target.ToString();
        return true;
    }

    /// <summary>
    /// One MD5 instance reused by every MD5Encrypt(string) call.
    /// </summary>
    static MD5 _md5Hash = MD5.Create();
    public static string MD5Encrypt(string input) {
        return MD5Encrypt(_md5Hash, input);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes and writes each byte as two lowercase hex digits, so the 16-byte
    /// digest gives a 32-character string.
    /// </summary>
    public static string MD5Encrypt(MD5 md5Hash, string input) {
        // Convert the input string to a byte array and compute the hash. 
        byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        // Create a new Stringbuilder to collect the bytes 
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data  
        // and format each one as a hexadecimal string. 
        for(int i = 0; i < data.Length; i++) {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string. 
        return sBuilder.ToString();
    }

    /// <summary>
    /// Holds 32 flags in one int kept in step with a BitArray, with index 0 as the lowest bit:
    /// value 5 reads true at 0 and 2, and SetBitStatus(1, true) then makes BitFlagValue 7. Indices
    /// outside 0 to 31 make BitArray throw.
    /// </summary>
    public class BitFlagObject {
        BitArray _statusArray = new BitArray(new int[] { 0 });
        int[] _nowStatus = new int[1];

        public BitFlagObject() {

        }
        public BitFlagObject(int value) {
            BitFlagValue = value;
        }
        /// <summary>
        /// Setting the value rebuilds the BitArray from the int.
        /// </summary>
        public int BitFlagValue {
            get {
                return _nowStatus[0];
            }
            set {
                _nowStatus[0] = value;
                _statusArray = new BitArray(_nowStatus);
            }
        }

        public bool GetBitStatus(int type) {
            return _statusArray.Get(type);
        }
        /// <summary>
        /// After each change the bits are copied back, so BitFlagValue matches.
        /// </summary>
        public void SetBitStatus(int type, bool value) {
            _statusArray.Set(type, value);
            _syncIntFromBitArray();
        }
        /// <summary>
        /// Clears both copies together so they stay in step.
        /// </summary>
        public void ResetBitStatus(){
            _nowStatus[0] = 0;
            _statusArray.SetAll(false);
        }

        private int _syncIntFromBitArray() {
            _statusArray.CopyTo(_nowStatus, 0);
            return _nowStatus[0];
        }
    }

    /// <summary>
    /// Keeps one flag set and one choose-all switch per filter option, matched by index; Clear
    /// zeroes every flag and turns every switch back on.
    /// </summary>
    [Serializable]
    public class FilterBitFlagInfo {
        public List<BitFlagObject> OptionBitFlag = new List<BitFlagObject>();
        public List<bool> IsChooseAll = new List<bool>();
        public FilterBitFlagInfo(int count){
            for(int i = 0; i < count; i++) {
                OptionBitFlag.Add(new BitFlagObject());
                IsChooseAll.Add(true);
            }
        }
        public void Clear(){
            for(int i = 0; i < OptionBitFlag.Count; i++) {
                OptionBitFlag[i].ResetBitStatus();
                IsChooseAll[i] = true;
            }
        }
    }
}
