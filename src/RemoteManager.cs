/*
 * Awake sets the Analytics user gender, subscribes to RemoteSettings.Updated and sends a custom
 * gameOver event with fixed potions, coins and weapon values. Each settings update writes the
 * remote Version string to helloText, or "111" when the key is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class RemoteManager : MonoBehaviour
{
    public const string VersionKey = "Version";
    public const string BannerID = "BannerID";

    public Text helloText;

    void Awake()
    {
        Analytics.SetUserGender(Gender.Male);
        RemoteSettings.Updated += RemoteSettings_Updated;
        int potions = 5;
        int coins = 100;
        string activeWeapon = "Weapon_102";
        var scenario = "gameOver";
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters.Add("potions", potions);
        parameters.Add("coins", coins);
        parameters.Add("activeWeapon", activeWeapon);
        Analytics.CustomEvent(scenario, parameters);
    }

    private void RemoteSettings_Updated()
    {
        helloText.text = RemoteSettings.GetString(VersionKey, "111");
    }

    void OnDestroy()
    {
        // RemoteSettings.Updated is static, so without this it would keep calling into a destroyed
        // component.
        RemoteSettings.Updated -= RemoteSettings_Updated;
    }
}
