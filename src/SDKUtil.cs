/*
 * Rewrites platform config files in place with SDK keys. AndroidConfig and IOSConfig each read a
 * whole file through a read method, which rebuilds it line by line and swaps out whole lines
 * matched by substring. They then pass the text to saveFile, which overwrites the same path. The
 * read finishes before saveFile truncates the file, which is why it is nested inside the save
 * call. AndroidConfig also exports shareimg into the Android drawable folder.
 */
using System;
using System.IO;
using UnityEngine;

public class SDKUtil
{
    /// <summary>
    /// 安卓
    /// </summary>
    /// <param name="shareimg">分享图片</param>
    /// <param name="umengAppKey"></param>
    /// <param name="weixinAppId"></param>
    /// <param name="weixinAppSecret"></param>
    /// <param name="qqAppId"></param>
    /// <param name="qqAppSecret"></param>
    /// <param name="orientationStr"></param>
    public static void AndroidConfig(Texture2D shareimg, string umengAppKey, string weixinAppId, string weixinAppSecret,
        string qqAppId, string qqAppSecret, string orientationStr)
    {
        string manifestPath = Application.dataPath + "/Plugins/Android/AndroidManifest.xml";
        saveFile(manifestPath,
            readAndroidFile(manifestPath, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret,
                orientationStr));
        // EncodeToPNG needs a readable texture. With no texture assigned, only an error is logged,
        // and the manifest has already been rewritten. FileMode.Create replaces any earlier image
        // at the path.
        if (shareimg != null)
        {
            string pngPath = Application.dataPath + "/Plugins/Android/res/drawable-ldpi/shareimg.jpg";
            byte[] pngData = shareimg.EncodeToPNG();
            BinaryWriter binWriter = new BinaryWriter(new FileStream(pngPath, FileMode.Create));
            binWriter.Write(pngData);
            binWriter.Flush();
            binWriter.Close();
            Debug.Log("commit succuss");
        }
        else
        {
            Debug.LogError("请先把要分享的图片设置成readable，然后拖到EasySDK的shareimg");
        }
    }

    /// <summary>
    /// IOS
    /// </summary>
    /// <param name="umengAppKey"></param>
    /// <param name="weixinAppId"></param>
    /// <param name="weixinAppSecret"></param>
    /// <param name="qqAppId"></param>
    /// <param name="qqAppSecret"></param>
    /// <param name="shareTitle"></param>
    /// <param name="shareUrl"></param>
    /// <param name="adsMogoKey"></param>
    public static void IOSConfig(string umengAppKey, string weixinAppId, string weixinAppSecret, string qqAppId,
        string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
    {
        string macrosOCPath = Application.dataPath + "/Plugins/iOS/MyParameters.h";
        saveFile(macrosOCPath,
            readIOSFile(macrosOCPath, umengAppKey, weixinAppId, weixinAppSecret, qqAppId, qqAppSecret, shareTitle,
                shareUrl, adsMogoKey));
    }

    /// <summary>
    /// Matching is per line, so each meta-data element must sit on a single line. A matching line
    /// is replaced whole, dropping its indentation and anything else on it. The weixin lines are
    /// replaced even when the value is null, which concatenates as empty text, while the qq lines
    /// are kept when their value is null. Lines are rejoined with \n, so the output ends with a
    /// newline and CRLF endings become LF.
    /// </summary>
    public static string readAndroidFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret,
        string qqAppId, string qqAppSecret, string orientationStr)
    {
        StreamReader streamReader = File.OpenText(path);
        string outString = string.Empty;
        string inputString;
        while ((inputString = streamReader.ReadLine()) != null)
        {
            /****************共用**************************/
            if (inputString.Contains("UMENG_APPKEY") && inputString.Contains("meta-data"))
            {
                inputString = "<meta-data android:name=\"UMENG_APPKEY\" android:value=\"" + umengAppKey + "\"/>";
            }
            if (inputString.Contains("weixinAppID") && inputString.Contains("meta-data"))
            {
                inputString = "<meta-data android:name=\"weixinAppID\" android:value=\"" + weixinAppId + "\"/>";
            }
            if (inputString.Contains("weixinAppSecret") && inputString.Contains("meta-data"))
            {
                inputString = "<meta-data android:name=\"weixinAppSecret\" android:value=\"" + weixinAppSecret + "\"/>";
            }
            if (inputString.Contains("qqAppID") && inputString.Contains("meta-data") && qqAppId != null)
            {
                inputString = "<meta-data android:name=\"qqAppID\" android:value=\"" + qqAppId + "\"/>";
            }
            if (inputString.Contains("qqAppSecret") && inputString.Contains("meta-data") && qqAppSecret != null)
            {
                inputString = "<meta-data android:name=\"qqAppSecret\" android:value=\"" + qqAppSecret + "\"/>";
            }


            // The line holding android:screenOrientation is cut down to just that attribute, so
            // the attribute must be alone on its line. A value containing Landscape or
            // AutoRotation becomes landscape, one containing Portrait becomes portrait, and others
            // pass through unchanged; MoreLandscape gives android:screenOrientation="landscape".
            // The lower-case result overwrites orientationStr, so later matching lines reuse it. A
            // null orientationStr throws here.
            if (inputString.Contains("android:screenOrientation"))
            {
                if (orientationStr.Contains("Landscape") || orientationStr.Contains("AutoRotation"))
                {
                    orientationStr = "landscape";
                }
                if (orientationStr.Contains("Portrait"))
                {
                    orientationStr = "portrait";
                }
                inputString = "android:screenOrientation=\"" + orientationStr + "\"";
            }
            outString += (inputString + "\n");
        }
        streamReader.Close();
        streamReader.Dispose();
        return outString;
    }

