// TEMPORARY (branch waforms): minimal declarations of types the dialogs branch writes now
// (AutoFillConfigFrm's AutoFillEventArgs, ReplaceFrm's ReplaceEventArgs, InputAutoFillParam), so that
// Delegates.cs and EventArgs.cs compile here. The lead replaces them with the real ones at merge.
namespace BELMETRO.UI
{
    public class AutoFillEventArgs : System.EventArgs
    {
    }

    public class ReplaceEventArgs : System.EventArgs
    {
    }
}

namespace BELMETRO.UI.Project
{
    public class InputAutoFillParam
    {
        public class AutoFillParams
        {
        }
    }
}
