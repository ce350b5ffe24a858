using UnityEngine;

public class MTEnemy : MonoBehaviour
{
	// -1 = moving left, 1 = moving right.
	public float m_moveDirection;
}
