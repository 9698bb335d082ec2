/*
 * A continue dialog whose close button costs NeedGold, 500. The first press per enable pays and
 * closes if Game.Gold suffices; otherwise the dialog stays open and later presses are ignored.
 */
using UnityEngine;

public class MoreArrowDialog : MapContinueDialog
{
    public bool IsCloseClicked;
    int NeedGold = 500; // 500 gold
    void OnEnable()
    {
        noNetWork.text = "";
        IsCloseClicked = false;
        IsContinueClicked = false;
        ClickCount = 0;
    }

    public override void OnCloseButtonClicked()
    {
        if (IsCloseClicked) return;
        IsCloseClicked = true;
        if (Game.Gold >= NeedGold)
        {
            Game.Gold -= NeedGold;
            DisposeCounterRoutine();
            Hide();
            CallBackByCloseButton();
        }
    }

}
