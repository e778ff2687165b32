namespace SmartSTEditor.STLanguage.ExternalEntities
{
    /// <summary>
    /// Indices into SyntaxEditor.ReflectionImageList for the member-list items.
    /// </summary>
    public class STMemberListImage
    {
        public const int Keyword = 0;
        public const int Function = 1;
        public const int LocalVariable = 2;
        public const int GlobalVariable = 3;
        public const int Member = 4;
    }
}
