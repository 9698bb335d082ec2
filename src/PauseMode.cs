/*
 * Stores a pause key, Space by default; Update has an empty body.
 */
using UnityEngine;

public class PauseMode : MonoBehaviour
{
    #region Fields

    [SerializeField]
    KeyCode pauseKey = KeyCode.Space;

    #endregion

    #region Built-in Methods

    void Update()
    {
    }

    #endregion
}
