/*
 * Defines a fixed set of seven regions, 0 "None" and 1 to 6, in a static array where each
 * element's index equals its Value, so Regions[n] is region n. The private constructor allows no
 * other instances.
 */
namespace ValneTix.Model.Core
{
	public class Region
	{
		public static Region[] Regions = 
		{
			new Region(0, "None"),
			new Region(1, "1"),
			new Region(2, "2"),
			new Region(3, "3"),
			new Region(4, "4"),
			new Region(5, "5"),
			new Region(6, "6")
		};

		private Region(int num, string name)
		{
			Value = num;
			Name = name;
		}

		public int Value
		{
			get;
			private set;
		}

		public string Name
		{
			get;
			private set;
		}

		public override string ToString()
		{
			return Name;
		}

	}
}
