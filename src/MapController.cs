/*
 * Runs one level. Start counts the star-tagged objects, finds the UI and player, subscribes to
 * arrow, player and dialog events, and hands the player its arrows. Each arrow collision tag goes
 * to CheckWinLoseWithTag, which counts stars down to a win, ends play on a lose object, or shows
 * game over once no arrows remain and all have stopped. isGameEnd, set by EndGameInput and cleared
 * by StartGameInput, blocks collision checks. Dialog callbacks either grant MoreArrowNumber extra
 * arrows and resume tweens, or show game over. OnDestroy removes the subscriptions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;
using Doozy.Engine.UI;

using DG.Tweening;

public class MapController : MonoBehaviour {

	/// <summary>
	/// Set in Awake; if several controllers exist, the last one to wake is kept.
	/// </summary>
	public static MapController Instance;

	[Header("Game Info")]
	[SerializeField] string StageContent="";
	[SerializeField] string TipContent="";

	public const int MoreArrowNumber=2;
	/// <summary>
	/// The starting arrow count given to the player in PlayerSetup.
	/// </summary>
	int ArrowNumber = 5;
	[SerializeField] int BonusCoinForArrow=5;

	MapUI mapUI;
	MapPlayer player;

	IEnumerator delayCheckGameOvertor;
	WaitForSeconds waitCheckTime;

	bool isGameEnd=false;
	bool Continued=false;
	bool isArrowContinued=false;

	const string ARROW_REASON = "ARROW_REASON";
	const string LIFE_REASON = "REPLAY_REASON";
	string rewardReason="";

	/// <summary>
	/// Stars still to hit; when it reaches zero the level is won.
	/// </summary>
	int StarInMapNumber;

	/// <summary>
	/// Seconds of scaled play time, passed to the win dialog.
	/// </summary>
	public float timePlay=0f;

	IEnumerator moreLifetor;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable () {
		Debug.Log ("OpenLevel");
	}
	

	// Use this for initialization
	void Start () {
		// Counted when the level starts, so only stars present at that moment count towards the
		// win.
		StarInMapNumber = GameObject.FindGameObjectsWithTag (TAGS.Star).Length;
		GetReferences ();
		// Needs mapUI and player from GetReferences. It also runs before PlayerSetup so that the
		// first arrow count reaches the UI.
		RegistenerEvents ();
		PlayerSetup ();
		StartGameInput ();
		StartUI ();
		waitCheckTime = new WaitForSeconds (0.1f);
	}

	void Update()
	{
		// deltaTime is 0 while timeScale is 0, so paused time is not counted.
		timePlay += Time.deltaTime;
	}
	
	void StartUI()
	{
		mapUI.DisplayUIConent (Singleton<MapGame>.Instance.CurentLevel.Value);
	}

	void PlayerSetup()
	{
		// The property setter raises OnArrowNumberChanged, which the handler registered above
		// turns into arrow icons.
		player.ArrowNumber = ArrowNumber;
		player.InsertArrow ();
		player.SetCanShoot (true);
	}

	void RegistenerEvents()
	{
		// Static events outlive this object, which is why RemoveEvents runs in OnDestroy.
		MapPlayer.OnArrowNumberChanged += MapPlayer_OnArrowNumberChanged;
		MapArrow.OnCollision += Arrow_OnCollision;
		mapUI.moreArrowDialog.OnCloseByButton += MoreArrowDialog_OnCloseByButton;
		mapUI.moreArrowDialog.OnCloseByTime += MoreArrowDialog_OnCloseByTime;
		mapUI.moreArrowDialog.OnContinue += MoreArrowDialog_OnContinue;

		mapUI.moreLifeDialog.OnCloseByButton+= MoreLifeContinueDialog_OnCloseByButton;
		mapUI.moreLifeDialog.OnCloseByTime += MoreLifeContinueDialog_OnCloseByTime;
		mapUI.moreLifeDialog.OnContinue+= MoreLifeContinueDialog_OnContinue;

		mapUI.moreArrowCallBackDialog.OnGotIt+= MoreArrowCallBackDialog_OnGotIt;
	}

	void RemoveEvents()
	{
		MapPlayer.OnArrowNumberChanged -= MapPlayer_OnArrowNumberChanged;
		MapArrow.OnCollision -= Arrow_OnCollision;

		mapUI.moreArrowDialog.OnCloseByButton -= MoreArrowDialog_OnCloseByButton;
		mapUI.moreArrowDialog.OnCloseByTime -= MoreArrowDialog_OnCloseByTime;
		mapUI.moreArrowDialog.OnContinue -= MoreArrowDialog_OnContinue;

		mapUI.moreLifeDialog.OnCloseByButton -= MoreLifeContinueDialog_OnCloseByButton;
		mapUI.moreLifeDialog.OnCloseByTime -= MoreLifeContinueDialog_OnCloseByTime;
		mapUI.moreLifeDialog.OnContinue -= MoreLifeContinueDialog_OnContinue;

		mapUI.moreArrowCallBackDialog.OnGotIt -= MoreArrowCallBackDialog_OnGotIt;
	}

	void MoreArrowCallBackDialog_OnGotIt ()
	{
		SuccesWithMoreArrow (true);
	}

	static void ReplayGame()
	{
		Singleton<MapGame>.Instance.LoadLevel (true);
	}

	void MoreLifeContinueDialog_OnContinue ()
	{
	}

	void MoreLifeContinueDialog_OnCloseByTime ()
	{
		GameOver ();
	}

	void MoreLifeContinueDialog_OnCloseByButton ()
	{
		GameOver ();
	}

	void MoreArrowDialog_OnContinue ()
	{
	}

	void ShowReward (bool useAdmobe,string reason)
	{
		rewardReason = reason;
	}

	void MoreArrowDialog_OnCloseByTime ()
	{
		GameOver ();
	}

	void MoreArrowDialog_OnCloseByButton ()
	{
		// Closing the more-arrow dialog by its button still grants the extra arrows; only a
		// timeout leads to game over.
		SuccesWithMoreArrow (true);
	}

	void Arrow_OnCollision (string tag)
	{
		Debug.Log ("Arrow collision with : " + tag);
		// Hits that arrive after the game has ended, for example from arrows still falling, are
		// ignored.
		if(isGameEnd) return;
		CheckWinLoseWithTag (tag);
	}

	void CheckWinLoseWithTag(string tag)
	{
		Debug.Log ("CheckWinLoseWithTag");
		bool shouldEnd=false;
		switch (tag) {
		case TAGS.Star:
			// With 3 stars, the third hit leaves 0 and opens the win dialog.
			StarInMapNumber--;
			shouldEnd = StarInMapNumber <= 0;
			if(shouldEnd==true)
			{
				ShowWinDialog ();
			}
			break;
		// A lose object ends input at once; no dialog is shown from here.
		case TAGS.LoseObj:
			EndGameInput ();
			shouldEnd = true;
			break;
		}


		if(shouldEnd)
		{
			EndGameInput ();
		}
		else
		{
			// Game over waits until every arrow has stopped. A hit while another arrow still flies
			// does not end the level, but a room or obstacle hit by the last flying arrow does.
			if (player.ArrowNumber == 0 && AllArrowFinish ()) {
				GameOver ();
			}
		}
	}

	public void LoseProcessing()
	{
		if(isGameEnd)
		{
			return;
		}

		isArrowContinued = true;

		EndGameInput ();
		// A run that has already continued goes straight to game over; otherwise the more-life
		// dialog opens 1.5 s later.
		if (Continued) {
			GameOver ();
		} else {
			Debug.Log ("ShowMoreLife");
			DelayShowMoreLifeDialog (1.5f);
		}
	}

	IEnumerator ShowMoreLifeRoutine(float delayTime)
	{
		yield return new WaitForSeconds (delayTime);
		mapUI.moreLifeDialog.Show ();
	}

	void DelayShowMoreLifeDialog(float DelayTime)
	{
		// Stops any pending show, so repeated calls open one dialog, timed from the latest call.
		if(moreLifetor!=null)
		{
			StopCoroutine (moreLifetor);
		}
		moreLifetor = ShowMoreLifeRoutine (DelayTime);
		StartCoroutine (moreLifetor);
	}

	void GameOver()
	{
		EndGameInput ();
		mapUI.gameOverDialog.Show ();
	}

	void ShowWinDialog()
	{
		EndGameInput ();

		// Arrows left over pay the bonus; 2 left at 5 coins each gives 10.
		int CoinWin = player.ArrowNumber * BonusCoinForArrow;

		mapUI.winDialog.Show (timePlay,CoinWin);
		mapUI.AddCoinBonus (CoinWin);
		// Incremented before Next loads a level, so Next opens the following level.
		Singleton<MapGame>.Instance.CurentLevel.Value++;

		// These handlers are added each time the dialog is shown. Back loads the Home scene.
		mapUI.winDialog.OnNext+=()=>
		{
			Singleton<MapGame>.Instance.LoadLevel(true);
		};

		mapUI.winDialog.OnBack+=()=>
		{
			VScenesManager.LoadScene("Home");
		};
	}

	// more arrow
	void SuccesWithMoreArrow(bool isSucces)
	{
		if(isSucces)
		{
			// Resumes the PauseDoTweenUltil tweens and, on level 40, the Level40 stars.
			ReSumeTween ();
			Debug.Log ("MoreArrow: " + MoreArrowNumber);
			// The count is now above zero, so InsertArrow loads a new arrow.
			player.ArrowNumber +=MoreArrowNumber;
			player.InsertArrow ();
			StartGameInput ();
		}
	}

	void EndGameInput()
	{
		isGameEnd = true;
		player.SetCanShoot (false);
	}

	void StartGameInput()
	{
		isGameEnd = false;
		player.SetCanShoot (true);
	}

	void GetReferences ()
	{
		mapUI=FindObjectOfType<MapUI> ();
		player = FindObjectOfType<MapPlayer> ();
	}

	void MapPlayer_OnArrowNumberChanged (int arrowNumber)
	{
		mapUI.DisplayArrowNumber (arrowNumber);
	}
	void OnArrowShooted(Component arg1, object arg2)
	{
		ArrowNumber--;
		mapUI.DisplayArrowNumber (ArrowNumber);
	}

	void OnDestroy()
	{
		RemoveEvents ();
	}

	bool AllArrowFinish()
	{
		// Returns true only when every arrow in the scene has stopped, and also when there are
		// none.
		var arrows = FindObjectsOfType<MapArrow> ();
		foreach(MapArrow ar in arrows)
		{
			if(!ar.IsStoped)
			{
				return false;
			}
		}
		return true;
	}


	void PauseTween()
	{
		var tweens=FindObjectsOfType<PauseDoTweenUltil> ();
		// With no PauseDoTweenUltil in the scene, it returns before reaching the Level40 check.
		if(tweens==null || tweens.Length==0)
		{
			return;
		}

		foreach(var t in tweens)
		{
			t.Pause();
		}

		// Level40 tweens are not DOTweenAnimation components, so they are paused separately.
		if(Singleton<MapGame>.Instance.CurentLevel.Value==40)
		{
			var l40=FindObjectOfType<Level40>();
			if(l40)
			{
				l40.Pause();
			}
		}
	}

	void ReSumeTween()
	{
		var tweens=FindObjectsOfType<PauseDoTweenUltil> ();
		if(tweens==null || tweens.Length==0)
		{
			return;
		}

		foreach(var t in tweens)
		{
			t.Resume();
		}

		if(Singleton<MapGame>.Instance.CurentLevel.Value==40)
		{
			var l40=FindObjectOfType<Level40>();
			if(l40)
			{
				l40.Resume();
			}
		}
	}
		
}
