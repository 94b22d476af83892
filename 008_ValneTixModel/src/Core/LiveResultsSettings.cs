/*
 * Treats Tournament.LRSettings as a bit field in which each constant is a separate bit, and sets,
 * clears or tests those bits in place on the given tournament.
 */
namespace ValneTix.Model.Core
{
	public static class LiveResultsSettings
	{
		public const int ShowClubs			= 0x01;
		public const int ShowDivisions		= 0x02;
		public const int ShowCountries		= 0x04;
		public const int ShowStrips			= 0x08;
		public const int ShowTimes			= 0x10;
		public const int ShowTempPoolResults = 0x20;
		public const int ShowMemberNums		= 0x40;
		public const int ShowBarcodes		= 0x80;

		public static void ChangeSingleSetting(Tournament t, int setting, bool bSet)
		{
			if (bSet)
				EnableSetting(t, setting);
			else
				DisableSetting(t, setting);
		}

		public static void EnableSetting(Tournament t, int setting)
		{
			t.LRSettings = t.LRSettings | setting;
		}

		public static void DisableSetting(Tournament t, int setting)
		{
			t.LRSettings = t.LRSettings & (~setting);
		}

		/// <summary>
		/// True only when every bit of setting is on. With LRSettings 0x05 (clubs and countries),
		/// IsSet(t, ShowClubs | ShowStrips) returns false.
		/// </summary>
		public static bool IsSet(Tournament t, int setting)
		{
			return (t.LRSettings & setting) == setting;
		}

	}
}
