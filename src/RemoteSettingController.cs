/*
 * Keeps one instance across scene loads and copies two remote values into public fields on each
 * settings update. IsAdmobFirst and countShowFull each keep their current value when the key is
 * missing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RemoteSettingController : MonoBehaviour
{
    public static RemoteSettingController Instance;

    private const string REMOTE_KEY = "IsAdmobFirst";
    private const string COUNT_KEY = "FullCount";
    public bool IsAdmobFirst = false;
    public int countShowFull = 2;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            RemoteSettings.Updated += RemoteSettings_Updated;
        }
        else if (Instance != this)
        {
            // A duplicate from a reloaded scene destroys itself, so only the first instance stays
            // subscribed.
            Destroy(gameObject);
        }
    }

    void RemoteSettings_Updated()
    {
        IsAdmobFirst = RemoteSettings.GetBool(REMOTE_KEY, IsAdmobFirst);
        countShowFull = RemoteSettings.GetInt(COUNT_KEY, countShowFull);
    }
}
