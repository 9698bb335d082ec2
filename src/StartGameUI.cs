/*
 * Main menu controller. Awake wires the buttons, shows the best score and schedules the daily
 * reward check, and Start asks the Game singleton to push its information to the UI. The daily
 * check shows DailyRewardDialog only when DailyChecker reports a new day. The endless button
 * charges a hero-dependent price from Game.Gold before loading the EndlessGame scene, and the
 * adventure button loads MapSelect.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartGameUI : MonoBehaviour
{
    [Header("Big Buttons")]
    [SerializeField] private Button endlessButton;
    [SerializeField] private Button adventureButton;
    [SerializeField] private Button leaderBoardButton;

    [Header("Small Buttons")]
    [SerializeField] private Button shopButton;
    [SerializeField] private Button rewardVideoButton;
    [SerializeField] private Button ReloadRewardVideo;
    [SerializeField] private GameObject HiderewardVideoButton;

    [SerializeField] private Button soundButton;

    [Header("Dialogs")]
    [SerializeField] private BaseDialog shopDialog;
    [SerializeField] private DailyRewardDialog dailyRewardDialog;

    [Header("References")]
    [SerializeField] private DailyChecker dailyChecker;
    [SerializeField] private Button rateButton;
    [SerializeField] private Text bestText;
    [SerializeField] private Toggle backgroundColorToggle;

    private float timeCheck = 2.0f;

    void Awake()
    {
        endlessButton.onClick.AddListener(OnEndlessButtonClicked);
        adventureButton.onClick.AddListener(OnAdventureButtonClicked);
        // Opens the shop through BaseDialog.Show and discards the dialog it returns.
        shopButton.onClick.AddListener(() => shopDialog.Show());

        soundButton.onClick.AddListener(OnSoundButtonClicked);

        rateButton.onClick.AddListener(OnRateButtonClicked);

        // Invoke finds CheckDaily by its name string, so renaming that method stops the check
        // without an error. The 0.8 s delay lets the menu appear first.
        Invoke("CheckDaily", .8f);

        // With a score of zero or less, bestText keeps whatever text the scene gave it.
        if (Game.HighScore > 0)
            bestText.text = "最佳: " + Game.HighScore.ToString();
    }

    public void ShowVideo()
    {
        Will_ToAndroid.ShowVideoAD();
    }

    private void ShowADSReward()
    {

    }

    public void Exit()
    {
        Will_ToAndroid.ExitGame();
    }


    void Update()
    {

    }

    private void OnBackgroundColorToggleChanged(bool arg0)
    {
    }

    private void OnRateButtonClicked()
    {
        Game.RateMe();
    }

    void Start()
    {
        // Runs in Start, after every Awake in the scene, so the UI listeners are wired before the
        // Game singleton pushes its values.
        Singleton<Game>.Instance.NotifyInformationToUI();
    }

    void OnDestroy()
    {
    }

    private void CheckDaily()
    {
        int rewardDay = dailyChecker.GetRewardDay();

        Debug.Log("Reward Day: " + rewardDay);

        // GetRewardDay returns -1 when today is already recorded, so the dialog shows only on the
        // first check of a day.
        if (rewardDay > 0)
        {
            dailyRewardDialog.SetRewardDay(rewardDay);
            dailyRewardDialog.Show();
        }
    }

    private void OnSoundButtonClicked()
    {
        Game.SoundOn = !Game.SoundOn;
    }

    private void OnEndlessButtonClicked()
    {
        // The hero type picks the entry cost: for example TypeHerro 2 costs 1000, so with 800 gold
        // the click does nothing, and an unknown or missing type costs 0.
        int TypeHerro = PlayerPrefs.GetInt("TypeHerro", 0);
        int Price;
        switch (TypeHerro)
        {
            case 1: Price = 500; break;
            case 2: Price = 1000; break;
            case 3: Price = 2000; break;
            default: Price = 0; break;
        }

        if (Game.Gold >= Price)
        {
            Game.Gold -= Price;
            VScenesManager.LoadScene("EndlessGame");
        }

    }

    private void OnAdventureButtonClicked()
    {
        VScenesManager.LoadScene("MapSelect");
    }
}