    /// <summary>
    /// Applies the same line-by-line rewrite to an Objective-C header. A line containing *name,
    /// such as *qqAppId, becomes a single NSString declaration with the value inserted as is. A
    /// null or empty value leaves the line untouched, so unset fields keep what the header already
    /// holds. The ads key is matched as *adsMogokey, with a lower-case k.
    /// </summary>
    public static string readIOSFile(string path, string umengAppKey, string weixinAppId, string weixinAppSecret,
        string qqAppId, string qqAppSecret, string shareTitle, string shareUrl, string adsMogoKey)
    {
        string outString = string.Empty;
        StreamReader streamReader = File.OpenText(path);
        string inputString;
        while ((inputString = streamReader.ReadLine()) != null)
        {
            if (inputString.Contains("*umengAppKey") && umengAppKey != null && umengAppKey != string.Empty)
            {
                inputString = "NSString *umengAppKey = @\"" + umengAppKey + "\";";
            }
            if (inputString.Contains("*weixinAppId") && weixinAppId != null && weixinAppId != string.Empty)
            {
                inputString = "NSString *weixinAppId = @\"" + weixinAppId + "\";";
            }
            if (inputString.Contains("*weixinAppSecret") && weixinAppSecret != null && weixinAppSecret != string.Empty)
            {
                inputString = "NSString *weixinAppSecret = @\"" + weixinAppSecret + "\";";
            }
            if (inputString.Contains("*qqAppId") && qqAppId != null && qqAppId != string.Empty)
            {
                inputString = "NSString *qqAppId = @\"" + qqAppId + "\";";
            }

            if (inputString.Contains("*qqAppSecret") && qqAppSecret != null && qqAppSecret != string.Empty)
            {
                inputString = "NSString *qqAppSecret = @\"" + qqAppSecret + "\";";
            }
            if (inputString.Contains("*shareTitle") && shareTitle != null && shareTitle != string.Empty)
            {
                inputString = "NSString *shareTitle = @\"" + shareTitle + "\";";
            }

            if (inputString.Contains("*shareUrl") && shareUrl != null && shareUrl != string.Empty)
            {
                inputString = "NSString *shareUrl = @\"" + shareUrl + "\";";
            }

            if (inputString.Contains("*adsMogokey") && adsMogoKey != null && adsMogoKey != string.Empty)
            {
                inputString = "NSString *adsMogokey = @\"" + adsMogoKey + "\";";
            }
            outString += (inputString + "\n");
        }
        streamReader.Close();
        streamReader.Dispose();
        return outString;
    }
    /// <summary>
    /// FileMode.Create truncates an existing file or creates a new one. StreamWriter writes UTF-8
    /// without a byte order mark by default.
    /// </summary>
    public static void saveFile(string path, string text)
    {
        StreamWriter sw = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write));
        sw.Write(text);
        sw.Flush();
        sw.Close();
    }
}
