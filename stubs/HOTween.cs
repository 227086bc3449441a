// Stand-in for HOTween (Holoville.HOTween), not HOTween itself: moves a Vector3 property to its value
// over the frames that Application.Frame runs, along EaseInExpo (the one ease it has), and ends exactly on
// the value.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public enum EaseType { EaseInExpo }

	public class TweenParms {
		internal string property;
		internal Vector3 value;

		public TweenParms Prop(string p_propName, object p_endVal) {
			property = p_propName;
			value = (Vector3)p_endVal;
			return this;
		}

		public TweenParms Ease(EaseType p_easeType) {
			return this;
		}
	}

	public static class HOTween {
		class Tween {
			public object target;
			public PropertyInfo property;
			public Vector3 from, to;
			public float duration, elapsed;
		}

		static List<Tween> tweens = new List<Tween>();

		public static void To(object p_target, float p_duration, TweenParms p_parms) {
			PropertyInfo property = p_target.GetType().GetProperty(p_parms.property);
			tweens.Add(new Tween { target = p_target, property = property, from = (Vector3)property.GetValue(p_target), to = p_parms.value, duration = p_duration });
		}

		internal static void Step(float seconds) {
			foreach (Tween t in tweens.ToArray()) {
				t.elapsed = Math.Min(t.elapsed + seconds, t.duration);
				float k = t.elapsed / t.duration;
				if (k == 1)
					tweens.Remove(t);
				else
					k = (float)Math.Pow(2, 10 * (k - 1));
				t.property.SetValue(t.target, k == 1 ? t.to : Vector3.From(System.Numerics.Vector3.Lerp(t.from.n, t.to.n, k)));
			}
		}
	}
}
