/*
 * Gives a firework particle effect a random colour, fading from 35% alpha to full, each time it is
 * enabled, and deactivates its object after the system's main duration so that it can be enabled
 * again.
 */
using UnityEngine;
using System.Collections;

public class LevelFireworkParticle : MonoBehaviour {

	[SerializeField] private ParticleSystem m_ParticleSystem;
	[SerializeField] private Color[] m_ColorChoices;

	void OnEnable()
	{
		StopCoroutine("AutoDestroy");
		StartCoroutine("AutoDestroy");
	}

	IEnumerator AutoDestroy()
	{
		var _getModule = m_ParticleSystem.main;
		var _setColorChoice = m_ColorChoices[Random.Range(0, m_ColorChoices.Length)];
		var _firstColor = _setColorChoice; _firstColor.a = 0.35f;
		_getModule.startColor = new ParticleSystem.MinMaxGradient(_firstColor, _setColorChoice);

		yield return new WaitForSeconds(m_ParticleSystem.main.duration);
		gameObject.SetActive(false);
	}
}
