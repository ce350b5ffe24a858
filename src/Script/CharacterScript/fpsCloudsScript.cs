/*
 * While IsMoving is set, slides the object by m_speed units per second in local space.
 */
using UnityEngine;

public class fpsCloudsScript : MonoBehaviour
{
	public bool IsMoving;
	public Vector3 m_speed = new Vector3(-10f, 0f, 0f);

	void Update()
	{
		if (IsMoving)
		{
			transform.localPosition += m_speed * Time.deltaTime;
		}
	}
}
