// Stand-in for the LeanTween plug-in: tweens a property of a GameObject from its value when the tween starts
// (after its delay) to a target over a time with an ease; advanced on Host.AfterFrame, all dropped on Host.Cleared.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType {
	notUsed, linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
	easeOutQuint, easeInOutSine
}

public class LTDescr {

	public GameObject gameObject;
	public float time, delay, passed;
	public LeanTweenType ease = LeanTweenType.linear;
	public int repeat; // runs (half-trips when ping-ponging); 0 = not set
	public bool pingPong, onCompleteOnRepeat;

	internal bool m_done;
	internal Action m_onComplete;
	internal Func<Action<float>> m_begin; // reads the start value, returns the setter for an eased ratio
	Action<float> m_apply;
	int m_runs;

	public LTDescr setEase(LeanTweenType type) { ease = type; return this; }
	public LTDescr setOnComplete(Action onComplete) { m_onComplete = onComplete; return this; }
	public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam) { m_onComplete = () => onComplete(onCompleteParam); return this; }
	public LTDescr setLoopPingPong() { pingPong = true; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setRepeat(int repeat) { this.repeat = repeat; return this; }
	public LTDescr setOnCompleteOnRepeat(bool isOn) { onCompleteOnRepeat = isOn; return this; }

	internal void Update(float dt) {
		if (delay > 0f) {
			delay -= dt;
			if (delay > 0f) return;
			dt = -delay;
			delay = 0f;
		}
		if (m_apply == null && m_begin != null) m_apply = m_begin();
		passed += dt;
		float ratio = time > 0f ? Mathf.Min(passed / time, 1f) : 1f;
		if (ratio > 0.9999f) ratio = 1f;
		bool back = pingPong && m_runs % 2 == 1;
		m_apply?.Invoke(Ease(ease, back ? 1f - ratio : ratio));
		if (ratio < 1f) return;

		m_runs++;
		if (repeat > 0 ? m_runs >= repeat : !pingPong) {
			LeanTween.Remove(this);
			m_onComplete?.Invoke();
			return;
		}
		passed = Mathf.Max(passed - time, 0f);
		if (onCompleteOnRepeat) m_onComplete?.Invoke();
	}

	public static float Ease(LeanTweenType type, float t) {
		switch (type) {
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeOutQuad: return -t * (t - 2f);
		case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -0.5f * ((2f * t - 1f) * (2f * t - 3f) - 1f);
		case LeanTweenType.easeInCubic: return t * t * t;
		case LeanTweenType.easeOutCubic: t -= 1f; return t * t * t + 1f;
		case LeanTweenType.easeInOutCubic:
			t *= 2f;
			if (t < 1f) return 0.5f * t * t * t;
			t -= 2f;
			return 0.5f * (t * t * t + 2f);
		case LeanTweenType.easeOutQuint: t -= 1f; return t * t * t * t * t + 1f;
		case LeanTweenType.easeInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
		default: return t;
		}
	}
}

public static class LeanTween {

	static readonly List<LTDescr> s_tweens = new List<LTDescr>();

	static LeanTween() {
		Host.AfterFrame += Update;
		Host.Cleared += () => {
			foreach (LTDescr d in s_tweens) d.m_done = true;
			s_tweens.Clear();
		};
	}

	static void Update() {
		float dt = Time.deltaTime;
		foreach (LTDescr d in s_tweens.ToArray()) {
			if (!d.m_done) d.Update(dt);
		}
	}

	internal static void Remove(LTDescr d) {
		d.m_done = true;
		s_tweens.Remove(d);
	}

	static LTDescr Add(GameObject go, float time, Func<Action<float>> begin) {
		LTDescr d = new LTDescr { gameObject = go, time = time, m_begin = begin };
		s_tweens.Add(d);
		return d;
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }
	static float Lerp(float a, float b, float k) { return a + (b - a) * k; }

	// Drops the object's tweens; their callbacks are not called.
	public static void cancel(GameObject go) {
		foreach (LTDescr d in s_tweens.ToArray()) {
			if (d.gameObject == go) Remove(d);
		}
	}

	public static LTDescr delayedCall(float delayTime, Action callback) {
		return Add(null, delayTime, null).setOnComplete(callback);
	}

	public static LTDescr move(GameObject go, Vector3 to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => { Vector3 from = t.position; return k => t.position = Lerp(from, to, k); });
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => { Vector3 from = t.localPosition; return k => t.localPosition = Lerp(from, to, k); });
	}

	// One coordinate: read when the tween starts, written back through set.
	static LTDescr Axis(GameObject go, float to, float time, Func<float> get, Action<float> set) {
		return Add(go, time, () => { float from = get(); return k => set(Lerp(from, to, k)); });
	}

	public static LTDescr moveY(GameObject go, float to, float time) {
		Transform t = go.transform;
		return Axis(go, to, time, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; });
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time) {
		Transform t = go.transform;
		return Axis(go, to, time, () => t.localPosition.y, y => { Vector3 p = t.localPosition; p.y = y; t.localPosition = p; });
	}

	public static LTDescr rotateZ(GameObject go, float to, float time) {
		Transform t = go.transform;
		return Axis(go, to, time, () => t.localEulerAngles.z, z => { Vector3 e = t.localEulerAngles; e.z = z; t.localEulerAngles = e; });
	}

	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => { Vector3 from = t.localEulerAngles; return k => t.localEulerAngles = Lerp(from, to, k); });
	}

	// Turns by the angle about the axis: adds angle * axis to the local euler angles.
	public static LTDescr rotateAround(GameObject go, Vector3 axis, float angle, float time) {
		Transform t = go.transform;
		return Add(go, time, () => { Vector3 from = t.localEulerAngles; return k => t.localEulerAngles = from + axis * (angle * k); });
	}

	public static LTDescr rotateAroundLocal(GameObject go, Vector3 axis, float angle, float time) {
		return rotateAround(go, axis, angle, time);
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time) {
		Transform t = go.transform;
		return Add(go, time, () => { Vector3 from = t.localScale; return k => t.localScale = Lerp(from, to, k); });
	}

	// The alpha of the material colour of the object's renderer and its children's.
	public static LTDescr alpha(GameObject go, float to, float time) {
		return Add(go, time, () => {
			Renderer[] rs = go.GetComponentsInChildren<Renderer>(true);
			float[] from = new float[rs.Length];
			for (int i = 0; i < rs.Length; i++) from[i] = rs[i].material.color.a;
			return k => {
				for (int i = 0; i < rs.Length; i++) {
					Color c = rs[i].material.color;
					c.a = Lerp(from[i], to, k);
					rs[i].material.color = c;
				}
			};
		});
	}

	// The material colour of the object's renderer and its children's.
	public static LTDescr color(GameObject go, Color to, float time) {
		return Add(go, time, () => {
			Renderer[] rs = go.GetComponentsInChildren<Renderer>(true);
			Color[] from = new Color[rs.Length];
			for (int i = 0; i < rs.Length; i++) from[i] = rs[i].material.color;
			return k => {
				for (int i = 0; i < rs.Length; i++) rs[i].material.color = Color.Lerp(from[i], to, k);
			};
		});
	}
}
