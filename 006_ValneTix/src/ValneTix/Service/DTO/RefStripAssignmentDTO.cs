/*
 * Flattens one referee's assignment into a single serializable record. The assignment can be a
 * whole pool, a pool bout or an elimination bout. Each constructor fills every field, using empty
 * strings or false where its source has no value. The class is also its own competitor visitor:
 * the bout constructors pass it to AcceptVisitor and use the returned string as the competitor's
 * short display name, which is the fencer's short name or the team name.
 */
using ValneTix.Model.Core;
using JetBrains.Annotations;
using System;
using System.Runtime.Serialization;

namespace ValneTix.Service.DTO;

[DataContract(Name = "RefereeStripAssignment", Namespace = "http://www.valnetix.com")]
public class RefStripAssignmentDTO : ICompetitorVisitor
{
    [DataMember] public string RefName { get; set; }

    [DataMember] public EventDTO Event { get; set; }

    [DataMember] public string StripNum { get; set; }

    /// <summary>
    /// Because EmitDefaultValue is false, a null StartTime is left out of the serialized output.
    /// </summary>
    [DataMember(EmitDefaultValue = false)] public DateTime? StartTime { get; set; }

    [DataMember] public int PoolNum { get; set; }

    [DataMember] public string TableName { get; set; }

    [DataMember] public string Comp1Name { get; set; }

    [DataMember] public string Comp2Name { get; set; }

    [DataMember] public bool Video { get; set; }

    [DataMember] public bool Assist { get; set; }

    [UsedImplicitly]
    public RefStripAssignmentDTO()
    {
    }

    /// <summary>
    /// A whole-pool assignment has no opponents, so the table and competitor names are empty
    /// strings and Video and Assist are false.
    /// </summary>
    public RefStripAssignmentDTO(Referee referee, PoolData pd)
    {
        RefName = PersonNameBuilder.BuildShort(referee.Person);
        Event = new EventDTO(pd.ParentRound.ParentEvent);
        StripNum = pd.StripNum;
        StartTime = pd.ScheduledTime;
        PoolNum = pd.PoolNum;
        TableName = "";
        Comp1Name = "";
        Comp2Name = "";
        Video = false;
        Assist = false;
    }

    public RefStripAssignmentDTO(Referee referee, PoolBout bout)
    {
        RefName = PersonNameBuilder.BuildShort(referee.Person);
        Event = new EventDTO(bout.ParentRound.ParentEvent);
        StripNum = bout.StripNum;
        StartTime = bout.StartTime;
        PoolNum = bout.Pool.PoolNum;
        TableName = "";
        Comp1Name = (string)bout.Competitor1.AcceptVisitor(this);
        Comp2Name = (string)bout.Competitor2.AcceptVisitor(this);
        Video = false;
        Assist = false;
    }

    public RefStripAssignmentDTO(Referee referee, EliminationBout bout)
    {
        RefName = PersonNameBuilder.BuildShort(referee.Person);
        Event = new EventDTO(bout.ParentRound.ParentEvent);
        StripNum = bout.StripNum;
        StartTime = bout.StartTime;
        // Elimination bouts have no pool, so PoolNum is 0 and TableName gives the bracket position
        // instead.
        PoolNum = 0;
        TableName = TreeTableNameBuilder.GetShortTableName(bout.ParentTable);
        // A bracket slot with no competitor yet shows as "???", so the null competitor is never
        // visited.
        Comp1Name = bout.Competitor1 == null ? "???" : (string)bout.Competitor1.AcceptVisitor(this);
        Comp2Name = bout.Competitor2 == null ? "???" : (string)bout.Competitor2.AcceptVisitor(this);
        // Video is true only in individual events, whose Referee2 slot holds the video referee.
        Video = bout.ParentRound.ParentEvent.Type == EventType.Individual && referee == bout.Referee2;
        Assist = referee == bout.Referee3 || referee == bout.Referee4;
    }

    public object VisitIndividual(Individual ind, params object[] args)
    {
        return PersonNameBuilder.BuildShort(ind.Fencer);
    }

    public object VisitTeam(Team t, params object[] args)
    {
        return t.Name;
    }
}
