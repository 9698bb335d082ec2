using UnityEngine;

/// <summary>
/// Holds the booster buttons in the endless mode's UI.
/// </summary>
public class BoosterPanel : MonoBehaviour
{
}
