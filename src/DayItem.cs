/*
 * One collectable day in the daily reward list, showing its day number and gold in Awake. A
 * collect click raises OnItemCollected with this item at most once per unlock. ShowTakeOn clears
 * the dark overlay and makes the item collectable, and ShowTakeOff covers it and blocks clicks.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DayItem : MonoBehaviour
{
    [Header("Informations")]
    public int GiveGold = 100;
    public int Day = 1;

    [Header("References")]
    [SerializeField] private Text dayText;
    [SerializeField] private Text goldText;
    [SerializeField] private GameObject blackGo;
    [SerializeField] private Button collectButton;

    private bool collected;

    public event Action<DayItem> OnItemCollected;

    private void Awake()
    {
        dayText.text = "DAY" + Day;
        goldText.text = "+" + GiveGold.ToString();

        collectButton.onClick.AddListener(OnCollectButtonClicked);
    }

    private void OnCollectButtonClicked()
    {
        if (collected)
        {
            return;
        }

        // collected is set only when a listener exists, so a click with no subscriber leaves the
        // item collectable.
        if (OnItemCollected != null)
        {
            collected = true;
            OnItemCollected(this);
        }
    }

    public void ShowTakeOn()
    {
        blackGo.gameObject.SetActive(false);

        collected = false;
    }

    public void ShowTakeOff()
    {
        blackGo.gameObject.SetActive(true);

        // A locked item counts as collected, so its button clicks return early.
        collected = true;
    }
}
