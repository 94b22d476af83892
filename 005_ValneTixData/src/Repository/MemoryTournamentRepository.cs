using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// Root of the in-memory tournament. Persisting the tournament walks everything it holds and
    /// gives every new object the next ID of its type's store, so the other memory repositories
    /// find it there. The reference data kept in the local database file (people, clubs,
    /// countries, ...) is neither walked nor renumbered.
    /// </summary>
    [UsedImplicitly]
    internal class MemoryTournamentRepository : MemoryRepositoryBase<Tournament>, ITournamentRepository
    {
        public override void Persist(IUnitOfWork uow, Tournament obj)
        {
            PersistGraph(obj, new HashSet<object>(new SameObject()));
        }

        public IEnumerable<Tournament> GetByHideState(IUnitOfWork uow, bool bHidden)
        {
            return GetAllUnsorted(uow).Where(t => t.Hidden == bHidden).ToList();
        }

        /// <summary>
        /// An empty GUID matches nothing.
        /// </summary>
        public IEnumerable<Tournament> GetByGuid(IUnitOfWork uow, Guid guid)
        {
            return GetAllUnsorted(uow).Where(t => guid != Guid.Empty && t.Guid == guid).ToList();
        }

        /// <summary>
        /// An external ID of 0 matches nothing.
        /// </summary>
        public IEnumerable<Tournament> GetByExternalID(IUnitOfWork uow, string idType, long id)
        {
            return GetAllUnsorted(uow).Where(t => id != 0 && t.ExternalIDType == idType && t.ExternalID == id).ToList();
        }

        /// <summary>
        /// Tournaments still running on the date or later, earliest start first.
        /// </summary>
        public IEnumerable<Tournament> GetNextByDate(IUnitOfWork uow, DateTime date)
        {
            return GetAllUnsorted(uow).Where(t => t.EndDate >= date).OrderBy(t => t.StartDate).ToList();
        }

        /// <summary>
        /// Drops the open tournament and everything in it.
        /// </summary>
        public void ResetAll()
        {
            MemoryMasterRepository.ResetAll();
        }

        private void PersistGraph(object obj, HashSet<object> seen)
        {
            if (obj == null || obj is string || obj is Delegate || !seen.Add(obj))
                return;

            Type t = obj.GetType();
            if (obj is FTEntity entity)
            {
                if (s_localDbTypes.Any(x => x.IsAssignableFrom(t)))
                    return;
                PersistType(StoreTypeOf(t), entity);
            }
            else if (t.IsArray || (t.Namespace ?? "").StartsWith("System.Collections"))
            {
                if (obj is IDictionary dict)
                {
                    foreach (object key in dict.Keys)
                        PersistGraph(key, seen);
                    foreach (object val in dict.Values)
                        PersistGraph(val, seen);
                }
                else if (obj is IEnumerable items)
                {
                    foreach (object item in items)
                        PersistGraph(item, seen);
                }
                return;
            }

            // Only the model's own objects are looked into.
            if (t.Assembly != typeof(FTEntity).Assembly)
                return;
            foreach (FieldInfo f in FieldsOf(t))
                PersistGraph(f.GetValue(obj), seen);
        }

        /// <summary>
        /// Rounds, competitors, events and elimination bouts of every kind share their base type's
        /// store, as their repositories read them from there.
        /// </summary>
        private static Type StoreTypeOf(Type t)
        {
            for (Type x = t; x != null; x = x.BaseType)
            {
                if (s_storeBaseTypes.Contains(x))
                    return x;
            }
            return t;
        }

        private static IEnumerable<FieldInfo> FieldsOf(Type t)
        {
            if (!s_fields.TryGetValue(t, out var fields))
            {
                fields = new List<FieldInfo>();
                for (Type x = t; x != null; x = x.BaseType)
                {
                    fields.AddRange(x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.FieldType.IsValueType));
                }
                s_fields[t] = fields;
            }
            return fields;
        }

        private class SameObject : IEqualityComparer<object>
        {
            bool IEqualityComparer<object>.Equals(object x, object y) { return ReferenceEquals(x, y); }
            public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
        }

        private static readonly Type[] s_localDbTypes =
        {
            typeof(Person), typeof(FencingClub), typeof(Country), typeof(Authority), typeof(Division),
            typeof(StandardPointList), typeof(AgeLimit), typeof(AppSetting), typeof(RemoteMonitorConfig)
        };

        private static readonly HashSet<Type> s_storeBaseTypes = new HashSet<Type>
        {
            typeof(Round), typeof(Competitor), typeof(FencingEvent), typeof(EliminationBout)
        };

        private static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();
    }
}
