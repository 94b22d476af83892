/*
 * Keeps one club's placings in foil, epee and saber and compares two clubs' results. Each place
 * starts at 10000, so a weapon never set counts as a very poor finish. TotalPlace adds the three
 * places. GetBestFinish returns the n-th lowest place from a sorted list. IsEqualTo calls two
 * clubs level only when their totals and all three sorted places match.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core {
    public class ABCOverallOrdinalPlaceResult {
        public ABCOverallOrdinalPlaceResult(FencingClub club)
        {
            Club = club;
            FoilPlace = 10000;
            EpeePlace = 10000;
            SaberPlace = 10000;
        }

        public FencingClub Club { get; private set; }
        public int FoilPlace { get; set; }
        public int EpeePlace { get; set; }
        public int SaberPlace { get; set; }
        public Seed FinalPlace { get; set; }
        public int TotalPlace {
            get { return FoilPlace + EpeePlace + SaberPlace;  }
        }

        public int GetBestFinish(int finishNum)
        {
            // The sorted list is built on the first call and then reused on later calls.
            if(m_finishes == null) {
                m_finishes = new List<int>();
                m_finishes.Add(FoilPlace);
                m_finishes.Add(EpeePlace);
                m_finishes.Add(SaberPlace);
                m_finishes.Sort();
            }
            // finishNum is 1-based: places 3, 1 and 10000 sort to 1, 3, 10000, so finishNum 2
            // returns 3; a finishNum above 3 leaves nothing and First throws.
            return m_finishes.Skip(finishNum - 1).First();
        }
        public bool IsEqualTo(ABCOverallOrdinalPlaceResult other)
        {
            if( TotalPlace != other.TotalPlace ) {
                return false;
            }
            for(int i = 0;i < 3;i++) {
                if( GetBestFinish(i + 1) != other.GetBestFinish(i + 1) ) {
                    return false;
                }
            }
            return true;
        }
        private List<int> m_finishes;
    }
}
