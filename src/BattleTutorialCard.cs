/*
 * Sets up a tutorial card with UI and card data, then activates it, marks it in use and enables
 * its label.
 */
using UnityEngine;

public class BattleTutorialCard : BattleBaseCard
{
    public void Init(UIControl uiControl_, BattleData.CARDDATA cData_)
    {
        uiControl = uiControl_;
        basecardData = cData_;

        gameObject.SetActive(true);
        SetUse(BattleData.BATTLECARDDATA.USESTATE.USE_NOW);
        SetUse(true);
        SetLbl(true);
    }
}
