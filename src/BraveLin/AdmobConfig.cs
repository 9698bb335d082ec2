/*
 * Holds the banner and full-screen ad unit IDs for Android and iOS as an editor-created asset,
 * which CONFIG loads by name from Resources.
 */
using UnityEngine;


namespace BraveLin
{
    [CreateAssetMenu(fileName = "AdmobConfig", menuName = "LansaLix/AdmobConfig", order = 1)]
    public class AdmobConfig : ScriptableObject
    {
        [Header("Android Admob")]
        public string AndroidBannerId = "12321sadawrarfad";
        public string AndroidFullId = "12321sadawrarfad";
        
        [Header("IOS Admob")]
        public string IOSBannerId = "12321sadawrarfad";
        public string IOSFullId = "12321sadawrarfad";

    }
}
