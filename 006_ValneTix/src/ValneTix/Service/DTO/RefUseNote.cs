/*
 * Wraps an athlete note's text and its NoteType for the referee application, with the type sent as
 * the enum's name.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;

namespace ValneTix.Service.DTO {
	public class RefUseNote {
		public RefUseNote(string note, NoteType type) {
			Note = note;
			Type = type.ToString();
		}
		[DataMember( Name="Note")]
		public string Note { get; private set;}
		[DataMember( Name="Type")]
		public string Type { get; private set;}
	}
}
