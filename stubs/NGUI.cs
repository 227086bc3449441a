// Stand-in for NGUI's widgets and events, not NGUI itself: the members that src/ and the example call.
using System;
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

public class UISlider : MonoBehaviour {
	public float value;
}

/// <summary>
/// An OnClick sent to the object calls onClick with it.
/// </summary>
public class UIEventListener : MonoBehaviour {
	public Action<GameObject> onClick;

	public static UIEventListener Get(GameObject go) {
		return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
	}

	void OnClick() {
		if (onClick != null)
			onClick(gameObject);
	}
}
