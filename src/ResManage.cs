/*
 * Loads game assets from Resources on first access and caches them in static fields, so later
 * reads return the same arrays. Each array has a fixed size. Resources.Load gives null for a
 * missing asset, which stays in the array, because only a null array triggers loading.
 */
using UnityEngine;

public class ResManage
{
    //墙
    static GameObject[] _barrier;
    internal static GameObject[] barrier
    {
        get
        {
            if (_barrier == null)
            {
                _barrier = new GameObject[3];
                for (int i = 0; i < _barrier.Length; i++)
                {
                    // Prefabs are loaded by index as Barrier/0, Barrier/1 and Barrier/2.
                    _barrier[i] = Resources.Load<GameObject>("Barrier/" + i);
                }
            }
            return _barrier;
        }
    }

    //柱子
    static GameObject _pillar;
    internal static GameObject pillar
    {
        get
        {
            if (_pillar == null)
            {
                _pillar = Resources.Load<GameObject>("Pillar");
            }
            return _pillar;
        }
    }

    //随机颜色
    static Material[] _barrierMaterial;
    internal static Material[] barrierMaterial
    {
        get
        {
            if (_barrierMaterial == null)
            {
                // Code in this document reads index offset + colorNum*5 here with offsets 1, 3, 4
                // and 5, so colorNum 0..4 reaches indexes 1..25.
                _barrierMaterial = new Material[26];
                for (int i = 0; i < _barrierMaterial.Length; i++)
                {
                    _barrierMaterial[i] = Resources.Load<Material>("Barrier/Materials/" + i);
                }
            }
            return _barrierMaterial;
        }
    }

    //结束界面极端图片
    static Sprite[] _theGroundSprite;
    internal static Sprite[] theGroundSprite
    {
        get
        {
            if (_theGroundSprite == null)
            {
                _theGroundSprite = new Sprite[5];
                for (int i = 0; i < _theGroundSprite.Length; i++)
                {
                    _theGroundSprite[i] = Resources.Load<Sprite>("TheGround/" + i);
                }
            }
            return _theGroundSprite;
        }
    }

    // 语言国旗
    static Sprite[] _nationalFlag;
    internal static Sprite[] nationalFlag
    {
        get
        {
            if (_nationalFlag == null)
            {
                // Flags are loaded by index 0..24 from png/Language.
                _nationalFlag = new Sprite[25];
                for (int i = 0; i < _nationalFlag.Length; i++)
                {
                    _nationalFlag[i] = Resources.Load<Sprite>("png/Language/" + i);
                }
            }
            return _nationalFlag;
        }
    }
}
