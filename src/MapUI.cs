/*
 * Level HUD. It shows the stage number, sends the back button to the MapSelect scene, exposes the
 * level's dialogs, and lights one arrow icon per arrow left. Coin bonuses are added to Game.Gold
 * one at a time, and any amount still unpaid when the object is destroyed is added at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using Doozy.Engine.UI;

using System.Collections.Generic;

public class MapUI : MonoBehaviour {

	[Header("References")]
	[SerializeField] Button backButton;
	[SerializeField] Text stageText;

	[Header("Dialogs")]
	public WinDialog winDialog;
	public MoreArrowDialog moreArrowDialog;
	public MoreLifeContinueDialog moreLifeDialog;
	public MapGameOverDialog gameOverDialog;
	public MoreArrowCallBackDialog moreArrowCallBackDialog;

	int coverCoin;
	[SerializeField] Transform arrowHodler;
	GameObject[] arrows;
	void Awake () {
		backButton.onClick.AddListener (OnBackButtonClicked);
		// The icons are the holder's children, in order.
		arrows = new GameObject[arrowHodler.childCount];
		for(int i=0;i<arrowHodler.childCount;i++)
		{
			arrows [i] = arrowHodler.GetChild (i).gameObject;
		}
	}

	void OnBackButtonClicked ()
	{
		VScenesManager.LoadScene("MapSelect");
	}
	public void DisplayUIConent(int level)
	{
		string stageTextCache=string.Format ("STAGE {0}", level);
		stageText.text = stageTextCache;
	}
	public void DisplayArrowNumber(int number)
	{
		for(int i=0;i<arrows.Length;i++)
		{
			// Shows the first number icons; 3 with 5 children shows icons 0-2 and hides 3-4.
			arrows [i].SetActive (i<number);
		}
	}

	public void AddCoinBonus(int bonusCoin)
	{
		StartCoroutine (CoinIncreamentEffect (bonusCoin));
	}

	/// <summary>
	/// Adds the bonus one coin every 0.05 s after 0.5 s, and coverCoin keeps the part not yet
	/// added, summed over every count still running.
	/// </summary>
	IEnumerator CoinIncreamentEffect(int coin)
	{
		coverCoin += coin;
		yield return new WaitForSeconds (0.5f);
		for(int i=0;i<coin;i++)
		{
			Game.Gold++;
			coverCoin--;
			yield return new WaitForSeconds (0.05f);
		}
	}

	void OnDestroy()
	{
		// Coroutines stop with the object, so the unpaid remainder is added here and no coins are
		// lost mid-count.
		Game.Gold += coverCoin;
	}
}
