/*
 * A tab whose visibility is simply its Content object's active state. IsShow reads
 * activeInHierarchy, so it is also false while a parent of Content is inactive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Tab : MonoBehaviour
{
    public int TabIndex;

    public Button openButton;

    [SerializeField] private GameObject Content;

    public bool IsShow
    {
        get { return Content.gameObject.activeInHierarchy; }
        // The private setter has an empty body, so assigning IsShow changes nothing.
        private set { }
    }

    public void Show()
    {
        SetDisplay(true);
    }

    public void Hide()
    {
        SetDisplay(false);
    }

    private void SetDisplay(bool isShow)
    {
        Content.SetActive(isShow);
    }
}
