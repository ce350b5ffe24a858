/*
 * Randomizes a city-street ground block on each refresh. Buildings are shown or hidden and shifted
 * in depth, cars get a position and sprite texture, and the trash can takes one of two fixed
 * spots. The adjustable objects record their depth on the first refresh and are jittered around
 * that baseline afterwards, so repeated refreshes do not drift.
 */
using UnityEngine;

[System.Serializable]
public struct buildingStruct
{
    [SerializeField] private Renderer m_BuildingRenderer;
    [SerializeField] private Vector2 m_RandomZpos;

    public Renderer BuildingRenderer { get { return m_BuildingRenderer; } }
    public Vector2 RandomZpos { get { return m_RandomZpos; } }
}

[System.Serializable]
public struct adjustableObject
{
    private float m_NormalZpos;
    [SerializeField] private Transform m_Object;

    public float NormalZpos { get{ return m_NormalZpos; } set{ m_NormalZpos = value; } }
    public Transform Object { get { return m_Object; } }
}

public class StageBlock_FPS : StageBlock
{
    [Space]
    [Header("Objects")]
    [SerializeField] buildingStruct[] m_Buildings;
    [SerializeField] Transform m_TrashCan;
    
    [Header("Cars")]
    [SerializeField] Renderer[] m_Cars;
    [SerializeField] Vector2 m_RandomCarXPos;

    [SerializeField] adjustableObject[] m_adjustableObjects;
    bool m_isInit = false;

    [Header("Sprites")]
    [SerializeField] Sprite[] m_carSprites;

    public override void RefreshStageBlock()
    {
        foreach (buildingStruct building in m_Buildings)
        {
            // Range(0, 100) > 35 holds for 36..99, so each building shows 64% of the time; its
            // depth is drawn from RandomZpos whether it is shown or not.
            bool isSet = UnityEngine.Random.Range(0, 100) > 35f;
            GameObject theObject = building.BuildingRenderer.gameObject;
            theObject.SetActive(isSet);

            Vector3 objPos = theObject.transform.localPosition;
            objPos.z = UnityEngine.Random.Range(building.RandomZpos.x, building.RandomZpos.y);
            theObject.transform.localPosition = objPos;
        }

        foreach (Renderer car in m_Cars)
        {
            // Values 51..99 pass, so each car shows 49% of the time and takes a random x and
            // sprite texture.
            bool isSet = UnityEngine.Random.Range(0, 100) > 50f;
            car.gameObject.SetActive(isSet);

            if (isSet)
            {
                Vector3 carPos = car.transform.localPosition;
                carPos.x = UnityEngine.Random.Range(m_RandomCarXPos.x, m_RandomCarXPos.y);
                car.transform.localPosition = carPos;

                car.material.mainTexture = m_carSprites[UnityEngine.Random.Range(0, m_carSprites.Length)].texture;
            }

        }

        bool isCanSet = UnityEngine.Random.Range(0, 100) > 35;
        m_TrashCan.gameObject.SetActive(isCanSet);
        if (isCanSet)
        {
            // Left (49%) or right, each with its own fixed x and z.
            bool isLeftSet = UnityEngine.Random.Range(0, 100) > 50;
            Vector3 objPos = m_TrashCan.localPosition;
            objPos.x = isLeftSet ? -31.7f : 25.9f;
            objPos.z = isLeftSet ? -212f : -59.4f;
            m_TrashCan.localPosition = objPos;
        }

        // Indexing writes NormalZpos back into the struct array; a foreach would only change a
        // copy.
        for(int i = 0; i < m_adjustableObjects.Length; i++)
        {
            Transform transo = m_adjustableObjects[i].Object.transform;
            if(!m_isInit) m_adjustableObjects[i].NormalZpos = transo.localPosition.z;
            Vector3 objPos = transo.localPosition;
            // The offset from the baseline depth lies between -9.3 and +10.9.
            objPos.z = m_adjustableObjects[i].NormalZpos - UnityEngine.Random.Range(-10.9f, 9.3f);
            transo.localPosition = objPos;
        }

        m_isInit = true;
    }    
}
