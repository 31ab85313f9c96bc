using System.Windows.Forms;

namespace ixmeren.utils.document.compare
{
    /// <summary>
    /// Kinds of run reported by CompareProcessor: an Add has no source index and a Remove has no
    /// target index.
    /// </summary>
    public enum CompareResultStatus
    {
        NoChange, 
        Change, 
        Add, 
        Remove,
    }
}
