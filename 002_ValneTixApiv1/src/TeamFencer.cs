using System;

namespace ValneTix.Api.v1
{
    /// <summary>
    /// A fencer part of a team
    /// </summary>
    public class TeamFencer
    {
        /// <summary>
        /// Name of the fencer
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Birthdate of the fencer
        /// </summary>
        public DateTime? Birthdate { get; set; }
        /// <summary>
        /// True: gender is male, false: female
        /// </summary>
        public bool? IsMale { get; set; }
        /// <summary>
        /// Rank or points
        /// </summary>
        public float RankOrPoints { get; set; }
        /// <summary>
        /// Weapon or reserve
        /// </summary>
        public string WeaponOrReserve { get; set; }
    }
}
