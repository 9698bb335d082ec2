using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one unit's health as the fill of an image; sits beside the CanvasGroup its Stone fades.
/// </summary>
public class HealthBar : MonoBehaviour
{
    [SerializeField] private Image fillImage;

    private BaseUnit unit;

    public void SetUnit(BaseUnit baseUnit)
    {
        // A pooled stone carries a new unit each time, so the one shown before is left.
        if (unit != null) unit.OnHealthChanged -= Unit_OnHealthChanged;
        unit = baseUnit;
        unit.OnHealthChanged += Unit_OnHealthChanged;
        fillImage.fillAmount = 1;
    }

    private void Unit_OnHealthChanged(int health, int max)
    {
        fillImage.fillAmount = Mathf.Clamp01((float)health / max);
    }
}
