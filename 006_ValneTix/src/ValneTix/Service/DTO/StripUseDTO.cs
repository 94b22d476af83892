using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO {
	/// <summary>
	/// The contract name "StripUse" and the namespace fix the wire names, so renaming this class
	/// does not change them.
	/// </summary>
	[DataContract(Name="StripUse", Namespace="http://www.valnetix.com")]
	public class StripUseDTO {

		/// <summary>
		/// <see cref="StripUse.StripNum"/>
		/// </summary>
		[DataMember] public string StripNum { get; set; }

		/// <summary>
		/// <see cref="StripUse.EventID"/>
		/// </summary>
		[DataMember] public long EventID { get; set; }

		/// <summary>
		/// <see cref="StripUse.PoolID"/>
		/// </summary>
		[DataMember] public long PoolID { get; set; }

		/// <summary>
		/// <see cref="StripUse.PoolNum"/>
		/// </summary>
		[DataMember] public int PoolNum { get; set; }

		/// <summary>
		/// <see cref="StripUse.AllDEBoutsOnStrip"/>
		/// </summary>
		[DataMember] public bool AllDEBoutsOnStrip { get; set; }


		/// <summary>
		/// Parameterless constructor for callers that create the object empty and set properties
		/// afterwards, such as a serializer.
		/// </summary>
		[UsedImplicitly]
		public StripUseDTO() { }

		public StripUseDTO(StripUse use) {
			StripNum = use.StripNum;
			EventID = use.EventID;
			PoolID = use.PoolID;
			PoolNum = use.PoolNum;
			AllDEBoutsOnStrip = use.AllDEBoutsOnStrip;
		}
	}
}
