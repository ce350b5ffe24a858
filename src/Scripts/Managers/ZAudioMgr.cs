/*
 * Plays a clip once at the given pitch, adding an AudioSource to the manager's object the first
 * time one is needed.
 */
using UnityEngine;

public class ZAudioMgr : ZSingleton<ZAudioMgr>
{
	public void PlaySFX(AudioClip p_clip, float p_pitch = 1f)
	{
		AudioSource source = GetComponent<AudioSource>();
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
		}
		source.pitch = p_pitch;
		source.PlayOneShot(p_clip);
	}
}
