/*
 * Builds the list of placings shown for a round. For a Results round it uses the event's
 * mixed-gender final results, including qualification text and any rating earned. For any other
 * round it uses the round's results so far, given as tuples of competitor, seed, optional
 * withdrawal reason and a skip flag. Hidden results and flagged tuples are left out. Guids are
 * written with format "N" in upper case: 32 hex digits with no hyphens.
 */
using ValneTix.Model.Core;
using System;
using System.Collections.Generic;

namespace ValneTix.Model.LiveResults
{
    public class HLRResultDTO : HLRBaseDTO
    {
        public HLRResultDTO(Round r, IAuthorityData authData)
            :base(HLR_DTOTypes.kResults, r.ParentEvent, null)
        {
            List<HLRResultData> results = new List<HLRResultData>();
            if(r.RoundType == RoundType.Results)
            {
                
                foreach(FinalResult fr in r.ParentEvent.GetFinalResults(GenderMix.Mixed))
                {
                    if(fr.Hide) continue;
                    HLRResultData resData = new HLRResultData()
                    {
                        Index = fr.FinalPlace.DidNotFinish ? 9999 : fr.FinalPlace.Value,
                        RoundGuid = r.Guid.ToString("N").ToUpper(),
                        CompetitorGuid = fr.Competitor.Guid.ToString("N").ToUpper(),
                        Place = fr.FinalPlace.ToString(),
                        Excluded = fr.BlackCarded,
                        QualifiedFor = fr.GetQualificationString(true),
                    };

                    // Check for rating change
                    if(r.ParentEvent.Type == EventType.Individual
                        && authData.WeaponRatingFactory != null
                        && fr.NewRating != null 
                        && fr.NewRating > fr.OldRating)
                    {
                        // A rating is reported as earned only for individual events with a rating
                        // factory, and only when the new rating is non-null and greater than the
                        // old one.
                        resData.RatingEarned = fr.NewRating.ToString();
                    }

                    results.Add(resData);
                }
            }
            else
            {
                foreach(Tuple<Competitor, Seed, WDXReason?, bool> seedInfo in r.GetResultsSoFar())
                {
                    // A true fourth tuple item drops the entry from the output.
                    if(seedInfo.Item4) continue;
                    HLRResultData resData = new HLRResultData()
                    {
                        Index = seedInfo.Item2.DidNotFinish ? 9999 : seedInfo.Item2.Value,
                        RoundGuid = r.Guid.ToString("N").ToUpper(),
                        CompetitorGuid = seedInfo.Item1.Guid.ToString("N").ToUpper(),
                        Place = seedInfo.Item2.ToString()
                    };
                    if(seedInfo.Item3.HasValue)
                    {
                        // Only an Exclude reason marks the entry as excluded; other withdrawal
                        // reasons leave Excluded false.
                        if(seedInfo.Item3.Value == WDXReason.Exclude)
                            resData.Excluded = true;
                    }
                    results.Add(resData);
                }
            }
            Results = results.ToArray();
        }

        public HLRResultData[] Results { get; }
    }

    public class HLRResultData
    {
        public string RoundGuid { get; set; }
        public string CompetitorGuid { get; set; }
        public int Index { get; set; }
        public string Place { get; set; }
        public bool Excluded { get; set; }
        public string RatingEarned { get; set; }
        public string QualifiedFor { get; set; }
    }
}
