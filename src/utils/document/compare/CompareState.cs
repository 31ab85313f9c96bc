using System.Collections.Generic;

namespace ixmeren.utils.document.compare
{
    /// <summary>
    /// The best match found so far for one target position: its source start and length.
    /// Length is a DocumentCompareType value while no match is known.
    /// </summary>
    internal class CompareState
    {
        internal int Index1st { get; private set; }
        internal int Length { get; private set; }

        internal DocumentCompareType Type
        {
            get { return (Length > 0) ? DocumentCompareType.Find : (DocumentCompareType)Length; }
        }

        internal CompareState()
        {
            SetUnknown();
        }

        internal void SetMatch(int index, int length)
        {
            Index1st = index;
            Length = length;
        }

        internal void SetNoMatch()
        {
            Index1st = -1;
            Length = (int)DocumentCompareType.NotFind;
        }

        private void SetUnknown()
        {
            Index1st = -1;
            Length = (int)DocumentCompareType.Unknown;
        }

        /// <summary>
        /// A cached match stays only while it lies inside s1st..send and is no longer than remain;
        /// otherwise the state goes back to Unknown. A cached NotFind stays, since the ranges
        /// searched later lie inside the one that found nothing. Returns whether the state is known.
        /// </summary>
        internal bool HasValidLength(int s1st, int send, int remain)
        {
            if (Length > 0)
            {
                if (remain < Length || Index1st < s1st || Index1st + Length - 1 > send)
                {
                    SetUnknown();
                }
            }
            return Type != DocumentCompareType.Unknown;
        }
    }

    /// <summary>
    /// One CompareState per target position.
    /// </summary>
    internal class CompareStateList
    {
        private List<CompareState> _states;

        internal CompareStateList(int count)
        {
            _states = new List<CompareState>(count);
            for (int i = 0; i < count; i++)
            {
                _states.Add(new CompareState());
            }
        }

        internal CompareState GetIndex(int index)
        {
            return _states[index];
        }
    }
}
