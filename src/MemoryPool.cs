/*
 * Keeps detached Barrier objects for reuse. InMemoryPool parents a barrier under the pool object.
 * OutMemoryPool returns the first stored barrier whose modelNum matches, or false with a null
 * barrier when none does. The pool object turns itself off in Start, so parked barriers are hidden
 * with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MemoryPool : MonoBehaviour
{
    public static MemoryPool instance;

    // 对象池
    private List<Barrier> memoryPoolList = new List<Barrier>();

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    // 入池
    public void InMemoryPool(Barrier barrier)
    {
        memoryPoolList.Add(barrier);
        barrier.transform.parent = transform;
    }

    // 出池
    public bool OutMemoryPool(out Barrier barrier, int modelNum)
    {
        barrier = null;

        for (int i = 0; i < memoryPoolList.Count; i++)
        {
            if (memoryPoolList[i].modelNum == modelNum)
            {
                barrier = memoryPoolList[i];
                barrier.transform.parent = null;
                // Turns the first child's MeshCollider back on before the barrier is handed out.
                barrier.transform.GetChild(0).GetComponent<MeshCollider>().enabled = true;
                // Removing and returning in the same step keeps the index loop valid.
                memoryPoolList.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}
