namespace ValneTix.Model.Core
{
    /// <summary>
    /// Holds criteria for searching against a Person's rating.
    /// </summary>
    public class RatingSearchCriteria
    {
        /// <summary>
        /// The relationship (&lt;, =, &lt;=, etc.) to evaluate a target against.
        /// If this property is set to null,
        /// then the target at least has some rating for the weapon/authority.
        /// </summary>
        public SearchCompareOp? Operation;

        /// <summary>
        /// The weapon for which to search (null for referee ratings).
        /// </summary>
        public Weapon? Weapon;

        /// <summary>
        /// The authority for which to search for a rating.
        /// </summary>
        public Authority Authority;

        /// <summary>
        /// The rank of the target person to evaluate against with respect
        /// to the selected Authority.
        /// </summary>
        public int? Rank;
    }
}
