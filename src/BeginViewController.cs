/*
 * Start screen controller: marks the data manager as waiting when shown, and on tap plays the
 * click, resumes the game and hides itself.
 */
using UnityEngine;

public class BeginViewController : UISystem.UIViewController
{
    private void OnEnable()
    {
        Yodo1GameDataManager.Instance.IsWaiting = true;
    }

    public void OnButtonDelegate()
    {
        View<BeginView>().PlayButtonClip();

        GameSingleton.inst.GameContinue();
        HideView();
    }

    public override void Back()
    {
        base.Back();
    }
}
