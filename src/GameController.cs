using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static GameController instance;
    // Carries into the next level while the program runs; a lost level restarts it at 0.
    internal static int score;
    internal static int colorNum;
    // A level's last tier, the finish ring.
    internal static int maxBarrierTierNum = 12;

    // The column that every pillar hangs on and that the player turns.
    public Transform rotateBarrier;
    public ParticleSystem ps;
    public ParticleSystem diePs;
    internal int level;
    internal int pillarNum;
    internal int barrierTierNum;
    internal int passTierNum;
    internal bool isGameStart;
    internal bool isGameOver;
    internal Pillar ReStartPillar;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        level = PlayerPrefs.GetInt("level", 1);
        colorNum = PlayerPrefs.GetInt("colorNum", 0);
        GameManager.gameInterface = new GameInterfaceImp();
        // pillarList is static and outlives the scene.
        Pillar.pillarList.Clear();
        Pillar.CreatePillar(0, 0);
        ReStartPillar = Pillar.pillarList[0];
        Player.instance.speed = 1;
    }

    private void Update()
    {
        // One pillar a frame, a tier each, so that each Pillar.Start reads its own tier here.
        if (Pillar.pillarList.Count < 4 && barrierTierNum < maxBarrierTierNum)
        {
            Pillar.CreatePillar(pillarNum, ++barrierTierNum);
        }
        if (Input.GetMouseButtonDown(0))
        {
            if (isGameOver)
            {
                // After a win the next level, after a loss the same level from score 0.
                if (UIController.instance.levelUp.gameObject.active)
                {
                    PlayerPrefs.SetInt("level", level + 1);
                }
                else
                {
                    score = 0;
                }
                SceneManager.LoadScene(0);
            }
            else if (!isGameStart && UIController.instance.startWindows.raycastTarget)
            {
                isGameStart = true;
                UIController.instance.startWindows.gameObject.SetActive(false);
                UIController.instance.ADSButton.gameObject.SetActive(false);
            }
        }
        else if (isGameStart && !isGameOver)
        {
            rotateBarrier.eulerAngles -= Vector3.up * Input.GetAxis("Mouse X");
        }
    }

    // The run is over; the ad button offers a revive.
    internal void GameOver()
    {
        isGameOver = true;
        UIController.instance.ADSButton.gameObject.SetActive(true);
    }

    // The ball lives again where it fell, and the ring that killed it is smashed.
    internal void ResurgenceADS()
    {
        isGameOver = false;
        UIController.instance.ADSButton.gameObject.SetActive(false);
        Pillar.pillarList[0].DesBarriers(true);
        Player.instance.gameObject.SetActive(true);
    }
}
