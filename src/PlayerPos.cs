/*
 * Anchor that tracks the player's height after each frame's updates, with x and z held at 0. It
 * pauses while canMove is false or once it is at or below the top pillar.
 */
using UnityEngine;

public class PlayerPos : MonoBehaviour
{
    public static PlayerPos instance;

    public bool canMove = true;
    private void Awake()
    {
        instance = this;

    }
    private void Start()
    {

    }

    private void Update()
    {

    }

    private void LateUpdate()
    {
        if (canMove)
        {
            if (transform.position.y > Pillar.pillarList[0].transform.position.y)
            {
                transform.position = new Vector3(0, Player.instance.transform.position.y, 0);
            }
        }
    }
}
