/*
 * A booster button that shows its price and, when clicked, spends that much Game.Gold and applies
 * the booster through SingleGame.UsingBooster.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UseBooterItem : MonoBehaviour
{
    public BoosterType Type;

    Text numberText;

    Button boosterButton;

    int currentNumber;

    int price;

    [SerializeField]
    float ThreshClickTime = 0.2f;
    float clickDuration;

    void Awake()
    {
        price = BoosterItem.GetPrice(Type);
        boosterButton = GetComponent<Button>();
        numberText = GetComponentInChildren<Text>();
        boosterButton.onClick.AddListener(OnBoosterButtonClicked);
        numberText.text = price.ToString();
    }

    void Update()
    {
        clickDuration += Time.deltaTime;
    }

    void OnBoosterButtonClicked()
    {
        // Clicks that come less than ThreshClickTime after the last accepted click are ignored;
        // the timer uses scaled time, so it does not advance while the game is paused.
        if (clickDuration < ThreshClickTime) { return; }
        clickDuration = 0f;
        if (Game.Gold >= price)
        {
            Game.Gold -= price;
            SingleGame.Instance.UsingBooster(Type);
        }
    }

}
