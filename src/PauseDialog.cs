/*
 * Pause menu for the single game: Show freezes time and activates the dialog together with its
 * parent, and every button restores timeScale to 1 before resuming, replaying or returning to the
 * menu.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PauseDialog : BaseDialog
{

	[SerializeField] private Button resumeButton;
	[SerializeField] private Button replayButton;
	[SerializeField] private Button menuButton;

	void Start()
	{
		menuButton.onClick.AddListener(OnMenuButtonClicked);
		resumeButton.onClick.AddListener(OnResumeButtonClicked);
		replayButton.onClick.AddListener(OnReplayButtonClicked);
	}

	protected virtual void OnReplayButtonClicked()
	{
		Time.timeScale = 1;
		SingleGame.Instance.Replay();
	}

	public override BaseDialog Show(Action completion = null)
	{
		// Show and Hide switch state at once and never invoke the completion argument.
		Time.timeScale = 0;
		transform.parent.gameObject.SetActive(true);
		gameObject.SetActive(true);
		return this;
	}

    public override BaseDialog Hide(Action completion = null)
    {
		// Hide leaves timeScale as it is, so callers reset it themselves.
		transform.parent.gameObject.SetActive(false);
		gameObject.SetActive(false);
		return this;
    }

    protected virtual void OnMenuButtonClicked()
	{
		Time.timeScale = 1;
		VGameController.Menu();
	}

	protected virtual void OnResumeButtonClicked()
	{
		Time.timeScale = 1;
		Hide();
	}
}
