// Stand-in for the Unity engine: only what the game's scripts call. Not Unity itself.
using System;

namespace UnityEngine
{
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color green { get { return new Color(0, 1, 0); } }

		/// <summary>
		/// Hue, saturation and value, each 0 to 1, to an opaque colour.
		/// </summary>
		public static Color HSVToRGB(float h, float s, float v)
		{
			float sector = (h - (float)Math.Floor(h)) * 6f;
			int i = (int)sector % 6;
			float f = sector - (float)Math.Floor(sector);
			float p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			switch (i)
			{
				case 0: return new Color(v, t, p);
				case 1: return new Color(q, v, p);
				case 2: return new Color(p, v, t);
				case 3: return new Color(p, q, v);
				case 4: return new Color(t, p, v);
				default: return new Color(v, p, q);
			}
		}

		public override string ToString() { return FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"); }
	}
}
