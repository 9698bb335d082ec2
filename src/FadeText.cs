/*
 * Sets the text of the first child Text found in Awake; OnFadeDone destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeText : MonoBehaviour
{
    private Text fadeText;

    void Awake()
    {
        fadeText = GetComponentInChildren<Text>();
    }

    public void SetText(string content)
    {
        fadeText.text = content;
    }

    public void OnFadeDone()
    {
        GameObject.Destroy(gameObject);
    }
}
