/*
 * Makes a fire flicker by tweening its scale to a random size over a random time, again and again.
 * On each OnFry message it briefly swells to about twice size, returns to the scale it had and
 * resumes flickering, while isFrying keeps overlapping messages from stacking.
 */
using UnityEngine;
using System.Collections;

public class FireObject : MonoBehaviour
{
	public float minScale = 0.8f;
	public float maxScale = 1.2f;

	public float minTime = 0.5f;
	public float maxTime = 1f;

    bool isFrying;
	Coroutine tweenCoroutine;
	void Awake()
	{
		// The listener is never removed, so a destroyed fire would stay
		// registered with Messenger.
		Messenger.AddListener("OnFry", Fry);
	}

	void Start ()
	{
		tweenCoroutine = StartCoroutine(TweenCoroutine());
	}

	IEnumerator TweenCoroutine()
	{
		while (true)
		{
			float randomTime = UnityEngine.Random.Range(minTime,maxTime);
			float randomScaleX = UnityEngine.Random.Range(minScale,maxScale);
			float randomScaleY = UnityEngine.Random.Range(minScale,maxScale);
			Vector3 firstScale = new Vector3 (randomScaleX,randomScaleY,0);
			//第一のスケールから左記のスケールへ到達する
			TweenScale.Begin(gameObject,randomTime,firstScale);
			yield return new WaitForSeconds(randomTime);
		}
	}

	IEnumerator FryCoroutine()
	{
		// A fry that arrives during a swell is dropped, not queued.
		if(isFrying)
		{
			yield break;
		}
		// The flicker loop stops first so its tweens don't compete with the swell; originScale is
		// taken at this moment, possibly partway through a flicker tween.
		StopCoroutine(tweenCoroutine);
		isFrying = true;
		Vector3 originScale = transform.localScale;
		float randomScaleX = UnityEngine.Random.Range(2f,2.1f);
		float randomScaleY = UnityEngine.Random.Range(2f ,2.1f);
		Vector3 firstScale = new Vector3 (randomScaleX,randomScaleY,0);
		TweenScale.Begin(gameObject,0.3f,firstScale);
		// The return tween starts 0.2 s in, cutting the 0.3 s swell short; isFrying clears 0.3 s
		// after the fry began.
		yield return new WaitForSeconds(0.2f);
		TweenScale.Begin(gameObject,0.3f,originScale);
		yield return new WaitForSeconds(0.1f);
        isFrying = false;
		tweenCoroutine = StartCoroutine(TweenCoroutine());
	}

	void Fry()
	{
		StartCoroutine(FryCoroutine());
	}

}
