/*
 * Holds one referee draw for an elimination round: its round, draw number, table name and hash,
 * primary and video flags, the A and B referee pools and the groups of referees drawn onto bouts.
 * The constructor and Reset split a caller's full referee list into the A and B pools. AddGroup
 * wraps bouts and referees in an ElimRefDrawGroup and points each bout at it. IsRefInUse answers
 * from both the groups and the pools. The copy constructors share Referee objects but build new
 * groups and new DrawnReferees bound to the copy, so the copy's bouts point at the copy's groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Expresses groupings of referees on a given strip.
    /// </summary>
    public class ElimRefDrawAction : FTEntity
    {
        public virtual EliminationRound ParentRound { get { return m_parentRound; } }
        [JetBrains.Annotations.UsedImplicitly]
        public virtual int DrawNum { get { return m_drawNum; } }
        public virtual bool DrawPrimary { get { return m_bDrawPrimary; } }
        public virtual bool DrawVideo { get { return m_bDrawVideo; } }
        public virtual string TableName { get { return m_tableName; } }
        public virtual string TableHash { get { return m_tableHash; } }
        /// <summary>
        /// Groups, ARefs and BRefs hand out the backing sets themselves, so enumerating one of them
        /// while Reset or AddGroup changes it throws.
        /// </summary>
        public virtual IEnumerable<ElimRefDrawGroup> Groups { get { return m_groups; } }
        public virtual IEnumerable<Referee> ARefs { get { return m_aRefs; } }
        public virtual IEnumerable<Referee> BRefs { get { return m_bRefs; } }

        /// <summary>
        /// Clears the groups and both pools, then refills the pools from allRefs exactly as the
        /// constructor does. The parent round, draw number and table name and hash stay unchanged.
        /// </summary>
        public virtual void Reset(bool bDrawPrimary, bool bDrawVideo, List<Referee> allRefs, List<Referee> aRefs, List<Referee> bRefs)
        {
            m_bDrawPrimary = bDrawPrimary;
            m_bDrawVideo = bDrawVideo;

            // add referees
            m_aRefs.Clear();
            m_bRefs.Clear();
            m_groups.Clear();
            if (allRefs != null)
            {
                foreach (Referee r in allRefs)
                {
                    // A referee named in both aRefs and bRefs lands only in the A pool. One
                    // missing from allRefs is dropped even if aRefs or bRefs names it, and a null
                    // aRefs or bRefs leaves that pool empty.
                    if ((aRefs != null) && aRefs.Contains(r))
                    {
                        m_aRefs.Add(r);
                    }
                    else if ((bRefs != null) && bRefs.Contains(r))
                    {
                        m_bRefs.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// bouts and refs must not be null, since the group constructor enumerates both. The bouts
        /// are stored in the group as the same objects, not copies, and each one's ParentGroup is
        /// set to the new group.
        /// </summary>
        public virtual void AddGroup(int partNum, List<DrawnReferees> bouts, List<Referee> refs)
        {
            ElimRefDrawGroup newGroup = new ElimRefDrawGroup(this, partNum, bouts, refs);
            m_groups.Add(newGroup);

            foreach (DrawnReferees b in bouts)
            {
                b.ParentGroup = newGroup;
            }
        }

        /// <summary>
        /// A referee can be in use through a group alone, because AddGroup does not require its
        /// refs to come from the A or B pools. Groups are checked first, then both pools.
        /// </summary>
        public virtual bool IsRefInUse(Referee r)
        {
            if (m_groups.Any(g => g.Referees.Contains(r)))
            {
                return true;
            }

            if (m_aRefs.Contains(r) || m_bRefs.Contains(r))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Marked as used implicitly, so it is reached by reflection rather than direct calls; it
        /// leaves the scalar fields at their defaults and the three sets empty.
        /// </summary>
        [JetBrains.Annotations.UsedImplicitly] protected ElimRefDrawAction() { }

        /// <summary>
        /// Construct a new draw action.
        /// </summary>
        public ElimRefDrawAction(EliminationRound er, int drawNum, string tableName, string tableHash, bool bDrawPrimary, bool bDrawVideo, List<Referee> allRefs, List<Referee> aRefs, List<Referee> bRefs)
        {
            m_parentRound = er;
            m_drawNum = drawNum;
            m_tableName = tableName;
            m_tableHash = tableHash;
            m_bDrawPrimary = bDrawPrimary;
            m_bDrawVideo = bDrawVideo;

            // add referees.  Only use refs from allRefs.
            if (allRefs != null)
            {
                foreach (Referee r in allRefs)
                {
                    if ((aRefs != null) && aRefs.Contains(r))
                    {
                        m_aRefs.Add(r);
                    }
                    else if ((bRefs != null) && bRefs.Contains(r))
                    {
                        m_bRefs.Add(r);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the scalar fields and the referee references as they are. Each group is then
        /// cloned through the group copy constructor, so the new groups and their bouts belong to
        /// this draw rather than to other.
        /// </summary>
        public ElimRefDrawAction(ElimRefDrawAction other)
        {
            m_parentRound = other.ParentRound;
            m_drawNum = other.DrawNum;
            m_tableName = other.TableName;
            m_tableHash = other.TableHash;
            m_bDrawPrimary = other.DrawPrimary;
            m_bDrawVideo = other.DrawVideo;

            // Add references to A and B refs
            foreach (Referee r in other.ARefs)
            {
                m_aRefs.Add(r);
            }
            foreach (Referee r in other.BRefs)
            {
                m_bRefs.Add(r);
            }

            // Clone all my groups
            foreach (ElimRefDrawGroup g in other.Groups)
            {
                m_groups.Add(new ElimRefDrawGroup(this, g));
            }
        }

        private EliminationRound m_parentRound;
        private int m_drawNum;
        private string m_tableName;
        private string m_tableHash;
        private bool m_bDrawPrimary;
        private bool m_bDrawVideo;
        /// <summary>
        /// Sets, so adding the same referee or group twice keeps one entry; the element type's
        /// equality decides what counts as the same.
        /// </summary>
        private ISet<Referee> m_aRefs = new HashSet<Referee>();
        private ISet<Referee> m_bRefs = new HashSet<Referee>();
        private ISet<ElimRefDrawGroup> m_groups = new HashSet<ElimRefDrawGroup>();
    }

    /// <summary>
    /// Represents a group of referees.
    /// </summary>
    public class ElimRefDrawGroup : FTEntity
    {
        public virtual ElimRefDrawAction ParentAction { get { return m_parentAction; } }
        public virtual int GroupNum { get { return m_groupNum; } }
        public virtual IEnumerable<Referee> Referees { get { return m_referees; } }
        public virtual IEnumerable<DrawnReferees> BoutsWithRefs { get { return m_bouts; } }

        [JetBrains.Annotations.UsedImplicitly]
        protected ElimRefDrawGroup() { }

        /// <summary>
        /// Bouts go into a list that keeps their order and allows repeats, while referees go into a
        /// set where repeats collapse. Both arguments are enumerated and must not be null.
        /// </summary>
        public ElimRefDrawGroup(ElimRefDrawAction parentAction, int groupNum, List<DrawnReferees> bouts, List<Referee> groupRefs)
        {
            m_parentAction = parentAction;
            m_groupNum = groupNum;
            foreach (DrawnReferees b in bouts)
            {
                m_bouts.Add(b);
            }

            // add references to referees
            foreach (Referee r in groupRefs)
            {
                m_referees.Add(r);
            }
        }

        /// <summary>
        /// Used by the draw's copy constructor: bouts are rebuilt as new DrawnReferees attached to
        /// this group, while the Referee objects are shared with other.
        /// </summary>
        public ElimRefDrawGroup(ElimRefDrawAction parentAction, ElimRefDrawGroup other)
        {
            m_parentAction = parentAction;
            m_groupNum = other.GroupNum;

            // Add clones of the bouts
            foreach (DrawnReferees b in other.BoutsWithRefs)
            {
                m_bouts.Add(new DrawnReferees(this, b));
            }

            // Add references to referees
            foreach (Referee r in other.Referees)
            {
                m_referees.Add(r);
            }
        }

        private ElimRefDrawAction m_parentAction;
        private int m_groupNum;
        private ISet<Referee> m_referees = new HashSet<Referee>();
        private IList<DrawnReferees> m_bouts = new List<DrawnReferees>();
    }
}
