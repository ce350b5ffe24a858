/*
 * Repaints a house block at random and scatters its bushes and trash can in depth when it starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class Block : MonoBehaviour {

    [SerializeField] private GameObject[] m_houseObjects;
	public GameObject m_objectHouse;
    public GameObject m_objectHouseGreen;
	public GameObject m_objectBushLeft;
	public GameObject m_objectBushRight;
	public GameObject m_objectBushFrontLeft;
	public GameObject m_objectBushFrontRight;

	public GameObject m_objectStone1;
	public GameObject m_objectStone2;
	public GameObject m_objectStone3;

	public GameObject m_objectTrash;

    public List<Material> m_listHouseMaterials;

	// Use this for initialization
	void Start () {
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Reset()
    {
		// The roll is 0..99: 41–99 (59%) uses material 0, 31–40 (10%) material 2 and 0–30 (31%)
		// material 1, so the list needs at least three entries.
		int randomIndex = Random.Range(0, 100);
        Material housePaint = null;
		if (randomIndex > 40)
			housePaint = m_listHouseMaterials[0];
		else if (randomIndex > 30)
			housePaint = m_listHouseMaterials[2];
		else {
			housePaint = m_listHouseMaterials[1];
		}

        foreach (GameObject obj in m_houseObjects)
            obj.GetComponent<Renderer>().material = housePaint;

        // Depth is drawn between 30 units in front of the house's z and -92, while x and y stay
        // fixed.
        m_objectBushRight.transform.localPosition = new Vector3(38.2f, -42, Random.Range(m_objectHouse.transform.localPosition.z - 30, -92));
		m_objectBushLeft.transform.localPosition = new Vector3(-32.2f, -42, Random.Range(m_objectHouse.transform.localPosition.z - 30, -92));
		m_objectTrash.transform.localPosition = new Vector3(19.2f, -42, Random.Range(m_objectHouse.transform.localPosition.z - 30, -92));
    }
}
