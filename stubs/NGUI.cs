// Small replacements for NGUI's TweenScale and UIWidget, written from their callers.
using UnityEngine;

// Tweens its transform's scale between from (factor 0) and to (factor 1) over duration seconds.
public class TweenScale : MonoBehaviour {
	public Vector3 from = Vector3.one, to = Vector3.one;
	public float duration = 1;
	public float tweenFactor;
	int direction;

	public void PlayForward() { direction = 1; }
	public void PlayReverse() { direction = -1; }

	void Update() {
		tweenFactor = Mathf.Clamp(tweenFactor + direction * Time.deltaTime / duration, 0, 1);
		transform.localScale = Vector3.Lerp(from, to, tweenFactor);
	}
}

public class UIWidget : MonoBehaviour {
	public float alpha = 1;
}
