/*
 * Shows a booster's price, which Awake looks up once by type through GetPrice. Each buy click
 * subtracts that price from Game.Gold when the gold covers it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterItem : MonoBehaviour
{
    [Header("Booster Info")]
    public BoosterType boosterType;

    [Header("References")]
    [SerializeField] private Button buyButton;
    [SerializeField] private Text priceText;
    [SerializeField] private Text buyedBoosterNumberText;

    private int price;

    private void Awake()
    {
        buyButton.onClick.AddListener(OnBuyButtonClicked);

        price = GetPrice(boosterType);
        priceText.text = price.ToString();
    }

    private void OnBuyButtonClicked()
    {
        // Gold equal to the price is enough; with less gold the click does nothing.
        if (price <= Game.Gold)
        {
            Game.Gold -= price;
        }
    }

    public static int GetPrice(BoosterType Type)
    {
        int price;

        switch(Type)
        {
            case BoosterType.Ninja01: price = 1000; break;
            // Every type other than Ninja01 costs 500.
            default: price = 500; break;
        }

        return price;
    }
}
