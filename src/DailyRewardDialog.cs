/*
 * Lets the player take one day's gold. Start subscribes to each DayItem's collect event, and
 * SetRewardDay unlocks only the item for the given day and locks the rest. A collect adds that
 * item's gold to Game.Gold and closes the dialog. Content starts at scale zero so that Show's
 * delayed tween grows it in.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardDialog : MonoBehaviour
{
    [SerializeField] private List<DayItem> days;
    [SerializeField] private Transform content;

    private void Awake()
    {
        content.localScale = Vector3.zero;
    }

    private void Start()
    {
        foreach (var item in days)
        {
            item.OnItemCollected += Day_OnItemCollected;
        }
    }

    public void SetRewardDay(int day)
    {
        // Zero and negatives, such as the -1 DailyChecker returns for a day already recorded,
        // leave every item as it was.
        if (day <= 0)
            return;

        DisplayDay(day);
    }

    private void DisplayDay(int day)
    {
        // Days wrap around the list: with 7 items, day 9 gives (9 - 1) % 7 = 1, the second item.
        int dayIndex = (day - 1) % days.Count;

        for (int i = 0; i < days.Count; i++)
        {
            if (i == dayIndex)
            {
                days[dayIndex].ShowTakeOn();
            }
            else
            {
                days[i].ShowTakeOff();
            }
        }
    }

    private void Day_OnItemCollected(DayItem day)
    {
        Debug.Log("rewarded: " + day.Day + " - " + day.GiveGold);

        Game.Gold += day.GiveGold;

        // Shrinks the content before deactivating, so the next Show grows it back from zero.
        content.transform.DOScale(0, 0.2f).Play().OnComplete(() =>
        {
            gameObject.SetActive(false);
        });
    }

    private void OnDestroy()
    {
        foreach (var item in days)
        {
            item.OnItemCollected -= Day_OnItemCollected;
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        content.transform.DOScale(1, 0.25f).SetEase(Ease.InOutBounce).SetDelay(1).Play();
    }

}
