using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public static UIController instance;

    public Image startWindows;
    // The rewarded ads that the start window still offers.
    public int ADSNum;
    public Button ADSButton;
    public Image lastLevelImage;
    public Text levelUp;
    // The UI's strings, one a line.
    internal string[] languagestext;

    private void Awake()
    {
        instance = this;
        languagestext = Resources.Load<TextAsset>("languages").text.Split('\n');
    }

    private void Start()
    {
        // A level begun from score 0 opens on the start window; a level after a win goes on without it.
        startWindows.gameObject.SetActive(GameController.score == 0);
        ADSButton.gameObject.SetActive(GameController.score == 0 && ADSNum > 0);
        ADSButton.onClick.AddListener(GameManager.ShowRewardedAd);
    }
}
