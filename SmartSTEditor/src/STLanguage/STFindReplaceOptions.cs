using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage
{
    /// <summary>
    /// The find options of one editor control, shared by the find/replace dialog and FindNext, so
    /// that they persist from one search to the next.
    /// </summary>
    public class STFindReplaceOptions : FindReplaceOptions
    {
        public STFindReplaceOptions()
        {
            // FindNext reads FindText.Length before anything has been searched for.
            FindText = "";
        }
    }
}
