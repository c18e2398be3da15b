using UnityEngine;

public class Barrier : MonoBehaviour
{
    // The prefab it came from, ResManage.barrier[modelNum].
    internal int modelNum;
    internal BarrierType myType;

    private void Update()
    {
        // A moving hazard turns along its ring.
        if (myType == BarrierType.moveDefeated)
        {
            transform.eulerAngles += Vector3.up * 45 * Time.deltaTime;
        }
    }

    // A scoring barrier, or the finish ring when the controller is on its last tier.
    internal static void CreateGoodBarrier(Vector3 angle, Transform pillar, int modelNum)
    {
        bool last = GameController.instance.barrierTierNum == GameController.maxBarrierTierNum;
        CreateBarrier(angle, pillar, modelNum, last ? BarrierType.blank : BarrierType.score, 1);
    }

    // Types 0, 1 and 2 are moveDefeated, defeated and highDefeated, from prefabs 0, 1 and 2.
    internal static void CreateBadBarrier(Vector3 angle, Transform pillar, int type)
    {
        BarrierType[] types = { BarrierType.moveDefeated, BarrierType.defeated, BarrierType.highDefeated };
        CreateBarrier(angle, pillar, type, types[type], 2);
    }

    private static void CreateBarrier(Vector3 angle, Transform pillar, int modelNum, BarrierType type, int colorEntry)
    {
        // A pooled barrier of the same model is taken before a new one is made.
        Barrier barrier;
        if (!MemoryPool.instance.OutMemoryPool(out barrier, modelNum))
        {
            barrier = Instantiate(ResManage.barrier[modelNum]).AddComponent<Barrier>();
            barrier.modelNum = modelNum;
        }
        barrier.myType = type;
        barrier.transform.position = pillar.position;
        barrier.transform.eulerAngles = pillar.eulerAngles + angle;
        barrier.transform.parent = pillar;
        barrier.transform.GetChild(0).GetComponent<MeshRenderer>().materials = new Material[] { ResManage.barrierMaterial[colorEntry + GameController.colorNum * 5] };
    }

    // Takes the barrier off its pillar with its collider off: into the pool, or destroyed by a smash.
    internal void DesBarrier(bool isDestroy)
    {
        transform.GetChild(0).GetComponent<MeshCollider>().enabled = false;
        if (isDestroy)
        {
            transform.parent = null;
            Destroy(gameObject);
        }
        else
        {
            MemoryPool.instance.InMemoryPool(this);
        }
    }
}
