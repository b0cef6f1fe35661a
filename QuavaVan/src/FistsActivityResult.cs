/*
 * Wraps one list of award QSOs with an optional subtitle, and counts the list's entries lazily
 * through ScoringQsoCount.
 */
using System.Collections.Generic;

namespace QuavaVan
{
    public class FistsActivityResult
    {
        public List<FistsAwardQso> QsoList;
        public string SubTitle;

        public FistsActivityResult(List<FistsAwardQso> qsoList, string subTitle)
        {
            QsoList = qsoList;
            SubTitle = subTitle;
        }

        public FistsActivityResult(List<FistsAwardQso> qsoList) : this(qsoList, string.Empty) { }

        /// <summary>
        /// -1 marks the count as not yet computed. Once computed, the count is cached, so later
        /// changes to QsoList are not reflected; while QsoList is null, the getter keeps returning
        /// -1.
        /// </summary>
        private int scoringQsoCount = -1;

        public int ScoringQsoCount
        {
            get
            {
                if ((scoringQsoCount == -1) && (QsoList != null))
                {
                    scoringQsoCount = 0;
                    foreach (FistsAwardQso qso in QsoList)
                        scoringQsoCount++;
                }
                return scoringQsoCount;
            }
        }
    }
}
