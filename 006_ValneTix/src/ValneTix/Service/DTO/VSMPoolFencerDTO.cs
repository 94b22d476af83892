/*
 * Adds a pool position to the fencer record; the base constructor fills the fencer fields by
 * visiting the competitor before Position is set.
 */
using System.Runtime.Serialization;
using ValneTix.Model.Core;
using JetBrains.Annotations;

namespace ValneTix.Service.DTO
{
    [DataContract(Name = "VSMPoolFencerDTO", Namespace = "http://www.valnetix.example")]
    public class VSMPoolFencerDTO : VSMFencerDTO
    {
        #region Data Members
        [DataMember]
        public int Position { get; set; }
        #endregion

        [UsedImplicitly]
        public VSMPoolFencerDTO()
        {
        }

        public VSMPoolFencerDTO(Competitor c, int pos)
            : base(c)
        {
            Position = pos;
        }
    }
}
