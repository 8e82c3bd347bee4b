using UnityEngine;
using System;

/// <summary>
/// One clip of NuttySoundManager's lists. The clip is named after its ClipState.
/// </summary>
[Serializable]
public class Sound
{
	public AudioClip clip;
	public bool loop;
	public float volume = 1f;

	public ClipState clipState
	{
		get { return (ClipState)Enum.Parse(typeof(ClipState), clip.name); }
	}
}
