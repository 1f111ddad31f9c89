/*
 * Asks the Android activity for the device's language code, normalizes it to lower case with
 * hyphens, and maps it to one of a fixed set of language names such as "Chinese", "German" or
 * "English". The Java call runs first, an empty result then falls back to "en", and the normalized
 * code is compared against explicit lists in a single if/else chain. The first matching branch
 * wins, and every unmatched code ends as "English".
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
public class LanguageManager 
{
    [DllImport("__Internal")]
    private static extern IntPtr DeviceUtils_GetLanguageCode();
    public static string GetDeviceLanguage()
    {
        string language = "zh-Hant";	
        Debug.Log("-----------------------------tolower:" + language);
        // Gets UnityPlayer.currentActivity through JNI and calls its getDeviceLanguage method; the
        // using blocks release both Java references once the string has been read.
        using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {    
            using (AndroidJavaObject curActivity = cls.GetStatic<AndroidJavaObject>("currentActivity"))
            {             
                language = curActivity.Call<string>("getDeviceLanguage");           
            }               
        }
        // A null or empty result from the activity becomes "en", which the chain below maps to
        // "English".
        if (string.IsNullOrEmpty(language)) {
            language = "en";
        }
        
        
        
        // Normalizes the code so that either separator style and any casing match the lists, e.g.
        // "zh_TW" becomes "zh-tw" and "pt_BR" becomes "pt-br".
        language = language.Replace('_', '-').ToLower();
        
        
        
        // Matching compares the whole string exactly, so a code missing from every list, such as
        // "zh-hans-hk", falls through to the final else; simplified and traditional variants both
        // return "Chinese".
        if (language == "zh-cn" || language == "zh-chs" || language == "zh-sg" || language == "zh-hans" || language == "zh-hans-cn" || language == "chineses" || language == "zh") 
        {
            language = "Chinese";
        }
        else if (language == "zh-hk" || language == "zh-mo" || language == "zh-tw" || language == "zh-cht" || language == "zh-hant" || language == "zh-hant-hk" || language == "zh-hant-tw" || language == "zh-hant-mo" || language == "zh-hant-cn" || language == "chinese")
        {
            language = "Chinese";
        }
        else if (language=="arabic"||language=="ar"||language=="ar-cn"||language=="ara"||language=="ar-ae"||language=="ar-bh"||language=="ar-dz"||
			     language=="ar-eg"||language=="ar-iq")
        {
            language = "Arabic";
        }
        else if (language=="france"||language=="fr"||language=="fr-cn"||language=="fre"||language=="fr-be"||language=="fr-ca"||language=="fr-ch"||
			     language=="fr-fr"||language=="fr-lu")
        {
            language = "France";
        }
        else if (language=="german"||language=="de"||language=="de-cn"||language=="deu"||language=="de-at"||language=="de-ch"||language=="de-de"||
			     language=="de-li"||language=="de-lu")
        {
            language = "German";
        }
        else if (language=="indian"||language=="id"||language=="id-cn"||language=="hin")
        {
            language = "Indian";
        }
        else if (language=="italian"||language=="it"||language=="it-cn"||language=="ita"||language=="it-ch")
        {
            language = "Italian";
        }
        else if (language=="japanese"||language=="ja"||language=="ja-cn"||language=="jan")
        {
            language = "Japanese";
        }
        else if (language=="korean"||language=="ko"||language=="ko-cn"||language=="ko-kp"||language=="ko-kr"||language=="kor")
        {
            language = "Korean";
        }
        else if (language=="portuguese"||language=="pt"||language=="pt-cn"||language=="pt-br"||language=="por")
        {
            language = "Portuguese";
        }
        else if (language=="russian"||language=="ru"||language=="ru-cn"||language=="koi8-r")
        {
            language = "Russian";
        }
        else if (language=="spanish"||language=="es"||language=="es-cn"||language=="es-es"||language=="es-mx"||language=="es-hn")
        {
            language = "Spanish";
        }
        else if (language=="swedish"||language=="sv"||language=="sv-cn"||language=="sv-fi"||language=="swe")
        {
            language = "Swedish";
        }
        else if (language=="thai"||language=="th"||language=="th-cn"||language=="tha")
        {
            language = "Thai";
        }
        else if (language=="vetnam"||language=="vi"||language=="vi-cn"||language=="vie")
        {
            language = "Vetnam";
        }
        else if (language=="en"|| language=="en-cn"||language=="eng"||language=="en-au"||language=="en-bz"||language=="en-ca"||language=="en-gb"||
			     language=="en-ie"||language=="en-jm"||language=="en-nz"||language=="en-us"||language=="en-za")
        {
            language = "English";
        }
        else
        {
            language = "English";
        }
         return language;
    }
}
