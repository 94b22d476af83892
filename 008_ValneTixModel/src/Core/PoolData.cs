/*
 * Keeps one pool's competitor order, the bouts between pairs of active competitors, and one result
 * per active competitor in step with each other, and turns entered scores into victories, touches
 * and places. Activeness is not stored here: it is worked out on every read by comparing the
 * pool's list with the parent round's WDX and withdrawal lists, so a parent round must be set
 * before any of these members run. Adding, withdrawing, removing or restoring a competitor creates
 * or drops PoolBout objects, may pick a new bout order, and then calls ComputeResults. Bouts that
 * are dropped are also removed from storage through repositories resolved from IoC. Score entry
 * goes through SetScore or SetScores, which set the victory and defeat flags and then recompute
 * results. The ABC helpers split team results into per-fencer A, B and C lists with tied seeds,
 * and the version counters and LastChangeForSave let callers see what changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using log4net;
using ValneTix.Common;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Represents a single pool round pool.
    /// </summary>
    public class PoolData : FTPublishableEntity, IPool, IPrintable
    {
        #region Private Members
        //------------------------------------------------------------------------------------------------------------------------------
        private IList<Competitor> m_competitors = new List<Competitor>();
        //------------------------------------------------------------------------------------------------------------------------------
        private PoolRound m_parentRound;
        //------------------------------------------------------------------------------------------------------------------------------
        private int m_poolNum;
        //------------------------------------------------------------------------------------------------------------------------------
        private string m_stripNum = string.Empty;
        //------------------------------------------------------------------------------------------------------------------------------
        private int m_poolSize;
        //------------------------------------------------------------------------------------------------------------------------------
        private DateTime? m_scheduledTime;
        //------------------------------------------------------------------------------------------------------------------------------
        private ISet<PoolBout> m_bouts = new HashSet<PoolBout>();
        //------------------------------------------------------------------------------------------------------------------------------
        private int m_boutOrderID;
        //------------------------------------------------------------------------------------------------------------------------------
        private int m_quickID;
        //------------------------------------------------------------------------------------------------------------------------------
        private bool m_bScoresVerified;
        //------------------------------------------------------------------------------------------------------------------------------
        private bool m_bPrinted;
        //------------------------------------------------------------------------------------------------------------------------------
        private bool m_bHasAllResults = true;
        //------------------------------------------------------------------------------------------------------------------------------
        private ISet<PoolResult> m_results = new HashSet<PoolResult>();
        //------------------------------------------------------------------------------------------------------------------------------
        private Referee m_referee1;
        //------------------------------------------------------------------------------------------------------------------------------
        private Referee m_referee2;
        //------------------------------------------------------------------------------------------------------------------------------
        private int m_poolCompVersion;
        //------------------------------------------------------------------------------------------------------------------------------
        private int m_boutVersion;
        //------------------------------------------------------------------------------------------------------------------------------
        private static ILog s_log = LogManager.GetLogger(typeof(PoolData));
        #endregion
        //------------------------------------------------------------------------------------------------------------------------------
        public const int kMaxPoolSize = 32;
        //------------------------------------------------------------------------------------------------------------------------------

        [UsedImplicitly]
        protected PoolData() { }
        //------------------------------------------------------------------------------------------------------------------------------
        public PoolData(int poolNum, PoolRound poolRound, int quickID, Guid guid)
            : base(guid)
        {
            // Pool size starts at zero here and changes only through AddCompetitor and
            // RemoveCompetitor. The parent round stored here is read by every active and withdrawn
            // competitor query, so it must not be null.
            m_poolNum = poolNum;
            m_parentRound = poolRound;
            m_quickID = quickID;
        }
        //------------------------------------------------------------------------------------------------------------------------------

        public virtual PoolRound ParentRound { get { return m_parentRound; } }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual int PoolNum { get { return m_poolNum; } }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual int QuickID { get { return m_quickID; } }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual int PoolSize { get { return m_poolSize; } }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual string StripNum
        {
            get { return m_stripNum; }
            set
            {
                // Assigning the value already stored does nothing: no change is recorded and the
                // bouts are not touched.
                if (value != m_stripNum)
                {
                    // ClampLength caps the stored strip text at 250 characters. The clamped value,
                    // not the raw input, is what is copied into the bouts below.
                    m_stripNum = value.ClampLength(250);
                    RecordChange();

                    // Each bout holds its own copy of the strip number, so this setter pushes the
                    // new value into every bout currently in the set.
                    foreach (PoolBout bout in m_bouts)
                        bout.StripNum = m_stripNum;
                }
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual DateTime? ScheduledTime
        {
            get { return m_scheduledTime; }
            set
            {
                if (m_scheduledTime != value)
                {
                    // Only a real change of the nullable time is stored and recorded. Assigning
                    // null over null, or the same time again, is a no-op.
                    m_scheduledTime = value;
                    RecordChange();
                }
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual bool ScoresVerified
        {
            get { return m_bScoresVerified; }
            set
            {
                if (m_bScoresVerified != value)
                {
                    // Unlike the StripNum and ScheduledTime setters, this one calls the
                    // RecordChange overload with false.
                    m_bScoresVerified = value;
                    RecordChange(false);
                }
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual bool IsPrinted
        {
            get { return m_bPrinted; }
            set
            {
                if (m_bPrinted != value)
                {
                    // Like ScoresVerified, this records the change through RecordChange(false) and
                    // only when the flag actually flips.
                    m_bPrinted = value;
                    RecordChange(false);
                }
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all competitors in the pool
        /// </summary>
        public virtual IEnumerable<Competitor> AllCompetitors { get { return m_competitors; } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all competitors in the pool who are not withdrawn
        /// </summary>
        public virtual IEnumerable<Competitor> ActiveCompetitors { get { return AllCompetitors.Except(m_parentRound.WDXComps); } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all active competitors in the pool who withdrew because of medical reasons
        /// </summary>
        public virtual IEnumerable<Competitor> MedicalWithdrawnCompetitors { get { return AllCompetitors.Intersect(m_parentRound.MedicalWithdrawals); } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all active competitors in the pool with black cards
        /// </summary>
        public virtual IEnumerable<Competitor> BlackCardExcludedCompetitors { get { return AllCompetitors.Intersect(m_parentRound.BlackCardExclusions); } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all competitors in the pool who were removed because of no-shows
        /// </summary>
        public virtual IEnumerable<Competitor> NoShowScratches { get { return AllCompetitors.Intersect(m_parentRound.NoShowScratches); } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all competitors in the pool who were scratched because of exclusion, entry denied, or operator error
        /// </summary>
        public virtual IEnumerable<Competitor> WDXCompetitors { get { return AllCompetitors.Intersect(m_parentRound.WDXComps); } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all competitors in the pool except those who have already fenced a bout in this pool
        /// </summary>
        public virtual IEnumerable<Competitor> MovableCompetitors
        {
            // A competitor counts as having fenced once any of their bouts holds a score other
            // than -1 (see HasCompetitorFenced). ToList takes a snapshot, so later score entry
            // does not change a list a caller already holds.
            get { return ActiveCompetitors.Where(c => !HasCompetitorFenced(c)).ToList(); }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual bool ContainsCompetitor(long id) { return m_competitors.Any(c => c.ID == id); }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns all bouts in the pool
        /// </summary>
        public virtual IEnumerable<PoolBout> Bouts { get { return m_bouts; } }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual IEnumerable<PoolResult> Results { get { return m_results; } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns whether any scores have been entered in the pool
        /// </summary>
        public virtual bool HasAnyScores { get { return m_bouts.Any(b => b.Completed); } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns whether all scores have been entered in the pool
        /// </summary>
        public virtual bool HasAllScores { get { return m_bHasAllResults; } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Returns the BoutOrder for the pool
        /// </summary>
        public virtual BoutOrder BoutOrder
        {
            // Only the order's ID is kept. The order object is looked up on each read from that ID
            // together with the current m_poolSize, so the two values need to stay consistent.
            get { return PoolBoutOrders.GetByID(m_boutOrderID, m_poolSize); }
            // The setter reads value.ID, so assigning null throws. It also calls RecordChange on
            // every bout, so each bout is marked changed along with the pool.
            set { m_boutOrderID = value.ID; RecordChange(false); foreach (var bout in m_bouts) bout.RecordChange(); }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual bool UseTeamOrder { get { return BoutOrder.IsTeammateOrder; } }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual int GetCompetitorPosition(Competitor comp) { return 1 + m_competitors.IndexOf(comp); }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void AddCompetitor(Competitor newComp) { AddCompetitor(newComp, -1); }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void AddCompetitor(Competitor newComp, int index)
        {
            //--- don't add bouts for the competitor if they were WDX'd entry time. It's most likely to because they aren't interclub 
            //--- eligible or for some other reason that's not by choice
            if (!ParentRound.WDXComps.Contains(newComp))
            {
                // Bouts are made against the current active competitors before newComp joins the
                // list, so the newcomer gets one bout with each of them and none with itself. With
                // four active competitors, four bouts are added. Withdrawn competitors get no bout
                // with the newcomer.
                foreach (var comp in this.ActiveCompetitors)
                {
                    // The existing competitor takes the first seat and the newcomer the second.
                    // GetBout searches both seat orders, so this seating does not affect later
                    // lookups.
                    var newBout = new PoolBout(comp, newComp, this, true, Guid.NewGuid());
                    m_bouts.Add(newBout);
                }

                // The result object is created only on this path. A competitor added while already
                // in the round's WDX list gets neither bouts nor a PoolResult.
                m_results.Add(new PoolResult(this, newComp));
            }

            //--- if we're trying to insert them ahead of one of the guys who WDX, use the index position to just
            //--- insert them before them
            if (index < 0 || index > m_competitors.Count)
            {
                // With no usable index, the scan starts at the last slot and steps up past
                // trailing WDX competitors so the newcomer lands just above that block. For [A, B,
                // W1, W2] with W1 and W2 withdrawn, index goes from 3 down to 1 (B), and inserting
                // at 2 gives [A, B, new, W1, W2]. On an empty list, index becomes -1 and the
                // insert goes at 0.
                index = m_competitors.Count - 1;

                for (/**/; index >= 0 && ParentRound.WDXComps.Contains(m_competitors[index]); index--)
                {
                    /**/
                }

                m_competitors.Insert(index + 1, newComp);
            }
            else
            {
                // Any index from 0 to Count is used as given, so index == Count appends after the
                // withdrawn block instead of above it.
                m_competitors.Insert(index, newComp);
            }

            // m_poolSize counts every competitor in the list, withdrawn ones included, and the
            // BoutOrder getter reads it. AddCompetitor does not call SelectBoutOrder itself.
            m_poolSize++;
            // The newcomer's new bouts have no score yet, so each active competitor who now has
            // one gets an incomplete tally, and their result is cleared unless the newcomer is
            // alone in the pool.
            ComputeResults();
            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void WithdrawCompetitor(WithdrawParams wp)
        {
            // Two paths follow. An operator-error withdrawal takes the competitor out of the pool
            // completely. Any other reason keeps them in the list as a withdrawn entry at the
            // bottom.
            var comp = wp.CompToWithdraw;

            if (wp.OperatorError)
            {
                // The scratched check-in state is set before removal. RemoveCompetitor then drops
                // the competitor from the list, lowers the pool size, deletes their bouts and
                // result, and bumps PoolCompVersion.
                comp.CheckInState = CheckInState.Scratched;
                RemoveCompetitor(comp);
            }
            else
            {
                // The round records the withdrawal before any bout is removed.
                // RemoveCompetitorBouts and ComputeResults then work from ActiveCompetitors, which
                // reads the round's lists on each call.
                m_parentRound.WithdrawCompetitor(comp, wp.Reason);
                // ReorderTeammates from the parameters decides whether a team order may be chosen
                // again, and only while no bout has a completed score.
                this.RemoveCompetitorBouts(comp, wp.ReorderTeammates);

                // The competitor is moved to the end while everyone else keeps their order. For
                // [A, B, C] with B withdrawn, the order becomes [A, C, B].
                var tmp = m_competitors.Except(new[] { comp }).ToList();

                tmp.Add(comp);

                // m_poolSize is not changed on this path, so a withdrawn competitor still counts
                // toward the size used to look up the bout order.
                SetCompetitorOrder(tmp);
            }
              

            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void RemoveCompetitor(Competitor c)
        {
            // A competitor who is not in the list is ignored: no count, version or change is
            // touched.
            if (!m_competitors.Contains(c))
                return;

            m_competitors.Remove(c);
            // The size goes down together with the list so that m_poolSize keeps matching the list
            // count.
            m_poolSize--;
            // Only RemoveCompetitor raises the competitor version. AddCompetitor,
            // WithdrawCompetitor and UnwithdrawCompetitor leave it as it was.
            ++m_poolCompVersion;

            // c is already out of the list, so ActiveCompetitors now yields only the remaining
            // opponents, and the bout between c and each of them is found in either seat order.
            // Passing true lets a team order be reselected if no scores exist yet.
            RemoveCompetitorBouts(c, true);
            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        private void RemoveCompetitorBouts(Competitor c, bool bReorder)
        {
            // All seven repositories are resolved from IoC at the start of every call, even when
            // no bout ends up being removed.
            var poolBoutMapper = IoC.Resolve<IPoolBoutRepository>();
            var teamMatchMapper = IoC.Resolve<ITeamMatchRepository>();
            var imgTeamMatchMapper = IoC.Resolve<IMGTeamMatchRepository>();
            var swTeamMatchMapper = IoC.Resolve<ISWTeamMatchRepository>();
            var vetTeamMatchMapper = IoC.Resolve<IVetTeamMatchRepository>();
            var abcTeamMatchMapper = IoC.Resolve<IABCTeamMatchRepository>();
            var dbTeamMatchMapper = IoC.Resolve<IDBTeamMatchRepository>();

            // GetBout finds the bout between c and each active competitor whatever the seat order.
            // A competitor with no bout against c is skipped.
            foreach (var comp in ActiveCompetitors)
            {
                var bout = GetBout(c, comp);

                if (!ReferenceEquals(bout, null))
                {
                    m_bouts.Remove(bout);
                    // BoutVersion goes up by one for each bout removed. Removing a competitor who
                    // faced four active opponents raises it by four.
                    ++m_boutVersion;

                    // Every remaining bout is marked changed after each single removal, so with
                    // several removals the whole set is touched several times.
                    foreach (var b in m_bouts)
                        b.RecordChange();

                    // The bout is deleted from the repository as well as from the in-memory set,
                    // so it does not survive the next save.
                    poolBoutMapper.Remove(bout);

                    // The team-match kinds are tested in this fixed order, and only the first
                    // non-null one is removed through its own repository.
                    if (!ReferenceEquals(bout.TeamMatch, null))
                        teamMatchMapper.Remove(bout.TeamMatch);
                    else if (!ReferenceEquals(bout.MixedGenderTeamMatch, null))
                        imgTeamMatchMapper.Remove(bout.MixedGenderTeamMatch);
                    else if (!ReferenceEquals(bout.DiscreteBoutTeamMatch, null))
                        dbTeamMatchMapper.Remove(bout.DiscreteBoutTeamMatch);
                    else if (!ReferenceEquals(bout.SixWeaponTeamMatch, null))
                        swTeamMatchMapper.Remove(bout.SixWeaponTeamMatch);
                    else if (!ReferenceEquals(bout.VetTeamMatch, null))
                        vetTeamMatchMapper.Remove(bout.VetTeamMatch);
                    else if (!ReferenceEquals(bout.ABCTeamMatch, null))
                        abcTeamMatchMapper.Remove(bout.ABCTeamMatch);
                }
            }

            // Results are matched to c by reference. The loop repeats the search until none is
            // left, so any duplicate results for c are removed too.
            var pr = m_results.FirstOrDefault(rr => ReferenceEquals(rr.Competitor, c));

            while (!ReferenceEquals(pr, null))
            {
                m_results.Remove(pr);
                pr = m_results.FirstOrDefault(rr => ReferenceEquals(rr.Competitor, c));
            }

            // A team order is requested only if the caller allowed reordering and no bout in the
            // pool has a completed score. The wheelchair flag comes from the event's category, and
            // the current strip text is passed for the strip count.
            SelectBoutOrder(bReorder && !HasAnyScores, m_parentRound.ParentEvent.Wheelchair != WheelchairCategory.None, m_stripNum);

            // Results are recomputed after the order is chosen, because choosing an order can
            // rewrite the competitor list.
            ComputeResults();
            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void UnwithdrawCompetitor(Competitor comp)
        {
            // A competitor who is already active is left alone, so calling this twice does not
            // create duplicate bouts or results.
            if (ActiveCompetitors.Contains(comp))
                return;

            // The bouts are made while comp is still excluded from ActiveCompetitors, which is why
            // this loop pairs comp with every other active competitor and never with itself.
            foreach (var c in this.ActiveCompetitors)
            {
                var newBout = new PoolBout(c, comp, this, true, Guid.NewGuid());
                m_bouts.Add(newBout);
            }

            // A fresh empty result is added. Any result this competitor had before withdrawing was
            // removed by RemoveCompetitorBouts.
            m_results.Add(new PoolResult(this, comp));

            // The round is updated after the bouts exist and before the reorder, because the
            // reorder reads the round's WDX list again through WDXCompetitors.
            m_parentRound.UnwithdrawCompetitor(comp);

            // Each read of WDXCompetitors runs the Intersect against the round again. The result
            // puts the active competitors first, in their current order, followed by those still
            // withdrawn.
            var tmp = m_competitors.Except(WDXCompetitors).ToList();
            tmp.AddRange(WDXCompetitors);
            SetCompetitorOrder(tmp);


            // Passing false means the restored pool never asks for a team order here, whatever
            // scores exist. Only the standard, wheelchair or orderer-chosen order is picked.
            SelectBoutOrder(false, m_parentRound.ParentEvent.Wheelchair != WheelchairCategory.None, m_stripNum);

            ComputeResults();
            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void SetCompetitorOrder(IEnumerable<Competitor> newOrder)
        {
            //--- list of wdx comps just gets moved to the bottom of the pool
            var withs = this.WDXCompetitors.ToList();

            // The WDX list was copied with ToList before this Clear. WDXCompetitors intersects
            // m_competitors, so reading it after clearing would return nothing.
            m_competitors.Clear();

            //--- we have to add 1 at a time since the default constructor initializes the
            //--- list in a kind of wonky way
            foreach (var c in newOrder)
                m_competitors.Add(c);

            //--- make sure we have all the comps even if someone messsed up the newOrder array
            foreach (var c in withs)
            {
                // Only the WDX competitors captured above are appended back, at the end, and only
                // if newOrder left them out. Duplicates or extra entries in newOrder are kept
                // exactly as given.
                if (!m_competitors.Contains(c))
                    m_competitors.Add(c);
            }


            // Bouts are touched because GetOrderedBouts and SelectBoutOrder map 1-based order
            // positions onto this list, so a reorder changes which competitor sits at each
            // position.
            RecordChange();

            foreach (var b in m_bouts)
                b.RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void GetMatchesForTeam(Team t, List<ITeamMatch> matches)
        {
            // Matches are added to the caller's list, which is not cleared first, so calls for
            // several pools can gather into one list.
            foreach (var pb in m_bouts)
            {
                // Bouts with no team match of any kind are skipped.
                if (null == pb.ITeamMatch)
                    continue;

                // A match is included when the team is on either side, compared by reference.
                if (ReferenceEquals(pb.ITeamMatch.TeamRight, t) || ReferenceEquals(pb.ITeamMatch.TeamLeft, t))
                    matches.Add(pb.ITeamMatch);
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Resets the bouts and picks out the BoutOrder based on the current member variables
        /// </summary>
        public virtual void SelectBoutOrder(bool bUseTeamOrder, bool bChair, string strips)
        {
            // The count excludes withdrawn competitors, so the order is picked for the active pool
            // size, not for m_poolSize.
            int numCompetitors = ActiveCompetitors.Count();

            // see if the round is named to indicate that we are in round 1 or 2
            int group = 0;

            // group stays 0 unless the event's authority abbreviation equals the literal tested
            // here and the pool has exactly 8 or 6 active competitors.
            if (m_parentRound.ParentEvent.Authority.Abbreviation == "NCAA")
            {
                if (numCompetitors == 8 || numCompetitors == 6)
                {
                    // The event's AltName is upper-cased so the round text is matched regardless
                    // of case. "ROUND 1" gives group 1, and "ROUND 2" to "ROUND 5" give group 2.
                    // Any other name leaves group 0.
                    var altName = m_parentRound.ParentEvent.AltName.ToUpper();

                    if (altName.Contains("ROUND 1"))
                    {
                        group = 1;
                    }
                    else
                    {
                        if (altName.Contains("ROUND 2") || altName.Contains("ROUND 3") || altName.Contains("ROUND 4") || altName.Contains("ROUND 5"))
                            group = 2;
                    }
                }
            }

            // Strip count matters only for wheelchair events. There, the strip text is parsed and
            // the number of entries found becomes numStrips. Other events always pass 1.
            int numStrips = 1;

            if (m_parentRound.ParentEvent.Wheelchair != WheelchairCategory.None)
            {
                var stripNums = PoolStripNumParser.ParseStripNums(strips);
                numStrips = stripNums.Count();
            }


            // This same list instance is passed to the orderer and later written back as the
            // competitor order. Any rearrangement the orderer makes to it therefore becomes the
            // pool order.
            var activeComps = ActiveCompetitors.ToList();
            var order = PoolBoutOrderer.GetBoutOrder(activeComps, bUseTeamOrder, bChair, numStrips, m_parentRound.TeammateType, group);
            
            // Only the ID is stored. The BoutOrder setter is not used, so bouts are marked changed
            // once at the end of this method. The competitor list is rewritten only for team
            // orders or wheelchair events. Otherwise the current order, WDX entries included, is
            // kept.
            m_boutOrderID = order.ID;

            //--- if we just chose a team pool, reorder the competitors so that team members are next
            //--- to each other
            if ((bUseTeamOrder || order.IsTeammateOrder) || bChair)
                SetCompetitorOrder(activeComps);

            //--- special case for NCAA, setting team1 var in tms to the left-hand outside comp
            if (m_parentRound.ParentEvent.TeamType == TeamType.ABC)
            {
                // For ABC events, each pair in the chosen order is mapped through its 1-based
                // positions onto m_competitors. For pair (2, 5), c1 is m_competitors[1] and c2 is
                // m_competitors[4]. The match's Team1OnLeft becomes true exactly when its Team1 is
                // the second-numbered competitor c2.
                foreach (var b in order.Bouts)
                {
                    int p1 = b.CompetitorNum1;
                    int p2 = b.CompetitorNum2;
                    var c1 = m_competitors[p1 - 1];
                    var c2 = m_competitors[p2 - 1];

                    var pb = GetBout(c1, c2);

                    if (!ReferenceEquals(pb, null) && !ReferenceEquals(pb.ABCTeamMatch, null))
                        pb.ABCTeamMatch.Team1OnLeft = ReferenceEquals(pb.ABCTeamMatch.Team1, c2);

                }
            }

            // The pool and every bout are marked changed even when the chosen order is the same as
            // before.
            RecordChange();

            foreach (var b in m_bouts)
                b.RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Finds the bout between the two competitors in the pool, whichever order they appear in within the bout.
        /// </summary>
        public virtual PoolBout GetBout(Competitor c1, Competitor c2)
        {
            // Both seat orders are checked by reference. No match gives null, and two matching
            // bouts make SingleOrDefault throw InvalidOperationException.
            return m_bouts.SingleOrDefault(b => (ReferenceEquals(b.Competitor1, c1) && ReferenceEquals(b.Competitor2, c2)) ||
                                                (ReferenceEquals(b.Competitor2, c1) && ReferenceEquals(b.Competitor1, c2)));
        }

        //------------------------------------------------------------------------------------------------------------------------------
        private IEnumerable<PoolBout> GetCompetitorBouts(Competitor c)
        {
            // A list is returned holding every bout in which c sits in either seat.
            return m_bouts.Where(b => (ReferenceEquals(b.Competitor1, c) || ReferenceEquals(b.Competitor2, c))).ToList();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        private bool HasCompetitorFenced(Competitor c)
        {
            // A score of -1 stands for "not entered" in this check. Any other value in any of c's
            // bouts means c has fenced.
            foreach (var b in m_bouts)
            {
                if (ReferenceEquals(b.Competitor1, c) || ReferenceEquals(b.Competitor2, c))
                {
                    if (b.GetScore(c).Score != -1)
                        return true;
                }
            }

            return false;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Just a convenient way to link the bouts and the parent order objects
        /// </summary>
        public virtual IList<Tuple<PoolBout, PoolBoutPair>> GetOrderedBouts()
        {
            // Bouts come back in the order the BoutOrder lists its pairs, each paired with the
            // order entry that placed it.
            var bouts = new List<Tuple<PoolBout, PoolBoutPair>>();

            foreach (var parentBout in BoutOrder.Bouts)
            {
                // Order positions are 1-based, so pair (1, 3) reads m_competitors[0] and
                // m_competitors[2]. Because withdrawn competitors sit at the end of the list,
                // positions refer to the list as it is currently ordered.
                var comp1 = m_competitors.ElementAt(parentBout.CompetitorNum1 - 1);
                var comp2 = m_competitors.ElementAt(parentBout.CompetitorNum2 - 1);

                var poolBout = GetBout(comp1, comp2);

                // Pairs whose two competitors have no bout, for example when one of them is
                // withdrawn, are left out instead of being returned with a null bout.
                if (!ReferenceEquals(poolBout, null))
                    bouts.Add(new Tuple<PoolBout, PoolBoutPair>(poolBout, parentBout));
            }

            return bouts;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// We still set the bouts win/lost based on the X in 4,3,X, but we don't worry about whether or not it's a tie or not
        /// </summary>
        public virtual bool SetScore(long compID, long oppID, BoutScore newScore, IBreakTieResponder responder)
        {
            // Only active competitors can be scored. An unknown or withdrawn ID returns false with
            // nothing changed, and two active competitors sharing an ID make SingleOrDefault
            // throw.
            var comp = ActiveCompetitors.SingleOrDefault(c => c.ID == compID);
            var opp = ActiveCompetitors.SingleOrDefault(c => c.ID == oppID);

            if (ReferenceEquals(comp, null) || ReferenceEquals(opp, null))
                return false;

            // The bout is found by the two competitor objects in either seat order before the
            // overload below applies the score.
            var bout = GetBout(comp, opp);

            return SetScore(bout, comp, opp, newScore, responder);
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual bool SetScore(PoolBout bout, Competitor comp, Competitor opp, BoutScore newScore, IBreakTieResponder responder)
        {
            // Once the round is finished, no score is accepted and false is returned.
            if (m_parentRound.Finished)
                return false;

            // Both of the bout's current scores are read first, because the opponent's stored
            // score decides which branch applies and may be rewritten with new flags.
            var oldScore = bout.GetScore(comp);
            var oldOppScore = bout.GetScore(opp);

            //--- no need to do anything if they both have the same score
            if (oldScore.Score == newScore.Score && oldScore.State == newScore.State)
                return true;

            //--- if this is undefined, just save them and exit
            if (oldOppScore.Undetermined || newScore.Undetermined)
            {
                // If either the new score or the opponent's stored score is undetermined, only
                // comp's score is stored, with no victory or defeat adjustment on either side.
                bout.SetScore(comp, newScore);
            }
            //--- Not a tie...standard route...either they are at different scores (and present those correctly with the 
            //--- 4,3,V or 4,3,X syntax
            //--- or we are just updating the bout
            else if (newScore.Score != oldOppScore.Score)
            {
                // The higher score is rebuilt with the true flag (victory) and the lower with
                // false (defeat), keeping the touch counts. If the opponent has 3 and 5 arrives
                // without a flag, comp is stored as 5 victory and the opponent as 3 defeat.
                if (newScore.Score > oldOppScore.Score)
                {
                    if (!newScore.Victory)
                        newScore = new BoutScore(newScore.Score, true);

                    if (!oldOppScore.Defeat)
                        oldOppScore = new BoutScore(oldOppScore.Score, false);
                }
                else
                {
                    if (!newScore.Defeat)
                        newScore = new BoutScore(newScore.Score, false);

                    if (!oldOppScore.Victory)
                        oldOppScore = new BoutScore(oldOppScore.Score, true);
                }

                // For saber, any victory whose score differs from the round's MaxPoolScore
                // triggers OnInvalidSaberScore. With MaxPoolScore 5, a 4 victory triggers it. The
                // scores are still stored afterwards.
                if (bout.ParentRound.ParentEvent.Weapon == Weapon.Saber)
                {
                    if ((newScore.Victory && newScore.Score != bout.Pool.ParentRound.MaxPoolScore) ||
                        (oldOppScore.Victory && oldOppScore.Score != bout.Pool.ParentRound.MaxPoolScore))
                    {
                        responder.OnInvalidSaberScore(bout.Pool.ParentRound.MaxPoolScore);
                    }
                }

                // Both sides are written, because the opponent's flag may have changed even though
                // their touch count did not.
                bout.SetScore(comp, newScore);
                bout.SetScore(opp, oldOppScore);
            }
            //--- tie scores require a little more logic
            else if (oldScore.Undetermined || oldScore.Score != newScore.Score)
            {
                // This branch handles equal touch counts. The responder chooses the winner, and a
                // cancelled prompt returns false with the bout left untouched.
                bool newWin = responder.OnTieScore(comp, opp, newScore.Score, out bool bWasCancelled);

                if (bWasCancelled)
                    return false;

                // newWin decides the flags only. Both sides keep the same touch count and differ
                // only in victory or defeat.
                if (newWin)
                {
                    newScore = new BoutScore(newScore.Score, true);
                    oldOppScore = new BoutScore(oldOppScore.Score, false);
                }
                else
                {
                    newScore = new BoutScore(newScore.Score, false);
                    oldOppScore = new BoutScore(oldOppScore.Score, true);
                }

                // The same saber check runs for ties. A 4-4 tie decided for one side with
                // MaxPoolScore 5 triggers the callback but is still stored.
                if (bout.ParentRound.ParentEvent.Weapon == Weapon.Saber)
                {
                    if ((newScore.Victory && newScore.Score != bout.Pool.ParentRound.MaxPoolScore) ||
                        (oldOppScore.Victory && oldOppScore.Score != bout.Pool.ParentRound.MaxPoolScore))
                    {
                        responder.OnInvalidSaberScore(bout.Pool.ParentRound.MaxPoolScore);
                    }
                }

                bout.SetScore(comp, newScore);
                bout.SetScore(opp, oldOppScore);
            }

            // Results are recomputed after any accepted score, so places may change as soon as the
            // last bout of the pool is entered.
            ComputeResults();
            RecordChange();

            return true;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// We still set the bouts win/lost based on the X in 4,3,X, but we don't worry about whether or not it's a tie or not
        /// </summary>
        public virtual bool SetScores(PoolBout bout, Competitor comp1, BoutScore newScore1, Competitor comp2, BoutScore newScore2)
        {
            // Both scores are validated together and the call is rejected with false, not
            // corrected, unlike SetScore. There is no tie prompt and no saber callback.
            if (m_parentRound.Finished)
                return false;

            if (ReferenceEquals(comp1, null) || ReferenceEquals(comp2, null))
                return false;

            if (newScore1.Undetermined || newScore2.Undetermined)
                return false;

            // Two victories or two defeats in one bout are rejected.
            if ((newScore1.Victory && newScore2.Victory) || ((newScore1.Defeat && newScore2.Defeat)))
                return false;

            // A victory with fewer touches than the loser is rejected, but equal counts pass: 4
            // victory against 4 defeat is accepted.
            if ((newScore1.Victory && newScore1.Score < newScore2.Score) ||
                (newScore2.Victory && newScore2.Score < newScore1.Score))
                return false;

            // Each score must lie from 0 to MaxPoolScore inclusive. With MaxPoolScore 5, 6 is
            // rejected and 0 is accepted.
            if ((newScore1.Score < 0) || (newScore1.Score > m_parentRound.MaxPoolScore))
                return false;

            if ((newScore2.Score < 0) || (newScore2.Score > m_parentRound.MaxPoolScore))
                return false;

            var oldScore1 = bout.GetScore(comp1);
            var oldScore2 = bout.GetScore(comp2);

            //--- no need to do anything if they both have the same score
            if (oldScore1.Score == newScore1.Score && oldScore1.State == newScore1.State &&
                oldScore2.Score == newScore2.Score && oldScore2.State == newScore2.State)
                return true;

            // Both sides are written only after every check passed, so a rejected call leaves the
            // bout as it was.
            bout.SetScore(comp1, newScore1);
            bout.SetScore(comp2, newScore2);

            ComputeResults();
            RecordChange();

            return true;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual void ClearAllScores()
        {
            // Every bout is cleared, and ComputeResults then clears every competitor's result
            // because no bout is complete.
            foreach (var b in m_bouts)
                b.ClearScores();

            this.ComputeResults();
            this.RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Fill in random scores in all the bouts...used for testing of the results
        /// </summary>
        public virtual void FillWithRandomScores(int maxScore)
        {
            // All bouts are cleared first, so scores from an earlier fill do not mix with the new
            // ones.
            foreach (var b in m_bouts)
                b.ClearScores();

            foreach (var b in m_bouts)
            {
                // For a bout with no team match, the winner gets maxScore with the victory flag
                // and the loser a value from RandomNumber.Next(maxScore) with the defeat flag.
                if (!b.HasTeamMatch)
                {
                    var newScore = new BoutScore(RandomNumber.Next(maxScore), false);
                    var winningScore = new BoutScore(maxScore, true);

                    // A coin flip from RandomNumber.Next(2) decides which seat wins.
                    if ((RandomNumber.Next(2) == 0))
                    {
                        b.SetScore(b.Competitor1, newScore);
                        b.SetScore(b.Competitor2, winningScore);
                    }
                    else
                    {
                        b.SetScore(b.Competitor1, winningScore);
                        b.SetScore(b.Competitor2, newScore);
                    }
                }
                else if (!ReferenceEquals(b.DiscreteBoutTeamMatch, null))
                {
                    // For discrete-bout team matches, fencer positions are set first. Then each
                    // encounter is played to 5 against a random lower score.
                    b.DiscreteBoutTeamMatch.SetRandomFencerPositions();

                    for (int i = 0; i < b.NumTeamEncounters; i++)
                    {
                        var enc = b.DiscreteBoutTeamMatch.Encounters.ElementAt(i);

                        int s1, s2;

                        if (RandomNumber.Next(2) == 0)
                        {
                            s1 = 5;
                            s2 = RandomNumber.Next(5);
                        }
                        else
                        {
                            s1 = RandomNumber.Next(5);
                            s2 = 5;
                        }

                        // The encounter's winner is whichever side has more touches. The side
                        // given 5 wins whenever the other value is below 5.
                        bool s2Win = s2 > s1;
                        enc.SetScores(new BoutScore(s1, !s2Win), new BoutScore(s2, s2Win));
                    }

                    // The bout-level score is the number of encounters each team won, and the team
                    // with more wins gets the victory flag. With 5 encounters split 3 to 2, the
                    // bout is stored as 3 victory and 2 defeat.
                    int team1Wins = b.DiscreteBoutTeamMatch.NumVictories(b.Competitor1);
                    int team2Wins = b.DiscreteBoutTeamMatch.NumVictories(b.Competitor2);

                    b.SetScore(b.Competitor1, new BoutScore(team1Wins, team1Wins > team2Wins));
                    b.SetScore(b.Competitor2, new BoutScore(team2Wins, team2Wins > team1Wins));
                }
                else if (!ReferenceEquals(b.ABCTeamMatch, null))
                {
                    var match = b.ABCTeamMatch;
                    // The first three event fencers of each team fill the A, B and C slots.
                    // ElementAtOrDefault leaves a slot null when a team has fewer than three
                    // fencers.
                    match.Fencer1A = match.Team1.EventFencers.ElementAtOrDefault(0);
                    match.Fencer1B = match.Team1.EventFencers.ElementAtOrDefault(1);
                    match.Fencer1C = match.Team1.EventFencers.ElementAtOrDefault(2);
                    match.Fencer2A = match.Team2.EventFencers.ElementAtOrDefault(0);
                    match.Fencer2B = match.Team2.EventFencers.ElementAtOrDefault(1);
                    match.Fencer2C = match.Team2.EventFencers.ElementAtOrDefault(2);

                    // Each of the three legs is decided by its own coin flip, with the winner at
                    // 5. This branch sets no bout-level score: ComputeResults reads ABC totals
                    // from the match itself.
                    if (RandomNumber.Next(2) == 0)
                    {
                        match.Score1A = new BoutScore(5, true);
                        match.Score2A = new BoutScore(RandomNumber.Next(5), false);
                    }
                    else
                    {
                        match.Score1A = new BoutScore(RandomNumber.Next(5), false);
                        match.Score2A = new BoutScore(5, true);
                    }

                    if (RandomNumber.Next(2) == 0)
                    {
                        match.Score1B = new BoutScore(5, true);
                        match.Score2B = new BoutScore(RandomNumber.Next(5), false);
                    }
                    else
                    {
                        match.Score1B = new BoutScore(RandomNumber.Next(5), false);
                        match.Score2B = new BoutScore(5, true);
                    }

                    if (RandomNumber.Next(2) == 0)
                    {
                        match.Score1C = new BoutScore(5, true);
                        match.Score2C = new BoutScore(RandomNumber.Next(5), false);
                    }
                    else
                    {
                        match.Score1C = new BoutScore(RandomNumber.Next(5), false);
                        match.Score2C = new BoutScore(5, true);
                    }
                }
                else
                {
                    // The remaining team-match kinds are set up first with the arguments shown, so
                    // their encounters exist before scores are written.
                    if (!ReferenceEquals(b.VetTeamMatch, null))
                        b.VetTeamMatch.SetupMatch("V70 - V60 - V50", null, null);
                    else if (!ReferenceEquals(b.ParaMixedTeamMatch, null))
                        b.ParaMixedTeamMatch.SetupMatch("1234");
                    else if (!ReferenceEquals(b.ParaRelayTeamMatch, null))
                        b.ParaRelayTeamMatch.SetupMatch(b.Competitor1.EventFencers.ToList(), b.Competitor2.EventFencers.ToList());

                    // Relay-style totals: encounter i has a target of 5 * (i + 1), and one side is
                    // raised to that target while the other adds a random amount below its gap to
                    // it. For i = 0, one side gets 5. For i = 1, the target is 10.
                    int score1 = 0;
                    int score2 = 0;

                    for (var i = 0; i < b.NumTeamEncounters; i++)
                    {
                        int max = 5 * (i + 1);

                        if (RandomNumber.Next(2) == 0)
                        {
                            score1 = max;
                            // Only the trailing side adds to its running total. Example: at i = 1
                            // with score1 = 5 and score2 = 3, if score2 wins it becomes 10 and
                            // score1 adds RandomNumber.Next(5).
                            score2 += RandomNumber.Next(max - score2);
                        }
                        else
                        {
                            score1 += RandomNumber.Next(max - score1);
                            score2 = max;
                        }

                        // If the ninth encounter (i == 8) leaves equal totals, score1 is lowered
                        // by one so the bout has a winner.
                        if (i == 8 && score1 == score2) //--- last one for some iteams (like womens) tops out at 44
                            score1--;

                        //--- not necessarily the case that all teams have the same num of fencers, so careful
                        if (b.ITeamMatch != null)
                        {
                            var enc = b.ITeamMatch.GetEncounter(i);

                            enc.ScoreRight = score1;
                            enc.ScoreLeft = score2;
                        }
                    }

                    // The bout score is the final running total for each side, and the side with
                    // more touches gets the victory flag.
                    b.SetScore(b.Competitor1, new BoutScore(score1, score1 > score2));
                    b.SetScore(b.Competitor2, new BoutScore(score2, score2 > score1));
                }
            }

            ComputeResults();
            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual PoolResult GetResult(Competitor c)
        {
            // The result is matched by reference. null means the competitor has no result, and
            // duplicates make SingleOrDefault throw.
            return m_results.SingleOrDefault(res => ReferenceEquals(res.Competitor, c));
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Compute the results, including the victories, touches, index, and place
        /// Results are computed if all bouts in the pool are completed.  We need to check through all the competitors
        /// to make sure that every comp has vics for the computation of the rankings to be complete.  We
        /// need to store these in a private var to that we can tell the client about it for warnings/display and parent rounds
        /// </summary>
        public virtual void ComputeResults()
        {
            // Counts active competitors whose bouts are all complete. Results and places are final
            // only when that count equals the active count.
            int completedResults = 0;
            // bIsABC is set once and not reset inside the loop, so it stays true for every
            // competitor processed after the first ABC bout is seen.
            bool bIsABC = false;

            foreach (var c in ActiveCompetitors)
            {
                var competitorBouts = GetCompetitorBouts(c);
                bool all = true;
                int numVictories = 0;
                int touchesScored = 0;
                int touchesReceived = 0;

                foreach (var b in competitorBouts)
                {
                    // ABC bouts are judged by the match's own completion and totals, not the
                    // bout's scores, and the match's GetNumVictories can add more than one
                    // victory.
                    if (!ReferenceEquals(b.ABCTeamMatch, null))
                    {
                        bIsABC = true;

                        if (b.ABCTeamMatch.Completed)
                        {
                            numVictories += b.ABCTeamMatch.GetNumVictories(c);
                            touchesScored += b.ABCTeamMatch.GetTouchesScored(c);
                            touchesReceived += b.ABCTeamMatch.GetTouchesReceived(c);
                        }
                        else
                            all = false;
                    }
                    else if (b.Completed)
                    {
                        // For a completed normal bout, comp's own score gives touches scored and
                        // the opponent's gives touches received. A victory flag adds one win.
                        var score = b.GetScore(c);
                        var oppScore = b.GetOpponentScore(c);

                        if (score.Victory)
                            ++numVictories;

                        touchesScored += score.Score;
                        touchesReceived += oppScore.Score;
                    }
                    else
                    {
                        all = false;
                    }
                }

                // Every active competitor must already have a PoolResult, created by AddCompetitor
                // or UnwithdrawCompetitor. A competitor with no bouts at all counts as complete
                // with zero totals.
                var result = GetResult(c);

                if (all)
                {
                    // For normal pools, bouts fenced is the active count minus one, so a pool of
                    // six active competitors gives 5. ABC pools count legs through
                    // GetNumABCBoutsFenced.
                    result.Victories = numVictories;

                    if (bIsABC)
                        result.BoutsFenced = GetNumABCBoutsFenced(c);
                    else
                        result.BoutsFenced = ActiveCompetitors.Count() - 1;

                    result.TouchesScored = touchesScored;
                    result.TouchesReceived = touchesReceived;

                    ++completedResults;
                }
                else
                {
                    // A competitor with any unfinished bout has the whole result cleared instead
                    // of showing partial totals.
                    result.Clear();
                }

            }


            //--- now check to see if we have all vics, index and places for *all* competitors
            var tmpHas = completedResults == ActiveCompetitors.Count();

            //--- if so, we basically sort the list of vics and indexes (so output in grids and printouts doesn't have to re-sort) and update the
            //--- place values to indicate tied places
            if (tmpHas)
            {
                // The whole result set is sorted by PoolResult's own ordering. Places then follow
                // the sorted position, with equal neighbours sharing a place: if the 2nd and 3rd
                // compare equal, places are 1, 2, 2, 4.
                var sorted = m_results.ToList();
                sorted.Sort();

                for (int i = 0; i < sorted.Count; ++i)
                {
                    var r = sorted[i];
                    r.Place = i + 1;

                    //--- for ties, we set the ties over 2 or 3 (or whatever) entries to all have the same number
                    if ((0 != i) && (r.CompareTo(sorted[i - 1]) == 0))
                        r.Place = sorted[i - 1].Place;
                }
            }

            //--- when the last pool result comes in, mark the time and force the next publish
            if (tmpHas && !m_bHasAllResults)
            {
                // This runs only when the pool goes from incomplete to complete. Because the flag
                // starts true, the mark fires only after the pool has first been seen incomplete.
                var str = StringRepository.GetString(StringCode.TimeMarkPoolIn);

                // If the repository has no text, the built-in format is used, so pool 3 gives
                // "Pool #3 in".
                if (string.IsNullOrEmpty(str)) str = "Pool #{0} in";

                m_parentRound.ParentEvent.AddTimeMark(false, string.Format(str, m_poolNum));
                // The next publish of the event is forced and the event code is logged at info
                // level.
                ParentRound.ParentEvent.ForcePublishNext = true;
                s_log.InfoFormat("Force HLR publish event {0} after last pool entered", m_parentRound.ParentEvent.GetUsfaEventCode());
            }

            // The flag is stored only after the comparison above, so the time mark fires once per
            // change from incomplete to complete.
            m_bHasAllResults = tmpHas;

            // The parent event and the pool are both marked changed on every call, even when no
            // value changed.
            m_parentRound.ParentEvent.RecordChange();
            RecordChange();
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual IEnumerable<TemporaryPoolResult> GetTemporaryResults()
        {
            // Builds interim results on request without touching the stored PoolResult objects or
            // their places.
            var results = new List<TemporaryPoolResult>();

            foreach (var c in ActiveCompetitors)
            {
                if (WDXCompetitors.Contains(c))
                {
                    continue;
                }

                // All of the competitor's bouts are read, and only completed ones add to the
                // totals.
                var competitorBouts = GetCompetitorBouts(c);

                int numFenced = 0;
                int numVictories = 0;
                int numDefeats = 0;
                int touchesScored = 0;
                int touchesReceived = 0;

                foreach (var b in competitorBouts)
                {
                    if (b.Completed)
                    {
                        var score = b.GetScore(c);
                        var oppScore = b.GetOpponentScore(c);

                        if (score.Victory)
                            numVictories++;

                        if (score.Defeat)
                            numDefeats++;

                        touchesScored += score.Score;
                        touchesReceived += oppScore.Score;
                        numFenced++;
                    }
                }

                // A competitor is listed only if at least one bout was fenced and their victories
                // plus defeats equal their total bout count. With 4 bouts of which 3 are done (2
                // won, 1 lost), 3 does not equal 4, so they are left out.
                if (numFenced > 0 && (numVictories + numDefeats) == competitorBouts.Count())
                {
                    var tmp = new TemporaryPoolResult(this, c);
                    tmp.BoutsFenced = numFenced;
                    tmp.Victories = numVictories;
                    tmp.TouchesScored = touchesScored;
                    tmp.TouchesReceived = touchesReceived;

                    results.Add(tmp);
                }
            }

            return results;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual TemporaryPoolResult GetTemporaryResult(Competitor c)
        {
            // Unlike GetTemporaryResults, this always returns an object. Partial totals are
            // allowed, and withdrawn competitors get only a reason.
            var ret = new TemporaryPoolResult(this, c);

            if (this.WDXCompetitors.Contains(c))
            {
                // For WDX competitors, only the round's reason is filled in, and every count stays
                // at its default.
                ret.WDXReason = ParentRound.GetWDXReason(c);
                return ret;
            }

            var competitorBouts = GetCompetitorBouts(c);

            int numVictories = 0;
            int touchesScored = 0;
            int touchesReceived = 0;
            int numFenced = 0;

            // Only completed bouts count. A competitor with 2 of 4 bouts done, both won 5 to 3,
            // gets BoutsFenced 2, Victories 2, TouchesScored 10 and TouchesReceived 6.
            foreach (var b in competitorBouts)
            {
                if (b.Completed)
                {
                    var score = b.GetScore(c);
                    var oppScore = b.GetOpponentScore(c);

                    if (score.Victory)
                        ++numVictories;

                    touchesScored += score.Score;
                    touchesReceived += oppScore.Score;
                    ++numFenced;
                }
            }

            ret.BoutsFenced = numFenced;
            ret.Victories = numVictories;
            ret.TouchesScored = touchesScored;
            ret.TouchesReceived = touchesReceived;

            return ret;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        private int GetNumABCBoutsFenced(Competitor c)
        {
            // Called only once ABC bouts have been found. Every bout of c is read through its
            // ABCTeamMatch.
            int ret = 0;

            // Example: three matches, one of which has C marked not fenced, gives 3 + 3 + 2 = 8
            // legs.
            foreach (var b in GetCompetitorBouts(c))
            {
                ++ret; //--- count the A bout here (even though we could be count 3 fencers in a bout...

                //--- now count the other 2 bouts (or 1 for round 1)
                if (!b.ABCTeamMatch.NotFencedB)
                    ++ret;

                if (!b.ABCTeamMatch.NotFencedC)
                    ++ret;
            }

            return ret;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Pick out the A, B, and C fencers and add them to the appropriate list. Unlike the all version of this method, we only add the le class
        /// fencers. So we don't need to override it in ABCPool since this is just as relevant for a pool.
        /// </summary>
        public virtual void GetEligibleABCFencerResults(List<ABCFencerPoolResult> aResults, List<ABCFencerPoolResult> bResults, List<ABCFencerPoolResult> cResults, bool bSortVFirst)
        {
            // A team contributes an A, B or C entry only if one single fencer held that slot in
            // every match where the slot was fenced. Otherwise that slot is skipped for the team.
            foreach (var comp in ActiveCompetitors)
            {
                var bouts = GetCompetitorBouts(comp).ToList();

                var abc = GetSingleABCFencer(comp, bouts, 'A');

                if (!ReferenceEquals(abc, null))
                {
                    // Results come from the overload without a position, which credits the fencer
                    // in whichever slot they appear in each match.
                    var abcPool = GetABCFencerPoolResult(bouts, abc);

                    aResults.Add(abcPool);
                }

                abc = GetSingleABCFencer(comp, bouts, 'B');

                if (!ReferenceEquals(abc, null))
                {
                    var abcPool = GetABCFencerPoolResult(bouts, abc);

                    bResults.Add(abcPool);
                }

                abc = GetSingleABCFencer(comp, bouts, 'C');

                if (!ReferenceEquals(abc, null))
                {
                    var abcPool = GetABCFencerPoolResult(bouts, abc);

                    cResults.Add(abcPool);
                }
            }

            // The lists are not cleared first. Sorting and seeding cover everything in them, so
            // entries a caller gathered from earlier pools are re-sorted and re-seeded together
            // with this pool's entries.
            if (bSortVFirst)
            {
                aResults.Sort(ABCFencerPoolResult.VFirstComparison);
                bResults.Sort(ABCFencerPoolResult.VFirstComparison);
                cResults.Sort(ABCFencerPoolResult.VFirstComparison);
            }
            else
            {
                aResults.Sort();
                bResults.Sort();
                cResults.Sort();
            }

            // Seeds are given per list after sorting, so A, B and C each start again at seed 1.
            UpdateABCSeeds(aResults);
            UpdateABCSeeds(bResults);
            UpdateABCSeeds(cResults);
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Pick out the A, B, and C fencers and add them to the appropriate list
        /// </summary>
        public virtual void GetAllABCFencerResults(List<ABCFencerPoolResult> aResults, List<ABCFencerPoolResult> bResults, List<ABCFencerPoolResult> cResults, bool bSortVFirst)
        {
            // Each event fencer of an active team is placed in the first of A, B or C where they
            // have a scored leg, and lands in at most one list.
            foreach (var comp in ActiveCompetitors)
            {
                var bouts = GetCompetitorBouts(comp).ToList();

                foreach (var fen in comp.EventFencers)
                {

                    // The position overload ignores legs where both scores are 0 and returns null
                    // when no leg counts, which is what moves the search on to B and then C.
                    var abcPool = GetABCFencerPoolResult(bouts, fen, 'A');

                    if (!ReferenceEquals(abcPool, null))
                    {
                        aResults.Add(abcPool);
                    }
                    else
                    {
                        abcPool = GetABCFencerPoolResult(bouts, fen, 'B');

                        if (!ReferenceEquals(abcPool, null))
                        {
                            bResults.Add(abcPool);
                        }
                        else
                        {
                            abcPool = GetABCFencerPoolResult(bouts, fen, 'C');

                            if (!ReferenceEquals(abcPool, null))
                            {
                                cResults.Add(abcPool);
                            }
                        }
                    }
                }
            }

            // Same sorting and seeding as the eligible-only version, applied to the lists passed
            // in together with anything already in them.
            if (bSortVFirst)
            {
                aResults.Sort(ABCFencerPoolResult.VFirstComparison);
                bResults.Sort(ABCFencerPoolResult.VFirstComparison);
                cResults.Sort(ABCFencerPoolResult.VFirstComparison);
            }
            else
            {
                aResults.Sort();
                bResults.Sort();
                cResults.Sort();
            }

            UpdateABCSeeds(aResults);
            UpdateABCSeeds(bResults); ;
            UpdateABCSeeds(cResults);
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Update seeds out to know who is tied with someone else in terms of results.  This method assumes the list is already sorted.
        /// </summary>
        private void UpdateABCSeeds(List<ABCFencerPoolResult> finalResults)
        {
            // Seeds follow sorted position, starting at 1. A result equal to the one before it
            // (same victories, same indicator, same touches scored, win percentages within 0.01)
            // takes that one's seed value, and both are marked tied.
            for (int i = 0; i < finalResults.Count; ++i)
            {
                // Each entry is first given its own position as seed, and the tie check below may
                // then replace it with the previous seed.
                finalResults[i].SeedOut = new Seed(i + 1);

                if (i > 0)
                {
                    int lastVics = finalResults[i - 1].Victories;
                    float lastWinPerc = finalResults[i - 1].WinPercentage;
                    int lastInd = finalResults[i - 1].Indicator;
                    int lastTouchesScored = finalResults[i - 1].TouchesScored;

                    int currVics = finalResults[i].Victories;
                    float currWinPerc = finalResults[i].WinPercentage;
                    int currInd = finalResults[i].Indicator;
                    int currTouchesScored = finalResults[i].TouchesScored;

                    if (lastVics == currVics && Math.Abs(lastWinPerc - currWinPerc) < 0.01f && lastInd == currInd && lastTouchesScored == currTouchesScored)
                    {
                        // The previous entry is re-marked as tied, and the current one copies its
                        // value, so a run of equal entries shares the first seed. Three equal
                        // entries in positions 2 to 4 all get tied seed 2, and position 5 gets
                        // seed 5.
                        finalResults[i - 1].SeedOut = new Seed(finalResults[i - 1].SeedOut.Value, true);
                        finalResults[i].SeedOut = new Seed(finalResults[i - 1].SeedOut.Value, true);
                    }
                }
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Searches all the bouts, checking each to see who fought in the given position (A/B/C) for that competitor. If it was always
        /// the same fencer, that fencer is returned, otherwise we just return null
        /// </summary>
        private EventFencer GetSingleABCFencer(Competitor c, List<PoolBout> bouts, char abc)
        {
            // Returns null when no match has a fenced slot of the requested letter, or when two
            // different fencers held it.
            EventFencer ret = null;

            foreach (var b in bouts)
            {
                var m = b.ABCTeamMatch;

                if (ReferenceEquals(m, null))
                    continue;

                //--- make sure we aren't missing an A,B, or C...e.g. the 8/6 version when we only had 2 competitors fence for the 3rd position
                if (abc == 'A' && m.NotFencedA) continue;
                if (abc == 'B' && m.NotFencedB) continue;
                if (abc == 'C' && m.NotFencedC) continue;

                EventFencer abcComp;

                // c is compared with Team1 by reference, and any other case is read as Team2's
                // side of the match.
                if (ReferenceEquals(m.Team1, c))
                {
                    if (abc == 'A')
                        abcComp = m.Fencer1A;
                    else if (abc == 'B')
                        abcComp = m.Fencer1B;
                    else
                        abcComp = m.Fencer1C;
                }
                else
                {
                    if (abc == 'A')
                        abcComp = m.Fencer2A;
                    else if (abc == 'B')
                        abcComp = m.Fencer2B;
                    else
                        abcComp = m.Fencer2C;
                }

                //--- ok, this is the first time we've seen this fencer, so set them up to collect the info from
                //--- the following bouts
                if (ReferenceEquals(ret, null))
                {
                    // The first fencer seen for the slot becomes the candidate, and each later
                    // match must show that same object.
                    ret = abcComp;
                    continue;
                }

                //--- if we already have a fencer and we see someone else's results coming up, abort...the way the data it's setup
                //--- it's impossible to do a single person after the fact since they could only do 2 bouts since A meant 2 bouts or 
                //--- they could do 1 bout as the C since C is only 1 bout max. So the round robin code doesn't support an information only
                //--- single fencer version yet.
                //--- We do support single person tracking of this year-type of info via the ABCNotFencedBouts property on hte top-level Competitor object
                if (!ReferenceEquals(ret, abcComp))
                    return null;
            }

            return ret;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Searches all the bouts, checking each to see if the fencer participated in it. We also collect the victories, touches scored, and touches received.
        /// The boutsFenced is messed up by ABC so we have to increment it by 1 or another happens, per bout we find the fencer in
        /// </summary>
        private ABCFencerPoolResult GetABCFencerPoolResult(List<PoolBout> bouts, EventFencer fen)
        {
            // The entry is labelled with the fencer's parent competitor's ToString text.
            var ret = new ABCFencerPoolResult(this, fen.Fencer, fen.ParentCompetitor.ToString());

            // The else-if chain stops at the first slot where the fencer is found, so each match
            // adds at most one leg's totals for this fencer.
            foreach (var b in bouts)
            {
                var m = b.ABCTeamMatch;

                if (ReferenceEquals(m, null))
                    continue;

                //--- first check the A, which is the simplest given the data structure
                if (!m.NotFencedA && ReferenceEquals(m.Fencer1A, fen))
                {
                    // In each slot the fencer's own side gives victories and touches scored, and
                    // the other side gives touches received. Legs with 0 to 0 scores still count
                    // here, unlike in the position overload.
                    if (m.Score1A.Victory)
                        ret.Victories++;

                    ret.TouchesScored += m.Score1A.Score;
                    ret.TouchesReceived += m.Score2A.Score;
                }
                else if (!m.NotFencedA && ReferenceEquals(m.Fencer2A, fen))
                {
                    if (m.Score2A.Victory)
                        ret.Victories++;

                    ret.TouchesScored += m.Score2A.Score;
                    ret.TouchesReceived += m.Score1A.Score;
                }

                //--- then check the B
                else if (!m.NotFencedB && ReferenceEquals(m.Fencer1B, fen))
                {
                    if (m.Score1B.Victory)
                        ret.Victories++;

                    ret.TouchesScored += m.Score1B.Score;
                    ret.TouchesReceived += m.Score2B.Score;
                }
                else if (!m.NotFencedB && ReferenceEquals(m.Fencer2B, fen))
                {
                    if (m.Score2B.Victory)
                        ret.Victories++;

                    ret.TouchesScored += m.Score2B.Score;
                    ret.TouchesReceived += m.Score1B.Score;
                }

                //--- finally check the C
                else if (!m.NotFencedC && ReferenceEquals(m.Fencer1C, fen))
                {
                    if (m.Score1C.Victory)
                        ret.Victories++;

                    ret.TouchesScored += m.Score1C.Score;
                    ret.TouchesReceived += m.Score2C.Score;
                }
                else if (!m.NotFencedC && ReferenceEquals(m.Fencer2C, fen))
                {
                    if (m.Score2C.Victory)
                        ret.Victories++;

                    ret.TouchesScored += m.Score2C.Score;
                    ret.TouchesReceived += m.Score1C.Score;
                }
                else
                    continue;

                // BoutsFenced goes up once for every match in which the fencer appeared in a
                // fenced position.
                ++ret.BoutsFenced;
            }

            return ret;
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// Searches all the bouts for A, B or C, checking each to see if the fencer participated in it as the designated position. 
        /// </summary>
        private ABCFencerPoolResult GetABCFencerPoolResult(List<PoolBout> bouts, EventFencer fen, char pos)
        {
            // Only the requested slot is examined. A pos other than 'A', 'B' or 'C' matches
            // nothing, so null is returned.
            var ret = new ABCFencerPoolResult(this, fen.Fencer, fen.ParentCompetitor.ToString());

            foreach (var b in bouts)
            {
                var m = b.ABCTeamMatch;

                if (ReferenceEquals(m, null))
                    continue;

                if (pos == 'A')
                {
                    // Team seat 1 or 2 is found by reference, and a leg marked not fenced is
                    // ignored even if the fencer is listed in it.
                    if (!m.NotFencedA && ReferenceEquals(m.Fencer1A, fen))
                    {
                        //--- if neither fencer was actually scored, they must not give a number for the A bout, so don'r treat it as a bona fide bout (which would
                        //--- be a mistake)
                        if (m.Score1A.Score != 0 || m.Score2A.Score != 0)
                        {
                            if (m.Score1A.Victory)
                                ret.Victories++;

                            ret.TouchesScored += m.Score1A.Score;
                            ret.TouchesReceived += m.Score2A.Score;
                            ret.BoutsFenced++;
                        }
                    }
                    else if (!m.NotFencedA && ReferenceEquals(m.Fencer2A, fen))
                    {
                        // Both scores at zero is read as no bout entered, so such a leg adds
                        // nothing to BoutsFenced, victories or touches.
                        if (m.Score1A.Score != 0 || m.Score2A.Score != 0)
                        {
                            if (m.Score2A.Victory)
                                ret.Victories++;

                            ret.TouchesScored += m.Score2A.Score;
                            ret.TouchesReceived += m.Score1A.Score;
                            ret.BoutsFenced++;
                        }
                    }
                }
                else if (pos == 'B')
                {
                    if (!m.NotFencedB && ReferenceEquals(m.Fencer1B, fen))
                    {
                        if (m.Score1B.Score != 0 || m.Score2B.Score != 0)
                        {
                            if (m.Score1B.Victory)
                                ret.Victories++;

                            ret.TouchesScored += m.Score1B.Score;
                            ret.TouchesReceived += m.Score2B.Score;
                            ret.BoutsFenced++;
                        }
                    }
                    else if (!m.NotFencedB && ReferenceEquals(m.Fencer2B, fen))
                    {
                        if (m.Score1B.Score != 0 || m.Score2B.Score != 0)
                        {
                            if (m.Score2B.Victory)
                                ret.Victories++;

                            ret.TouchesScored += m.Score2B.Score;
                            ret.TouchesReceived += m.Score1B.Score;
                            ret.BoutsFenced++;
                        }
                    }
                }
                else if (pos == 'C')
                {
                    if (!m.NotFencedC && ReferenceEquals(m.Fencer1C, fen))
                    {
                        if (m.Score1C.Score != 0 || m.Score2C.Score != 0)
                        {
                            if (m.Score1C.Victory)
                                ret.Victories++;

                            ret.TouchesScored += m.Score1C.Score;
                            ret.TouchesReceived += m.Score2C.Score;
                            ret.BoutsFenced++;
                        }
                    }
                    else if (!m.NotFencedC && ReferenceEquals(m.Fencer2C, fen))
                    {
                        if (m.Score1C.Score != 0 || m.Score2C.Score != 0)
                        {
                            if (m.Score2C.Victory)
                                ret.Victories++;

                            ret.TouchesScored += m.Score2C.Score;
                            ret.TouchesReceived += m.Score1C.Score;
                            ret.BoutsFenced++;
                        }
                    }
                }

            }

            // A fencer with no counted leg in this slot gives null, which callers use to try the
            // next slot or to skip the fencer.
            if (ret.BoutsFenced == 0)
                return null;

            return ret;
        }

        #region Referees
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual Referee Referee1
        {
            get { return m_referee1; }
            // Assigning the same referee object again records nothing, and null clears the slot.
            set { if (!ReferenceEquals(m_referee1, value)) { m_referee1 = value; RecordChange(); } }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual Referee Referee2
        {
            get { return m_referee2; }
            set { if (!ReferenceEquals(m_referee2, value)) { m_referee2 = value; RecordChange(); } }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        public virtual List<Referee> AllReferees
        {
            get
            {
                // A new list is built on each read, with Referee1 before Referee2 and empty slots
                // left out, so it holds 0, 1 or 2 entries.
                var ret = new List<Referee>();
                if (!ReferenceEquals(m_referee1, null))
                    ret.Add(m_referee1);

                if (!ReferenceEquals(m_referee2, null))
                    ret.Add(m_referee2);

                return ret;
            }
        }
        #endregion

        //------------------------------------------------------------------------------------------------------------------------------
        public override DateTime LastChangeForSave
        {
            get
            {
                // The pool's save time is the latest of its own change time and every bout's, so a
                // change recorded only on a bout still makes the pool count as changed.
                var ret = base.LastChangeForSave;

                foreach (var b in m_bouts)
                {
                    var boutChange = b.LastChangeForSave;

                    if (boutChange > ret)
                        ret = boutChange;
                }

                return ret;
            }
        }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// This version is used by loadedit to figure out what to do...e.g. whether to reset the grid or toss up a warning because they have the pool
        /// open and we are about to update it.
        /// </summary>
        public virtual int PoolCompVersion { get { return m_poolCompVersion; } }
        //------------------------------------------------------------------------------------------------------------------------------
        /// <summary>
        /// As opposed to the comp version where we can know we have to reset the grid, in this case, we sometimes need to warn them if
        /// they've started filling in the scores, but since they won't be updating the total number of bouts, we can requery for them and update the grids
        /// </summary>
        public virtual int BoutVersion { get { return m_boutVersion; } }





    } // class PoolData
} // namespace ValneTix.Model.Core
