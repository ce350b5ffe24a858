/*
 * Plays one clip, picked at random from the list, through the ZAudioMgr singleton.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class SFXHandler
{
	public List<AudioClip> m_listAudio;

	public void PlaySFX()
	{
		int rand = Random.Range(0, m_listAudio.Count);
		ZSingleton<ZAudioMgr>.Instance.PlaySFX(m_listAudio[rand]);
	}
}
