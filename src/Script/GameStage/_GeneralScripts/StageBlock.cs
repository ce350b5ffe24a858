/*
 * Base for ground blocks that re-randomize their dressing through RefreshStageBlock each time they
 * are enabled.
 */
using UnityEngine;

public abstract class StageBlock : MonoBehaviour
{
    [SerializeField] private Material[] m_HouseMaterials;
    public Material[] HouseMaterials { get { return m_HouseMaterials; } }

    void OnEnable()
    {
        RefreshStageBlock();
    }
    public abstract void RefreshStageBlock();
}
