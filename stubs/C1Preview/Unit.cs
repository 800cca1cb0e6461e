// 代替部品: ComponentOne C1.C1Preview の Unit（長さ）。数値と単位を持つ。
using System;
using System.Globalization;

namespace C1.C1Preview
{
	/// <summary>
	/// Holds a number and a unit name, and treats a missing unit as millimetres. It converts cm,
	/// in, pt and px to millimetres for comparison, and parses strings such as "0.1mm".
	/// </summary>
	public struct Unit
	{
		private readonly double value;
		private readonly string unit;

		public Unit(double value, string unit)
		{
			this.value = value;
			this.unit = unit;
		}

		public double Value { get { return value; } }

		internal string UnitName { get { return unit ?? "mm"; } }

		// ミリメートル換算
		internal double Millimeters
		{
			get
			{
				switch (UnitName)
				{
					case "cm": return value * 10;
					case "in": return value * 25.4;
					case "pt": return value * 25.4 / 72;
					case "px": return value * 25.4 / 96;
					default: return value;
				}
			}
		}

		public static Unit Parse(string s)
		{
			s = (s ?? "").Trim().ToLowerInvariant();
			if (s.Length == 0) return new Unit(0, "mm");
			string[] units = { "mm", "cm", "in", "pt", "px" };
			foreach (string u in units)
				if (s.EndsWith(u))
					return new Unit(double.Parse(s.Substring(0, s.Length - u.Length).Trim(), CultureInfo.InvariantCulture), u);
			return new Unit(double.Parse(s, CultureInfo.InvariantCulture), "mm");
		}

		public static implicit operator Unit(string s) { return Parse(s); }
		public static implicit operator Unit(double mm) { return new Unit(mm, "mm"); }
		public static implicit operator Unit(int mm) { return new Unit(mm, "mm"); }

		public static bool operator ==(Unit a, Unit b) { return Math.Abs(a.Millimeters - b.Millimeters) < 1e-9; }
		public static bool operator !=(Unit a, Unit b) { return !(a == b); }
		public override bool Equals(object obj) { return obj is Unit && this == (Unit)obj; }
		public override int GetHashCode() { return Millimeters.GetHashCode(); }

		public override string ToString()
		{
			return value.ToString(CultureInfo.InvariantCulture) + UnitName;
		}
	}
}
