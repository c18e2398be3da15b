/*
 * Drives the bouncing player down the tower and applies the game rules on contact. FixedUpdate
 * moves the player along dir and slows it near the top of the bounce. It flips dir downward at 1.5
 * units above PlayerPos. Dropping below the top pillar counts as passing a tier: that tier's
 * barriers fall, the pillar leaves pillarList, and scoring runs. OnTriggerEnter acts on the type
 * of barrier hit: bounce, win, lose, or crush the top tier once speedUpNum has reached 3.
 * speedUpNum is a streak counter shared by both paths, and it also scales the score.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class Player : MonoBehaviour
{
    public static Player instance;
    private Vector3 dir = Vector3.down;
    private float jumpSpeed;
    /// <summary>
    /// Starts at 0, so the player does not move until other code raises it.
    /// </summary>
    internal float speed = 0;
    /// <summary>
    /// Tier-passing streak. A value of -1 means the next pass only brings it to 0 and scores
    /// nothing.
    /// </summary>
    internal int speedUpNum = -1;

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        GameManager.OpenADS();
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
        // Speed factor from height above PlayerPos, clamped to 0.3..1. At 0.2 above it computes
        // 1.3, clamped to 1. At 1.0 above it gives 0.5. At 1.4 above it computes 0.1, raised to
        // 0.3.
        jumpSpeed = 1.5f - (transform.position.y - PlayerPos.instance.transform.position.y);
        if (jumpSpeed < 0.3f) { jumpSpeed = 0.3f; }
        else if (jumpSpeed > 1) { jumpSpeed = 1f; }
        transform.position += dir * Time.deltaTime * 8f * jumpSpeed * speed;

        // Falling below the top pillar passes that tier. The pillar is saved as ReStartPillar
        // before it leaves pillarList, and PlayerPos may follow again.
        if (transform.position.y < Pillar.pillarList[0].transform.position.y)
        {
            GameController.instance.ReStartPillar = Pillar.pillarList[0];
            Pillar.pillarList[0].DesBarriers(false);
            Pillar.pillarList.RemoveAt(0);
            PlayerPos.instance.canMove = true;
            if (GameController.instance.isGameStart)
            {
                AudioController.instance.audiosource.PlayOneShot(AudioController.instance.scoresource);
                ++speedUpNum;
                GameController.instance.passTierNum++;
                // At level 3, as the streak goes 1, 2, 3, the passes score 3, 6 and 9, each with a
                // popup. Reaching 3 switches the music to the speed-up clip.
                if (speedUpNum != 0)
                {
                    ScoreUI.CreateScoreUI(GameController.instance.level * speedUpNum);
                    if (speedUpNum == 3)
                    {
                        AudioController.instance.audiosource.clip = AudioController.instance.speedUpsource;
                        AudioController.instance.audiosource.Play();
                    }
                }
                // Also runs when speedUpNum is 0, adding nothing.
                GameController.score += GameController.instance.level * speedUpNum;
            }
        }
        else if (GameController.instance.ReStartPillar.transform.childCount > 0)
        {
            if (transform.position.y < GameController.instance.ReStartPillar.transform.position.y)
            {
                GameController.instance.ReStartPillar.DesBarriers(false);
                PlayerPos.instance.canMove = true;
                if (GameController.instance.isGameStart)
                {
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.scoresource);
                    ++speedUpNum;
                }
            }
        }

        // Top of the bounce. PlayerPos stops following after a landing, so the 1.5 is measured
        // from the landing height.
        if (transform.position.y - PlayerPos.instance.transform.position.y >= 1.5f)
        {
            dir = Vector3.down;
        }
    }
    private void OnTriggerEnter(Collider collision)
    {
        // The collider is a child of the Barrier object, so the type is read from its parent.
        BarrierType barrierType = collision.transform.parent.GetComponent<Barrier>().myType;
        switch (barrierType)
        {
            case BarrierType.blank:
                GameController.instance.ps.transform.position = transform.position;
                GameController.instance.ps.Play();
                Victory();
                speedUpNum = 0;
                break;

            case BarrierType.score:
                GameController.instance.ps.transform.position = transform.position;
                GameController.instance.ps.Play();
                // Landing: bounce up, squash, and hold PlayerPos so the next bounce height counts
                // from here.
                dir = Vector3.up;
                StartCoroutine(IEDeform());
                PlayerPos.instance.canMove = false;
                // The game counts as started only on a landing made after score has become
                // positive.
                if (GameController.instance.isGameStart == false && GameController.score > 0)
                {
                    GameController.instance.isGameStart = true;
                }
                // With a streak of 3 or more, the top tier's barriers are destroyed instead of
                // bounced on. The reset to -1 makes the next pass score nothing.
                if (speedUpNum >= 3)
                {
                    Pillar.pillarList[0].DesBarriers(true);
                    AudioController.instance.audiosource.Stop();
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource);
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource2);
                    speedUpNum = -1;
                }
                else
                {
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.Jumpsource);
                    StartCoroutine(IEChangeColor(collision.GetComponent<MeshRenderer>()));
                    speedUpNum = 0;
                }
                // Before the game starts, each landing turns raycasts back on for the start
                // window.
                if (!GameController.instance.isGameStart && !UIController.instance.startWindows.raycastTarget)
                {
                    UIController.instance.startWindows.raycastTarget = true;
                }
                break;

            // The three defeat types behave alike. Below a streak of 3 the player dies. Otherwise
            // they crush the top tier like a landing at streak 3, but without the game-start check
            // or the colour flash.
            case BarrierType.defeated:
                if (speedUpNum < 3)
                {
                    Defeated();
                    speedUpNum = 0;
                }
                else
                {
                    GameController.instance.ps.transform.position = transform.position;
                    GameController.instance.ps.Play();
                    dir = Vector3.up;
                    StartCoroutine(IEDeform());
                    PlayerPos.instance.canMove = false;
                    Pillar.pillarList[0].DesBarriers(true);
                    AudioController.instance.audiosource.Stop();
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource);
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource2);
                    speedUpNum = -1;
                }
                break;

            case BarrierType.moveDefeated:
                if (speedUpNum < 3)
                {
                    Defeated();
                    speedUpNum = 0;
                }
                else
                {
                    GameController.instance.ps.transform.position = transform.position;
                    GameController.instance.ps.Play();
                    dir = Vector3.up;
                    StartCoroutine(IEDeform());
                    PlayerPos.instance.canMove = false;
                    Pillar.pillarList[0].DesBarriers(true);
                    AudioController.instance.audiosource.Stop();
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource);
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource2);
                    speedUpNum = -1;
                }
                break;

            case BarrierType.highDefeated:
                if (speedUpNum < 3)
                {
                    Defeated();
                    speedUpNum = 0;
                }
                else
                {
                    GameController.instance.ps.transform.position = transform.position;
                    GameController.instance.ps.Play();
                    dir = Vector3.up;
                    StartCoroutine(IEDeform());
                    PlayerPos.instance.canMove = false;
                    Pillar.pillarList[0].DesBarriers(true);
                    AudioController.instance.audiosource.Stop();
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource);
                    AudioController.instance.audiosource.PlayOneShot(AudioController.instance.crushsource2);
                    speedUpNum = -1;
                }
                break;

            default:
                break;
        }
    }

    private void Victory()
    {
        AudioController.instance.audiosource.Stop();
        AudioController.instance.audiosource.PlayOneShot(AudioController.instance.victorysource);
        GameController.instance.isGameOver = true;
        dir = Vector3.zero;
        UIController.instance.lastLevelImage.sprite = Resources.Load<Sprite>("png/1");
        // For levels below 5, the colour set equals the level. From level 5 on, a random set from
        // 0..4 is drawn until it differs from the current one.
        if (GameController.instance.level < 5)
        {
            GameController.colorNum = GameController.instance.level;
        }
        else
        {
            while (true)
            {
                int nextColorNum = Random.Range(0, 5);
                if (nextColorNum != GameController.colorNum)
                {
                    GameController.colorNum = nextColorNum;
                    break;
                }
            }
        }
        PlayerPrefs.SetInt("colorNum", GameController.colorNum);
        // languagestext[9] holds a * placeholder, which is replaced by the level followed by a
        // space.
        UIController.instance.levelUp.text = UIController.instance.languagestext[9].Replace("*", GameController.instance.level+" ");
        UIController.instance.levelUp.gameObject.SetActive(true);
    }

    private void Defeated()
    {
        GameController.instance.diePs.transform.position = transform.position;
        GameController.instance.diePs.Play();
        AudioController.instance.audiosource.PlayOneShot(AudioController.instance.diesource);
        GameController.instance.GameOver();
        // Turning off the object also stops its FixedUpdate and any running coroutines.
        gameObject.SetActive(false);
    }

    private IEnumerator IEChangeColor(MeshRenderer mr)
    {
        // Reading mr.material gives this renderer its own material copy, so only the hit barrier
        // flashes. The flash starts at slot 3 of the colour block.
        mr.material.color = ResManage.barrierMaterial[3 + GameController.colorNum * 5].color;

        // Each step covers one twentieth of the way to slot 1's colour.
        Color step = (ResManage.barrierMaterial[1 + GameController.colorNum * 5].color - mr.material.color) / 20;
        // There are twenty additions with a frame yield between each, so the colour reaches the
        // target after 19 yields.
        for (int i = 1; ; i++)
        {
            mr.material.color += step;
            if (i == 20) break;
            yield return 0;
        }
    }

    // 踩到方块后的形变
    private IEnumerator IEDeform()
    {
        // Squashes on landing, then stretches 0.1 in y per frame up to about 2. It stops when
        // FixedUpdate turns dir downward at the top of the bounce, and the scale resets.
        transform.localScale = new Vector3(1.5f, 0.8f, 1.5f);
        while (true)
        {
            if (transform.localScale.y < 2f)
            {
                transform.localScale += Vector3.up * 0.1f;
            }
            if (dir == Vector3.down)
            {
                transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                break;
            }
            yield return 0;
        }
    }
}
