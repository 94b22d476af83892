/*
 * Declares three plain enums: a search comparison operator, an XML version choice and a round
 * type. None has explicit values, and no extension methods appear here.
 */
using System.Xml.Serialization;
using System.Data.SqlTypes;

using ValneTix.Model.DBSync;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Model.Core
{
    public enum SearchCompareOp
    {
        Equals,
        LessOrEqual,
        GreaterOrEqual
    }

    public enum XmlVersion
    {
        Classic,
        Version2019,
        Version2026
    }

    public enum RoundType
    {
        Registration,
        Results,
        Pool,
        Elimination
    }
}
