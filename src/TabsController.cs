/*
 * Makes tabs mutually exclusive. Awake hooks each tab's button so a click shows that tab and hides
 * every other one. ShowTab does the same by array index, and an index outside the array hides all
 * tabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabsController : MonoBehaviour
{
    [SerializeField] private Tab[] tabs;

    [SerializeField] private int StartTabIndex;

    void Awake()
    {
        foreach (var tab in tabs)
        {
            // Since C# 5 each foreach iteration captures its own tab, so every listener passes its
            // own tab.
            tab.openButton.onClick.AddListener(() =>
            {
                OnTabButtonClicked(tab);
            });
        }
    }

    private void OnTabButtonClicked(Tab tabSender)
    {
        foreach (var tabItem in tabs)
        {
            if (tabSender == tabItem)
            {
                tabItem.Show();
            }
            else
            {
                tabItem.Hide();
            }
        }
    }

    /// <summary>
    /// Tabs are matched by array position here, not by their TabIndex field.
    /// </summary>
    public void ShowTab(int index)
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            if (i == index)
            {
                tabs[i].Show();
            }
            else
            {
                tabs[i].Hide();
            }
        }
    }
}
