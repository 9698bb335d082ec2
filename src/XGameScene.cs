/*
 * Holds a serialized XStickman player and a MaxArrow count of 10.
 */
using UnityEngine;

public class XGameScene : MonoBehaviour
{
    #region Fields
    [SerializeField]
    private XStickman player;

    [SerializeField]
    int MaxArrow = 10;

    #endregion
}
