/*
 * Builds a one-time cache that maps each authority abbreviation to an AuthorityData object, and
 * answers lookups from it. Initialize reads every authority through a unit of work. For each one
 * it picks a weapon-rating factory and a referee-rating factory from the authority's rating
 * strings, checks whether the authority has any divisions, and stores the result under its
 * abbreviation. GetAuthData reads only that map, so Initialize must have run before any lookup,
 * because the map is created only there.
 */
using ValneTix.Common;
using ValneTix.Model.Repository;
using log4net;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public static class AuthDataFactory
    {
        public const string kAuthUSFA = "USFA";
        public const string kAuthCFF = "CFF";
        public const string kAuthFIE = "FIE";
        public const string kAuthEFC = "EFC";
        public const string kAuthFCA = "FCA";
        public const string kAuthBFA = "BFA";
        public const string kAuthWPF = "WPF";
        public const string kAuthGHSFL = "GHSFL";
        public const string kAuthEVFC = "EVFC";
        public const string kAuthLPJS = "LPJS";
        public const string kAuthNCAA = "NCAA";
        public const string kAuthNJHS = "NJSIAA";
        public static string[] kConfederations = new string[] { kAuthEFC, "PAFC", "CAE", kAuthFCA, "OFC" };

        public static void Initialize()
        {
            // A second call returns at once, so the cache holds the authorities as they were at
            // the first call and later database changes are not picked up.
            if (s_authDataMap != null)
                return;

            s_authDataMap = new Dictionary<string, IAuthorityData>();
            using (var uow = IoC.Resolve<IUnitOfWorkFactory>().CreateUnitOfWork())
            {
                var authRep = IoC.Resolve<IAuthorityRepository>();
                var divRep = IoC.Resolve<IDivisionRepository>();
                var auths = authRep.GetAllUnsorted(uow);
                foreach (var auth in auths)
                {
                    IWeaponRatingFactory wrFact = null;
                    // An empty or missing WeapRatings leaves the weapon factory null, and
                    // AuthorityData stores it that way. "Numeric" in any letter case selects
                    // numeric ratings; any other text goes to LetterRatingFactory as its rating
                    // list.
                    if (!string.IsNullOrEmpty(auth.WeapRatings))
                    {
                        if (string.Compare(auth.WeapRatings, "Numeric", System.StringComparison.OrdinalIgnoreCase) == 0)
                            wrFact = new NumericRatingFactory(auth.Abbreviation);
                        else
                            wrFact = new LetterRatingFactory(auth.Abbreviation, auth.WeapRatings);
                    }

                    IRefRatingFactory rrFact;
                    // RefRatings is split on commas, so "A,B,C" gives three entries. With no value
                    // set, the default list P, B, A, C is used.
                    if (!string.IsNullOrEmpty(auth.RefRatings))
                    {
                        rrFact = new RefRatingFactory(auth.RefRatings.Split(','));
                    }
                    else
                    {
                        rrFact = new RefRatingFactory(new[] { "P", "B", "A", "C" });
                    }

                    // Only whether at least one division exists is kept, not the divisions
                    // themselves.
                    bool bHasDivs = divRep.GetAll(uow, auth).Any();
                    var addAuthData = new AuthorityData(auth.Abbreviation, wrFact, rrFact,
                                                      auth.DefaultAgeAbbr, bHasDivs, auth.UseFIERules,
                                                      auth.ShowFred);
                    // Dictionary.Add throws if two authorities share an abbreviation. The map was
                    // assigned before this loop, so a later Initialize call would return early and
                    // keep only the entries added so far.
                    s_authDataMap.Add(auth.Abbreviation, addAuthData);
                }
            }
        }

        public static IAuthorityData GetAuthData(Authority auth)
        {
            return GetAuthData(auth.Abbreviation);
        }

        public static IAuthorityData GetAuthData(string authAbbr)
        {
            // Lookup uses the dictionary's default comparer, so an exact, case-sensitive match is
            // required; the Authority constructors upper-case abbreviations.
            if (s_authDataMap.ContainsKey(authAbbr))
                return s_authDataMap[authAbbr];

            s_log.Error("Invalid authority: " + authAbbr);
            throw new FTException(FTErrorCode.Error_InvalidAuthority);
        }

        public static bool IsWPForIWAS(string authAbbr)
        {
            // Compares case-sensitively against the WPF constant and the literal "IWAS".
            return (authAbbr == AuthDataFactory.kAuthWPF || authAbbr == "IWAS");
        }

        private static Dictionary<string, IAuthorityData> s_authDataMap;
        private static ILog s_log = LogManager.GetLogger(typeof(AuthDataFactory));
    }
}
