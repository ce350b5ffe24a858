/*
 * Randomizes a level ground block on each refresh: a random house material when a renderer is set,
 * new depths for the first two block objects, and one person object chosen to show.
 */
using UnityEngine;

public class StageBlock_Level : StageBlock
{
    [SerializeField] Transform[] m_BlockObjects;
    [SerializeField] Renderer m_HouseObjectRenderer;

    [Header("Person")]
    [SerializeField] GameObject[] m_PersonObjects;

    public override void RefreshStageBlock()
    {
        if (m_HouseObjectRenderer != null)
            m_HouseObjectRenderer.material = HouseMaterials[Random.Range(0, HouseMaterials.Length)];
        RandomizePosition(m_BlockObjects[0], 38.2f);
        RandomizePosition(m_BlockObjects[1], -32.2f);

        // All person objects are hidden first, so exactly one is shown afterwards; the array must
        // not be empty.
        foreach (GameObject _targetobj in m_PersonObjects)
            _targetobj.SetActive(false);
        m_PersonObjects[Random.Range(0, m_PersonObjects.Length)].SetActive(true);
    }

    void RandomizePosition(Transform _whichObj, float _xPos)
    {
        Transform _TargetObj = _whichObj;
        _TargetObj.localPosition = new Vector3(_xPos, -42, Random.Range(-30f, -92f));
    }
}
