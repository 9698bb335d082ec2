/*
 * Holds the two-player match HUD: a static Instance that other code uses to push both scores and
 * the finish result, plus a pause button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplyGameUI : MonoBehaviour
{
	#region Setup
	public static MultiplyGameUI Instance;

	[SerializeField] protected Text scoreAText;
	[SerializeField] protected Text scoreBText;

	[SerializeField] protected Button pauseButton;

	[SerializeField] protected GameFinishDialog gameFinishDialog;
	[SerializeField] protected MutilplyPauseDialog multilpyPauseDialog;
	#endregion

	private void Awake()
	{
		pauseButton.onClick.AddListener(OnPauseButtonClicked);
		Instance = this;
	}

	private void OnPauseButtonClicked()
	{
		// Time is frozen in the Show completion callback rather than before the call.
		multilpyPauseDialog.Show(() => {
			Time.timeScale = 0;
		});
	}

	/// <summary>
	/// Displays the score of player A.
	/// </summary>
	/// <param name="score">Score.</param>
	public void DisplayScoreA(int score)
	{
		scoreAText.text = score.ToString();
	}

	public void DisplayScoreB(int score)
	{
		scoreBText.text = score.ToString();
	}

	public void ShowGameFinishDialog(bool isPlayer1Win)
	{
		// Winner info is set before showing, so the dialog opens with it.
		gameFinishDialog.SetWinInfo(isPlayer1Win);
		gameFinishDialog.Show();
	}
}
