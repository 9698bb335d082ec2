/*
 * Shop dialog built on BaseDialog. Start wires the close, three coin-pack, restore and remove-ads
 * buttons. Closing goes through Hide, which also sets Time.timeScale back to 1 before the base
 * hide tween.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ShopDialog : BaseDialog
{
    [SerializeField] private Button closeButton;

    [Header("ShopCoin")]
    public Button coinPack1;
    public Button coinPack2;
    public Button coinPack3;

    // Start is called before the first frame update
    void Start()
    {
        closeButton.onClick.AddListener(OnCloseButtonClicked);
        coinPack1.onClick.AddListener(OnCoinPack1ButtonClicked);
        coinPack2.onClick.AddListener(OnCoinPack2ButtonClicked);
        coinPack3.onClick.AddListener(OnCoinPack3ButtonClicked);

        // restoreButton and removeAdsButton are public fields declared further down and must be
        // assigned before Start.
        restoreButton.onClick.AddListener(RestoreButtonClicked);
        removeAdsButton.onClick.AddListener(RemoveAdsButtonClicked);

    }

    private void RemoveAdsButtonClicked()
    {
    }

    private void RestoreButtonClicked()
    {

    }

    private void OnCoinPack1ButtonClicked()
    {
    }

    private void OnCoinPack2ButtonClicked()
    {
    }

    private void OnCoinPack3ButtonClicked()
    {
    }

    public Button restoreButton;
    public Button removeAdsButton;

    private void OnCloseButtonClicked()
    {
        Debug.Log("OnCloseButtonClicked");
        Hide();
    }

    /// <summary>
    /// This is an overload, not an override, so a call through a BaseDialog reference, as
    /// StartGameUI makes, runs BaseDialog.Show directly.
    /// </summary>
    public void Show(Action completion = null, bool isBooster = true)
    {
        base.Show(completion);
    }

    public override BaseDialog Hide(Action completion = null)
    {
        // Restores normal time whatever scale was set before, so the game runs again after the
        // shop closes.
        Time.timeScale = 1;

        base.Hide(completion);
        return this;
    }
}
