/*
 * Randomizes a plain ground block on each refresh: a random house material when a renderer is set,
 * and new depths between -92 and -30 for two bushes and a trash can at fixed x.
 */
using UnityEngine;

public class StageBlock_Generic : StageBlock
{
    [Space]
    [SerializeField] Transform[] m_BlockObjects;
    [SerializeField] Renderer m_HouseObjectRenderer;

    /// <summary>
    /// Values index m_BlockObjects, so the array must hold bush right, bush left and trash in this
    /// order.
    /// </summary>
    enum BlockObj
    {
        BushRight = 0,
        BushLeft = 1,
        Trash = 2,
    }

    public override void RefreshStageBlock()
    {
        if(m_HouseObjectRenderer != null)
            m_HouseObjectRenderer.material = HouseMaterials[Random.Range(0, HouseMaterials.Length)];
        RandomizePosition(BlockObj.BushRight, 38.2f);
        RandomizePosition(BlockObj.BushLeft, -32.2f);
        RandomizePosition(BlockObj.Trash, 19.2f);
    }

    void RandomizePosition(BlockObj _WhichObject, float _xPos)
    {
        Transform _TargetObj = m_BlockObjects[(int)_WhichObject];
        _TargetObj.localPosition = new Vector3(_xPos, -42, Random.Range(-30f, -92f));
    }
}
