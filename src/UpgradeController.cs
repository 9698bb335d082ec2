/*
 * Persistent singleton that stores the mana-regen upgrade level in PlayerPrefs and derives the
 * regen speed and next upgrade cost from it.
 */
using UnityEngine;

public class UpgradeController : MonoBehaviour
{
    [Header("ManaRegen")]
    [SerializeField]
    private float StartManaRegenSpeed = 10;
    [SerializeField]
    private float incrementManaRegenSpeed = 6;
    public int MaxLevelUpgradeMana = 5;

    public int manaRegenLevel
    {
        set
        {
            // Values above MaxLevelUpgradeMana are dropped silently, so this setter never stores
            // more than the cap; negative values are still saved.
            if (value > MaxLevelUpgradeMana)
            {
                return;
            }
            PlayerPrefs.SetInt("ManaRegenLevel", value);
        }
        get
        {
            return PlayerPrefs.GetInt("ManaRegenLevel", 0);
        }
    }

    public static UpgradeController Instance;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            return;
        }
        if (Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public float GetManaRegenSpeed()
    {
        // With the defaults, level 2 gives 10 + 6 * 2 = 22.
        return StartManaRegenSpeed + incrementManaRegenSpeed * manaRegenLevel;
    }

    public int GetManaUpgradeCoin()
    {
        // Cost rises by 200 per level: 500 at level 0 and 1300 at level 4.
        return 500 + manaRegenLevel * 200;
    }

    public float GetIncrementManaSpeed()
    {
        return incrementManaRegenSpeed;
    }

    public bool IsManaRegenUpgradeMax()
    {
        return manaRegenLevel >= MaxLevelUpgradeMana;
    }
}
