/*
 * Data contracts describing an event's format: a competitor count plus one entry per round, where
 * each round can carry pool sizing or elimination table settings. These are plain settable
 * properties with no logic, filled by whoever builds them.
 */
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO
{
	[DataContract(Name = "EventFormat", Namespace = "http://www.valnetix.com")]
	public class EventFormatDTO
	{
		[DataMember]
		public int NumCompetitors { get; set; }

		[DataMember]
		public RoundFormatDTO[] RoundFormats { get; set; }
	}

	[DataContract(Name = "RoundFormat", Namespace = "http://www.valnetix.com")]
	public class RoundFormatDTO
	{
		[DataMember]
		public int RoundNum { get; set; }

		[DataMember]
		public string RoundType { get; set; }

		[DataMember]
		public int RandomizePairsStartSeed { get; set; }

		[DataMember]
		public int RandomizePairsEndSeed { get; set; }

		[DataMember]
		public int NumByes { get; set; }

		[DataMember]
		public int NumCompsInRound { get; set; }

		/// <summary>
		/// With EmitDefaultValue false, a null member is left out of the serialized output, so a
		/// round can carry only the format block that applies to it.
		/// </summary>
		[DataMember(EmitDefaultValue = false)]
		public PoolRoundFormatDTO PoolRoundFormat { get; set; }

		[DataMember(EmitDefaultValue = false)]
		public ElimRoundFormatDTO ElimRoundFormat { get; set; }
	}

	[DataContract(Name = "PoolRoundFormat", Namespace = "http://www.valnetix.com")]
	public class PoolRoundFormatDTO
	{
		[DataMember]
		public int NumToPromote { get; set; }

		[DataMember]
		public int NumToCombine { get; set; }

		[DataMember]
		public int NumPoolSize1 { get; set; }

		[DataMember]
		public int NumPoolSize2 { get; set; }

		[DataMember]
		public int PoolSize1 { get; set; }

		[DataMember]
		public int PoolSize2 { get; set; }
	}

	[DataContract(Name = "ElimRoundFormat", Namespace = "http://www.valnetix.com")]
	public class ElimRoundFormatDTO
	{
		[DataMember]
		public bool CompleteTableau { get; set; }

		[DataMember]
		public int TableSize { get; set; }

		[DataMember]
		public int DETo { get; set; }

		[DataMember]
		public bool FenceOff { get; set; }

		[DataMember]
		public int RepSize { get; set; }

		[DataMember]
		public int APFSize { get; set; }

		[DataMember]
		public bool PartialAPF { get; set; }
	}
}
