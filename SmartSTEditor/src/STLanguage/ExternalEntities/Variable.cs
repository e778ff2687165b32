namespace SmartSTEditor.STLanguage.ExternalEntities
{
    /// <summary>
    /// A variable declared by the host: its name, type and description, local or global.
    /// </summary>
    public class Variable
    {
        private string name;
        private string type;
        private string description;
        private readonly bool localVariable;

        public Variable(string name, string type, string description, bool isLocal)
        {
            this.name = name;
            this.type = type ?? "";
            this.description = description ?? "";
            this.localVariable = isLocal;
        }

        public string Name { get => name; set => name = value; }
        public string Type { get => type; set => type = value ?? ""; }

        /// <summary>
        /// Never null: an absent description is "".
        /// </summary>
        public string Description { get => description; set => description = value ?? ""; }
        public bool LocalVariable { get => localVariable; }
    }

    /// <summary>
    /// A member of a function block or a structure.
    /// </summary>
    public class FBStructMember : Variable
    {
        private readonly string parentTypeName;

        public FBStructMember(string parentTypeName, string name, string type, string description)
            : base(name, type, description, false)
        {
            this.parentTypeName = parentTypeName;
        }

        /// <summary>
        /// The name of the function block or structure declaring the member.
        /// </summary>
        public string ParentTypeName { get => parentTypeName; }
    }
}
