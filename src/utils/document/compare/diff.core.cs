/*
 * Compares two sequences of comparable elements and reports runs of unchanged, changed, added and
 * removed elements. CompareProcessor's constructor runs the whole search: RecursiveRange picks the
 * longest run that matches in both ranges, stores it as a NoChange entry in _matches, and repeats
 * on the parts before and after it, caching search state per target index in _statuses.
 * CompareResults then sorts the matches by target index and fills each gap between them through
 * AddChanges, giving a list ordered by target position. Add entries index the target and Remove
 * entries the source.
 */
using System;
using System.Collections;

namespace ixmeren.utils.document.compare
{
    /// <summary>
    /// One run of the result: Add entries carry -1 as source index and Remove entries carry -1 as
    /// target index. CompareTo orders by target index only, which is what _matches.Sort uses.
    /// </summary>
    public class CompareResultBetween : IComparable
    {
        public int SourceIndex { get; private set; }
        public int TargetIndex { get; private set; }
        public int Length { get; private set; }
        public CompareResultStatus Status { get; private set; }

        protected CompareResultBetween(CompareResultStatus status, int targetIndex, int sourceIndex, int len)
        {
            TargetIndex = targetIndex;
            SourceIndex = sourceIndex;
            Length = len;
            Status = status;
        }

        public static CompareResultBetween SetNoChange(int target, int source, int len) { return new CompareResultBetween(CompareResultStatus.NoChange, target, source, len); }
        public static CompareResultBetween SetChange(int target, int source, int len) { return new CompareResultBetween(CompareResultStatus.Change, target, source, len); }
        public static CompareResultBetween SetAdd(int target, int len) { return new CompareResultBetween(CompareResultStatus.Add, target, -1, len); }
        public static CompareResultBetween SetRemove(int source, int len) { return new CompareResultBetween(CompareResultStatus.Remove, -1, source, len); }

        /// <summary>
        /// Lets CompareResults merge a directly following match into this one.
        /// </summary>
        public void AddLength(int len)
        {
            Length += len;
        }

        public override string ToString()
        {
            return string.Format("{0} (target: {1},source: {2}) {3}", Status.ToString(), TargetIndex, SourceIndex, Length);
        }

        public int CompareTo(object obj)
        {
            return TargetIndex.CompareTo(((CompareResultBetween)obj).TargetIndex);
        }
    }

    public class CompareProcessor
    {
        IDocumentCompare _source;
        IDocumentCompare _target;
        ArrayList _matches;
        CompareStateList _statuses;

        /// <summary>
        /// With an empty side no search runs and _statuses stays null; CompareResults handles those
        /// cases directly.
        /// </summary>
        public CompareProcessor(IDocumentCompare source, IDocumentCompare target)
        {
            _source = source;
            _target = target;
            _matches = new ArrayList();
            _statuses = null;

            int limitT = _target.Count(), limitS = _source.Count();
            if (limitT > 0 && limitS > 0)
            {
                // One state per target index, reused across the recursive calls.
                _statuses = new CompareStateList(limitT);
                RecursiveRange(0, limitT - 1, 0, limitS - 1);
            }
        }

        /// <summary>
        /// An empty target returns one Remove over the whole source, or nothing when both are
        /// empty, and an empty source returns one Add. Example: target A B C X D E against source A
        /// B C Y D E gives matches (0, 0, 3) and (4, 4, 2); the gap becomes Change(3, 3, 1), so the
        /// result is NoChange, Change, NoChange.
        /// </summary>
        public ArrayList CompareResults()
        {
            ArrayList rets = new ArrayList();

            int limitT = _target.Count(), limitS = _source.Count();
            if (limitT == 0)
            {
                if (limitS > 0)
                {
                    rets.Add(CompareResultBetween.SetRemove(0, limitS));
                }
                return rets;
            }
            if (limitS == 0)
            {
                rets.Add(CompareResultBetween.SetAdd(0, limitT));
                return rets;
            }

            _matches.Sort();
            int t1st = 0, s1st = 0;
            CompareResultBetween last = null;
            foreach (CompareResultBetween cr in _matches)
            {
                // AddChanges returns false when neither side has a gap, meaning this match
                // directly follows the previous one; its length is then added to the previous
                // match instead of adding a new entry.
                if (!AddChanges(rets, t1st, cr.TargetIndex, s1st, cr.SourceIndex) && last != null)
                {
                    last.AddLength(cr.Length);
                }
                else
                {
                    rets.Add(cr);
                }

                t1st = cr.TargetIndex + cr.Length;
                s1st = cr.SourceIndex + cr.Length;
                last = cr;
            }

            // Trailing gap after the last match, up to the end of both sides.
            AddChanges(rets, t1st, limitT, s1st, limitS);
            return rets;
        }

