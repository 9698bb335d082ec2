/*
 * WinChecker is an abstract win test; StarChecker reports a win once FindObjectsOfType finds no
 * active Star objects.
 */
using UnityEngine;

public class StarChecker : WinChecker
{
    public override bool IsWin()
    {
        Star[] stars = FindObjectsOfType<Star>();
        if (stars != null && stars.Length > 0)
        {
            return false;
        }
        return true;
    }
}

public abstract class WinChecker : MonoBehaviour
{
    #region
    #endregion


    #region 

    public abstract bool IsWin();
    #endregion
}
