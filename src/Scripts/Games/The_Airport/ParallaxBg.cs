/*
 * Scrolls background cities along X by reusing a pool of models, where inactive ones are free.
 * InitBackground places the first city at the given X. UpdateBackground takes the current X each
 * call: it activates a neighbour one width to the right, then makes that neighbour current and
 * deactivates the old city.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParallaxBg : MonoBehaviour {

	public static ParallaxBg			instance;
	public List<GameObject>				m_cityModels;
	public GameObject					m_currentCity;
	public GameObject					m_nextCity;
	public GameObject					m_prevCity;

	void Awake(){
		instance = this;
	}

	public void InitBackground(float p_bottlePosX){
		// Once a current city exists, later calls keep the first placement.
		if (m_currentCity != null)
			return;
		m_currentCity = GetUnusedObj ();
		m_currentCity.gameObject.SetActive (true);
		m_currentCity.transform.position = new Vector3 (p_bottlePosX, 
				                                        m_currentCity.transform.position.y, 
				                                        m_currentCity.transform.position.z);
	}

	public void UpdateBackground(float p_bottlePosX){
		var boundsCurrCity = GetObjectBounds (m_currentCity);
		// Example: a city at x=0 with extents 5 gets its neighbour at 10 once X passes -2.5, and
		// is swapped out once X passes 10.
		if (p_bottlePosX > boundsCurrCity.extends + boundsCurrCity.fullMaxX) {
			m_prevCity = m_currentCity;
			// Deactivating puts the city back in the pool for GetUnusedObj.
			m_prevCity.gameObject.SetActive (false);

			m_currentCity = m_nextCity;

			// Clearing next lets the other branch spawn a neighbour for the new current city.
			m_nextCity = null;
		} else if (p_bottlePosX > boundsCurrCity.halfMinX && m_nextCity == null) {
			m_nextCity = GetUnusedObj ();
			m_nextCity.gameObject.SetActive (true);
			float posX = boundsCurrCity.fullMaxX + boundsCurrCity.extends;
			m_nextCity.transform.localPosition = new Vector3 (posX, 
				m_nextCity.transform.position.y, 
				m_nextCity.transform.position.z);
		}
	}

	void RestObj(){
		foreach (var model in m_cityModels) {
			model.gameObject.SetActive (true);
		}
	}

	/// <summary>
	/// Extents are half the collider width, so "half" values sit a quarter width from the centre
	/// and "full" values at the edges.
	/// </summary>
	ObjBounds GetObjectBounds(GameObject p_obj){
		float extend = p_obj.GetComponent<BoxCollider2D> ().bounds.extents.x;

		float halfMinX = p_obj.transform.localPosition.x - p_obj.GetComponent<BoxCollider2D> ().bounds.extents.x / 2;
		float halfMaxX = p_obj.transform.localPosition.x + p_obj.GetComponent<BoxCollider2D> ().bounds.extents.x / 2;

		float fullMinX = p_obj.transform.localPosition.x - p_obj.GetComponent<BoxCollider2D> ().bounds.extents.x;
		float fullMaxX = p_obj.transform.localPosition.x + p_obj.GetComponent<BoxCollider2D> ().bounds.extents.x;

		return new ObjBounds (halfMinX, halfMaxX, fullMinX, fullMaxX, extend);
	}

	/// <summary>
	/// Returns the first inactive model in list order, or null if all are active.
	/// </summary>
	GameObject GetUnusedObj(){
		foreach (var model in m_cityModels) {
			if (!model.activeSelf) {
				return model;
			}
		}

		return null;
	}

	float remapValue(float p_value, float p_from1, float p_to1, float p_from2, float p_to2){
		return (p_value - p_from1) / (p_to1 - p_from1) * (p_to2 - p_from2) + p_from2;
	}

	// Update is called once per frame
	void Update () {

	}
}
