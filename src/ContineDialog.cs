using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ContineDialog : BaseDialog
{
	public event Action<bool> OnContinueResult = (a) => { };


	[Header("Setup")]
	[SerializeField]  private int WattingTime = 5;
	[SerializeField] private Text timeText;
	[SerializeField] private Button replayButton;
	[SerializeField] private Button continueButton;
	[SerializeField] private Text noNetworkText;
	private int continueClicked;
	private bool IsContinueClicked;

	/// <summary>
	/// Raises the enable event.
	/// </summary>
	private void OnEnable()
	{
		// Counters reset on each enable because the dialog object is reused between shows.
		continueClicked = 0;
		replayButton.onClick.AddListener(OnReplayButtonClicked);
		continueButton.onClick.AddListener(OnContinueButtonClicked);
		StartCoroutine(TimeLeftRountine());
		noNetworkText.text = "";
		IsContinueClicked = false;
	}

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	private void OnDisable()
	{
		replayButton.onClick.RemoveListener(OnReplayButtonClicked);
		continueButton.onClick.RemoveListener(OnContinueButtonClicked);
	}


	/// <summary>
	/// Instance_s the on reward result.
	/// </summary>
	/// <param name="rewarded">If set to <c>true</c> rewarded.</param>
	private void Instance_OnRewardResult(bool rewarded)
    {
    }

	/// <summary>
	/// Raises the replay button event.
	/// </summary>
	private void OnReplayButtonClicked()
	{
		PostResult(false);
	}

	/// <summary>
	/// Raises the continue button event.
	/// </summary>
	private void OnContinueButtonClicked()
	{
		// Every press is counted; from the third press on the unavailable message is shown, even
		// after the first press set the flag.
		continueClicked++;
	
		if (continueClicked > 2) DisplayNoNetWork(); // show Unavailable Ads

		// Only the first press gets past here, so repeated taps cannot start the continue path
		// twice.
		if (IsContinueClicked) return;

		IsContinueClicked = true;

		
	}

	/// <summary>
	/// Times the left rountine.
	/// </summary>
	/// <returns>The left rountine.</returns>
	private IEnumerator TimeLeftRountine()
	{
		// Counts down inclusively, so with WattingTime 5 it shows 5,4,3,2,1,0 and takes about six
		// seconds before timing out.
		for (int i = WattingTime; i >= 0; i--)
		{
			timeText.text = i.ToString();
			yield return new WaitForSeconds(1);
		}
		// Running out of time is treated the same as choosing replay.
		PostResult(false);
	}

	/// <summary>
	/// Posts the result.
	/// </summary>
	/// <param name="isContinue">If set to <c>true</c> is continue.</param>
	private void PostResult(bool isContinue)
	{

		// Stops the countdown so a button press and the timeout cannot both post a result.
		StopAllCoroutines();
		// Listeners hear the result only after the hide finishes.
		Hide(()=> { OnContinueResult(isContinue); });
	}

	// Display Ads Error
	/// <summary>
	/// Displays the no network message.
	/// </summary>
	private void DisplayNoNetWork()
	{
		noNetworkText.text = "Sorry! Fail Load Video At The Time!";
	}
}
