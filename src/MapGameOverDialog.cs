/*
 * Game-over dialog wired once in Awake. Show only activates it; replay asks MapGame.Instance to
 * replay. Menu sets the current level value back to 1 and loads the Home scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class MapGameOverDialog : MonoBehaviour
{
    [SerializeField]
    Button menuButton, replayButton;

    void Awake()
    {
        menuButton.onClick.AddListener(OnMenuButtonClicked);

        replayButton.onClick.AddListener(OnReplayButtonClicked);
    }

    public void Show()
    {
        Debug.Log("GameOver Dialog Shoow");
        gameObject.SetActive(true);
    }

    void OnReplayButtonClicked()
    {
        MapGame.Instance.Replay();
    }

    void OnMenuButtonClicked()
    {
        MapGame.Instance.CurentLevel.Value = 1;
        VScenesManager.LoadScene("Home");
    }
}
