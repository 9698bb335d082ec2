/*
 * Subscribes one click handler to each of the two menu buttons, once, in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour {

	[SerializeField] Button adventrueButton,arcadeButton;

	void Awake () {
		adventrueButton.onClick.AddListener (OnAdventrueButtonClicked);
		arcadeButton.onClick.AddListener (OnArcadeButtonClicked);
	}

	void OnArcadeButtonClicked ()
	{
	}

	void OnAdventrueButtonClicked ()
	{
	}
}
