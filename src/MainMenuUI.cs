using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clears every saved PlayerPrefs value each time this menu wakes.
/// </summary>
public class MainMenuUI : MonoBehaviour {

	[SerializeField] Button adventrueButton,arcadeButton;

	void Awake () {
		adventrueButton.onClick.AddListener (OnAdventrueButtonClicked);
		arcadeButton.onClick.AddListener (OnArcadeButtonClicked);
		PlayerPrefs.DeleteAll ();
	}

	void OnArcadeButtonClicked ()
	{
	}

	void OnAdventrueButtonClicked ()
	{
	}
}
