/*
 * Binds the single-game HUD to game state: it subscribes to gold changes, wave changes and the
 * player-shoot event, updates the gold, wave and mana displays, and opens the pause, shop and
 * game-over dialogs. OnDestroy removes each subscription, including the one on the static gold
 * event, so a destroyed HUD is not called after a scene reload.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SingleGameUI : MonoBehaviour
{
	public static SingleGameUI Instance;

	[Header("Button")]
	[SerializeField] private Button pauseButton;
	[SerializeField] private Button goldButton;
	[SerializeField] private Text goldText;
	[SerializeField] private Text waveText;


	[Header("Dialogs")]
	[SerializeField] private PauseDialog pauseDialog;
	[SerializeField] private GameOverDialog gameOverDialog;
	[SerializeField] private ShopDialog shopDialog;

	[SerializeField] private BoosterPanel boosterPanel;

	[SerializeField] private Animator textWaveAnimator;
	private Animator goldAnimator;

	[SerializeField] private GameObject TutorialGo;

	[SerializeField] Image manaFill;

	void Awake()
	{
		Instance = this;
		pauseButton.onClick.AddListener(OnPauseButtonClicked);
		goldButton.onClick.AddListener(OnGoldButtonClicked);
		goldAnimator = goldButton.GetComponent<Animator>();
        Game.OnGoldChanged += Game_OnGoldChanged;
		Game.Instance.NotifyInformationToUI();

        // The tutorial hides at load once more than one shot has been counted, and during play
        // once the count passes 2; starting from zero, it hides on the third shot.
        if (Game.Shooted > 1) HideTutorial();
        this.RegisterListener(EventID.PlayerShoot, PlayerShootedCallBack);
    }

    private void PlayerShootedCallBack(object obj)
    {
        Game.Shooted++;
        if (Game.Shooted > 2) HideTutorial();
    }

    void Start()
	{
		SingleGame.Instance.OnWaveChanged += SingleGame_OnWaveChanged;
        Debug.Log("TimesCale: " + Time.timeScale);
	}

	public void HideTutorial()
	{
		TutorialGo.transform.DOScale(0, .3f).Play();
    }

    internal void ShowGameOver(bool isBest, int wave, int headShot, int killNumber)
    {
		gameOverDialog.Show(isBest, wave, headShot, killNumber);
    }

    private void SingleGame_OnWaveChanged(int wave)
	{
		waveText.text = "击杀 " + wave ;
	}

	private void Game_OnGoldChanged(int gold)
	{
		goldAnimator.SetTrigger ("Collect");
		goldText.text = gold.ToString();
	}

	private void OnPauseButtonClicked()
	{
        VGameController.Pause();
    }

	private void OnGoldButtonClicked()
	{
		// Time is frozen in the shop's Show completion callback.
		shopDialog.Show(() => { Time.timeScale = 0; });
	}

	public void DisplayPauseDialog(bool isShow)
	{
		if (isShow)  pauseDialog.Show();
		else
		pauseDialog.Hide();
	}

    public void RestLevel()
    {
        // Reloads the active scene by name, which restarts the level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    void OnDestroy()
    {
        Game.OnGoldChanged -= Game_OnGoldChanged;
		this.RemoveListener(EventID.PlayerShoot, PlayerShootedCallBack);
        if (SingleGame.Instance != null) SingleGame.Instance.OnWaveChanged -= SingleGame_OnWaveChanged;
    }

	public void PlayWaveTextAnimation()
	{
		textWaveAnimator.SetTrigger("Run");
	}

    public void UpdateManaUI(float manaPercent)
    {
		// Image clamps fillAmount to 0–1, so manaPercent is a fraction, not a value from 0 to 100.
		manaFill.fillAmount = manaPercent;
	}
}
