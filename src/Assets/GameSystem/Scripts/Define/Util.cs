/*
 * Easing helpers that map a progress t, expected in 0 to 1, from from to to. The Vector3 versions
 * run the float curve from 0 to 1 and scale the vector difference by it.
 */
using System;
using UnityEngine;

namespace Util
{
	// t は 0 から 1
	public static class Lerp
	{
		public static float Linear(float t, float from, float to)
		{
			return from + (to - from) * t;
		}

		public static float EaseInQuad(float t, float from, float to)
		{
			return from + (to - from) * t * t;
		}

		public static float EaseOutQuad(float t, float from, float to)
		{
			// This equals from + (to - from) * t * (2 - t); at t = 0.5 it gives 75% of the way.
			return from - (to - from) * t * (t - 2f);
		}

		public static float EaseInOutQuad(float t, float from, float to)
		{
			// Doubling t picks the half. For example, t = 0.25 becomes 0.5 and eases in to 12.5%
			// of the way; t = 0.75 becomes 1.5, then 0.5 after the subtraction, and gives 87.5%.
			t *= 2f;
			if (t < 1f)
			{
				return from + (to - from) / 2f * t * t;
			}
			t -= 1f;
			return from - (to - from) / 2f * (t * (t - 2f) - 1f);
		}

		public static float EaseInExpo(float t, float from, float to)
		{
			// At t = 0 the formula would give 2^-10 of the way rather than exactly from, hence the
			// early return.
			if (t <= 0f) return from;
			return from + (to - from) * (float)Math.Pow(2, 10 * (t - 1));
		}

		public static float EaseOutElastic(float t, float from, float to)
		{
			if (t <= 0f) return from;
			if (t >= 1f) return to;
			const float p = 0.3f;
			return from + (to - from) * ((float)(Math.Pow(2, -10 * t) * Math.Sin((t - p / 4) * (2 * Math.PI) / p)) + 1f);
		}

		public static Vector3 Linear(float t, Vector3 from, Vector3 to)
		{
			return from + (to - from) * Linear(t, 0f, 1f);
		}

		public static Vector3 EaseOutQuad(float t, Vector3 from, Vector3 to)
		{
			return from + (to - from) * EaseOutQuad(t, 0f, 1f);
		}

		public static Vector3 EaseOutElastic(float t, Vector3 from, Vector3 to)
		{
			return from + (to - from) * EaseOutElastic(t, 0f, 1f);
		}
	}
}
