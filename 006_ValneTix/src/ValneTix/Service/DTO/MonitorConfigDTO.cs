/*
 * Copies a RemoteMonitorConfig's settings one for one into a serializable record whose private
 * setters fix them at construction. No value is converted or defaulted, so null strings in the
 * config pass through as nulls.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "MonitorConfig", Namespace = "http://www.valnetix.com")]
	public class MonitorConfigDTO
	{
		[DataMember]
		public long FeedID { get; private set; }

		[DataMember]
		public string Language { get; private set; }

		[DataMember]
		public float FontSize { get; private set; }

		[DataMember]
		public int ScrollSpeed { get; private set; }

		[DataMember]
		public int PixelJump { get; private set; }

		[DataMember]
		public int PoolMultiplier { get; private set; }

		[DataMember]
		public int MinPageSecs { get; private set; }

		[DataMember]
		public int PoolNum { get; private set; }

		[DataMember]
		public int PartNum { get; private set; }

		[DataMember]
		public int TeamMatchID { get; private set; }

		[DataMember]
		public bool SwapTeamSides { get; private set; }

		[DataMember]
		public string BackgroundClass { get; private set; }

		[DataMember]
		public bool ShowFooter { get; private set; }

		[DataMember]
		public bool ShowUrl { get; private set; }

		[DataMember]
		public bool ShowClock { get; private set; }

		/// <summary>
		/// Each property takes the config property of the same name. A new setting needs both a
		/// DataMember property and an assignment in this constructor.
		/// </summary>
		public MonitorConfigDTO(RemoteMonitorConfig config)
		{
			FeedID = config.FeedID;
			Language = config.Language;
			FontSize = config.FontSize;
			ScrollSpeed = config.ScrollSpeed;
			PixelJump = config.PixelJump;
			PoolMultiplier = config.PoolMultiplier;
			MinPageSecs = config.MinPageSecs;
			PoolNum = config.PoolNum;
			PartNum = config.PartNum;
			TeamMatchID = config.TeamMatchID;
			SwapTeamSides = config.SwapTeamSides;
			BackgroundClass = config.BackgroundClass;
			ShowFooter = config.ShowFooter;
			ShowUrl = config.ShowUrl;
			ShowClock = config.ShowClock;
		}
	}
}
