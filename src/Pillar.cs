/*
 * Builds and retires the stacked tiers of the tower. CreatePillar spawns a pillar under the
 * rotating parent, registers it in the shared pillarList and counts it on GameController. Start
 * then rings the pillar with good barriers and, on middle tiers, with random hazard barriers.
 * Update destroys a pillar once it is 8 units above PlayerPos. Player calls DesBarriers to drop a
 * tier's barriers when it passes through that tier.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pillar : MonoBehaviour
{
    public static List<Pillar> pillarList = new List<Pillar>();

    private int startAngle = 0;
    private float barrierAngle = -90;
    private int pillarNum;
    private int barrierTierNum;
    internal bool hasmove;

    private void Start()
    {
        // Tier 0 keeps startAngle 0 and lays barriers from -90°. Every other tier starts at -45°,
        // and that angle is also where its hazards begin.
        if (barrierTierNum != 0)
        {
            startAngle = -45;
            barrierAngle = startAngle;
        }
        if (pillarNum >= 0)
        {
            CreateGoodBarriers();
            // The first tier and the last tier (maxBarrierTierNum) get no hazards, only good
            // barriers.
            if (barrierTierNum != 0 && barrierTierNum != GameController.maxBarrierTierNum)
            {
                CreateBadBarriers();
            }
        }
    }

    private void Update()
    {
        if (transform.position.y - PlayerPos.instance.transform.position.y >= 8f)
        {
            DesPillar();
        }
    }

    //创建柱子
    public static void CreatePillar(int pillarNum, int barrierTierNum)
    {
        GameObject pillar = Instantiate(ResManage.pillar);
        pillar.transform.parent = GameController.instance.rotateBarrier;
        // Each tier sits 4 units lower than the one before: tier 3 goes to y = -12.
        pillar.transform.position = Vector3.down * 4 * pillarNum;
        // Both materials come from the current colour's block of five. For colorNum 2 these are
        // indexes 15 and 14.
        pillar.GetComponent<MeshRenderer>().materials = new Material[2] { ResManage.barrierMaterial[5 + GameController.colorNum * 5], ResManage.barrierMaterial[4 + GameController.colorNum * 5] };
        //起始柱子设定
        if (pillarNum == 0)
        {
            // The first pillar has a fixed 180° yaw. Every other pillar gets a random whole-degree
            // yaw from 0 to 359.
            pillar.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            pillar.transform.eulerAngles = Vector3.up * Random.Range(0, 360);
        }
        Pillar newPillar = pillar.AddComponent<Pillar>();
        // These are set right after AddComponent and before Start runs, so Start and the barrier
        // builders see them.
        newPillar.pillarNum = pillarNum;
        newPillar.barrierTierNum = barrierTierNum;
        pillarList.Add(newPillar);
        GameController.instance.pillarNum++;
    }

    //创建墙
    private void CreateGoodBarriers()
    {
        // This checks the controller's barrierTierNum, not this pillar's. When it equals the
        // maximum, the ring starts at 0° and fills eight slots, down to -315°.
        if (GameController.instance.barrierTierNum == GameController.maxBarrierTierNum)
        {
            barrierAngle = 0;
        }
        // Walks clockwise in 45° steps until -360°. From -45° with no gaps that gives seven
        // barriers, -45° to -315°. afterGap starts true, so the first slot is always filled. A gap
        // needs a filled slot before it, so two gaps never touch. First and last tiers get no
        // gaps.
        bool afterGap = true;
        while (barrierAngle > -360)
        {
            int gapRoll = Random.Range(0, 10);
            if (gapRoll <= 2 && !afterGap)
            {
                // When a gap is taken, the extra 45° step moves the CreateGoodBarrier call below
                // one slot further on, which leaves the skipped slot empty. No gap is taken when
                // that step would reach -360°.
                if (barrierAngle - 45 > -360 && barrierTierNum != 0 && barrierTierNum != GameController.maxBarrierTierNum)
                {
                    // 一定要首个墙角一定要带，随机数为0-2时生成空
                    barrierAngle -= 45;
                    afterGap = true;
                }
            }
            else
            {
                afterGap = false;
            }
            Barrier.CreateGoodBarrier(Vector3.up * barrierAngle, transform, 0);
            barrierAngle -= 45;
        }
    }

    //创建难障碍
    private void CreateBadBarriers()
    {
        // Picks zero to four hazard slots. With zero, the loop never runs, so the divisions by
        // hazardAmount are never reached.
        int hazardAmount = Random.Range(0, 5);
        for (int i = 0; i < hazardAmount; i++)
        {
            int nextType;
            int typeRoll = Random.Range(0, 60);
            // Type 2 is possible only in the first slot, after 10 passed tiers and from level 8
            // on. At level 10 it needs a typeRoll of 0..5, which is 6 of 60 values.
            if (GameController.instance.passTierNum >= 10 && GameController.instance.level >= 8 && i == 0 && typeRoll <= 3 + GameController.instance.level / 5)
            {
                nextType = 2;
            }
            else if (GameController.instance.level >= 11 && typeRoll > 10 && typeRoll < 20 + GameController.instance.level / 5)
            {
                nextType = 0;
            }
            else
            {
                nextType = 1;
            }
            // 是否产生障碍物
            if (Random.Range(0, 100) <= 20 + GameController.instance.level * 5)
            {
                if (i * (360 / hazardAmount + startAngle) < 360)
                {
                    // Hazards are spread evenly from startAngle. With 4 hazards and startAngle
                    // -45, the angles are -45, -135, -225 and -315.
                    Barrier.CreateBadBarrier(new Vector3(0, startAngle - 360 / hazardAmount * i, 0), transform, nextType);
                }
            }
        }
    }

    //销毁柱子
    private void DesPillar()
    {
        Destroy(gameObject);
    }

    //柱子上的墙全部下落
    internal void DesBarriers(bool isDestroy)
    {
        // The child count is read once, so the loop runs once per child present at the start. Each
        // pass acts on whatever is child 0 at that moment.
        int childActiveAmount = transform.childCount - 1;
        for (int i = 0; i <= childActiveAmount; i++)
        {
            transform.GetChild(0).GetComponent<Barrier>().DesBarrier(isDestroy);
        }
    }
}
