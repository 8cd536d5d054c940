// Stand-in for the NGUI widgets that the scripts use: only the members that src/ calls. There is no
// renderer or audio device here: TweenScale moves the scale frame by frame, TweenPosition is not
// played, and UIPlaySound prints what it would play.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour
{
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 to;
}

public class TweenScale : MonoBehaviour
{
	Vector3 from;
	Vector3 to;
	float duration;
	float elapsed;

	/// <summary>
	/// Moves go's scale from where it is now to scale over duration seconds.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null)
			tween = go.AddComponent<TweenScale>();
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.elapsed = 0;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float f = Math.Min(1, elapsed / duration);
		transform.localScale = new Vector3(from.x + (to.x - from.x) * f, from.y + (to.y - from.y) * f, from.z + (to.z - from.z) * f);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1;

	public void Play()
	{
		Console.WriteLine("UIPlaySound: " + audioClip.name + " at volume " + volume);
	}
}