        /// <summary>
        /// Finds where in source s1st..send the longest run equal to the target from t1st begins.
        /// limit caps each try by what is left on both sides, and the scan stops once no later
        /// position could beat the current best. After each try, i also advances by the current
        /// best length. Example: with 4 target elements left and a source ending at 5, i = 4 gives
        /// limit min(4, 2) = 2.
        /// </summary>
        void MatchingSource(CompareState state, int t1st, int tend, int s1st, int send)
        {
            int maxlen = tend - t1st + 1, curlen = 0, index = -1;
            for (int i = s1st; i <= send; i++)
            {
                int limit = Math.Min(maxlen, send - i + 1);
                if (limit <= curlen)
                    break;

                int length = GetMatchesLength(t1st, i, limit);
                if (length > curlen)
                {
                    index = i;
                    curlen = length;
                }
                i += curlen;
            }
            if (index != -1)
            {
                state.SetMatch(index, curlen);
                return;
            }
            state.SetNoMatch();
        }

        /// <summary>
        /// Scans target indexes t1st..tend for the longest match into source s1st..send. It reuses
        /// each index's cached state unless HasValidLength rejects it for this range, and stops
        /// once the remaining target is no longer than the best found. Ties keep the earliest
        /// target index, since only a strictly longer length replaces the best. A range with no
        /// match records nothing, so CompareResults reports it as a gap.
        /// </summary>
        void RecursiveRange(int t1st, int tend, int s1st, int send)
        {
            int index = -1, maxlen = -1, remain = 0;
            CompareState state = null, putState = null;

            for (int i = t1st; i <= tend; i++)
            {
                remain = tend - i + 1;
                if (remain <= maxlen)
                    break;

                state = _statuses.GetIndex(i);
                if (!state.HasValidLength(s1st, send, remain))
                {
                    MatchingSource(state, i, tend, s1st, send);
                }

                if (((state.Type == DocumentCompareType.Find) && (state.Length > maxlen)))
                {
                    index = i;
                    maxlen = state.Length;
                    putState = state;
                }
            }

            if (index >= 0)
            {
                int s1i = putState.Index1st;
                _matches.Add(CompareResultBetween.SetNoChange(index, s1i, maxlen));

                // Recurses on the left part only when both sides have elements before the match.
                if ((t1st < index) && (s1st < s1i))
                {
                    RecursiveRange(t1st, index - 1, s1st, s1i - 1);
                }

                int t2i = index + maxlen, s2i = s1i + maxlen;

                // Recurses on the right part only when both sides have something after the match.
                if ((tend >= t2i) && (send >= s2i))
                {
                    RecursiveRange(t2i, tend, s2i, send);
                }
            }
        }

        /// <summary>
        /// Describes the gap of target tself..tnext-1 against source sself..snext-1: the
        /// overlapping length becomes Change and the surplus on the longer side becomes Add or
        /// Remove. Example: target 3..5 against source 3..3 gives Change(3, 3, 1) and Add(4, 2).
        /// Returns whether any entry was added.
        /// </summary>
        bool AddChanges(ArrayList report, int tself, int tnext, int sself, int snext)
        {
            bool bChanged = false;
            int tremain = tnext - tself, sremain = snext - sself, size = 0;

            if (tremain > 0)
            {
                if (sremain > 0)
                {
                    size = Math.Min(tremain, sremain);
                    report.Add(CompareResultBetween.SetChange(tself, sself, size));

                    if (tremain > sremain)
                    {
                        tself += size; tremain = tremain - sremain;
                        report.Add(CompareResultBetween.SetAdd(tself, tremain));
                    }
                    else if (sremain > tremain)
                    {
                        sself += size; sremain = sremain - tremain;
                        report.Add(CompareResultBetween.SetRemove(sself, sremain));
                    }
                }
                else
                {
                    report.Add(CompareResultBetween.SetAdd(tself, tremain));
                }
                bChanged = true;
            }
            else if (sremain > 0)
            {
                report.Add(CompareResultBetween.SetRemove(sself, sremain));
                bChanged = true;
            }
            return bChanged;
        }

        /// <summary>
        /// Counts equal elements from the two start positions, up to max, stopping at the first
        /// pair whose CompareTo is not zero.
        /// </summary>
        int GetMatchesLength(int targetIndex, int sourceIndex, int max)
        {
            int index = 0;
            for (; index < max; index++)
            {
                if (_target.GetIndex(targetIndex + index).CompareTo(
                        _source.GetIndex(sourceIndex + index)) != 0)
                {
                    break;
                }
            }
            return index;
        }
    }
}
