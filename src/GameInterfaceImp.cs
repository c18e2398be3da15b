/*
 * AddCoins never reads coins. While the start window is showing, it uses up one ad and hides the
 * ad button. Otherwise it calls ResurgenceADS.
 */
using UnityEngine;

class GameInterfaceImp : GameInterface
{
    public GameInterfaceImp()
    {
    }

    public override void AddCoins(int coins)
    {
        if (UIController.instance.startWindows.gameObject.active)
        {
            UIController.instance.ADSNum--;
            UIController.instance.ADSButton.gameObject.SetActive(false);
        }
        else
        {
            GameController.instance.ResurgenceADS();
        }
    }
}
