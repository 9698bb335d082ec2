/*
 * Shows end-of-run stats, works out a coin reward and counts it up on screen before adding it to
 * the saved gold; if the dialog is disabled during the count, OnDisable pays the stored amount
 * instead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverDialog : BaseDialog
{
	[SerializeField] private GameObject bestIcon;
	[SerializeField] private Text waveText;
	[SerializeField] private Text headShotText;
	[SerializeField] private Text exactlyText;
	[SerializeField] private Text bonusCoinText;
	[SerializeField] private Button replayButton;
	[SerializeField] private Button menuButton;

	private int StoreCoin;
	private bool isCollected;

	void Start()
	{
		replayButton.onClick.AddListener(OnReplayButtonClicked);
		menuButton.onClick.AddListener(OnMenuButtonClicked);
	}

	/// <summary>
	/// Raises the replay button event.
	/// </summary>
	private void OnReplayButtonClicked()
	{
		SingleGame.Instance.Replay();
	}

	private void OnMenuButtonClicked()
	{
		SingleGame.Instance.Menu();
	}

	public void Show(bool isBest, int wave, int headShot, int killNumber)
	{
		bestIcon.SetActive(isBest);
		waveText.text = "击杀:" + wave;
		headShotText.text = "爆头:" + headShot;
		exactlyText.text = "KILLED NUMBER:" + killNumber;
		// Example: wave 3, 2 headshots and 5 kills give 16 + 6 + 10 = 32 coins.
		int coin = (wave - 1) * 8 +  headShot * 3 + killNumber * 2  ;
		StoreCoin = coin;

		Show();

		StartCoroutine(CoinCount(coin));
    }

	private IEnumerator CoinCount(int coin)
	{
		isCollected = false;
		// Counts from 0 through coin inclusive, one step every 0.015 s.
		for(int i = 0; i < coin + 1; i++)
		{
			bonusCoinText.text = "获得: " + i;
			yield return new WaitForSeconds(.015f);
		}
        yield return new WaitForSeconds(.1f);
        Game.Gold += coin;
		isCollected = true;
	}

	void OnDisable()
	{
		// Pays only when the count-up never reached its own payout, so the reward is added once.
		if(!isCollected)
		{
            Game.Gold += StoreCoin;

        }
	}
	

	
}
