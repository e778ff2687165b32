using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.ExternalEntities
{
    /// <summary>
    /// A function: its name, return type, parameters and description (none of them null).
    /// </summary>
    public class FunctionDeclaration
    {
        private string name;
        private string returnType;
        private string description;
        private readonly List<Variable> parameters = new List<Variable>();

        public FunctionDeclaration(string name, string returnType, string description)
        {
            this.name = name;
            this.returnType = returnType ?? "";
            this.description = description ?? "";
        }

        public string Name { get => name; set => name = value; }
        public string ReturnType { get => returnType; set => returnType = value ?? ""; }
        public string Description { get => description; set => description = value ?? ""; }
        public List<Variable> Parameters { get => parameters; }
    }

    /// <summary>
    /// A function block or structure type declared by the host; its members are its parameters.
    /// </summary>
    public class FBStructDeclaration : FunctionDeclaration
    {
        private readonly bool isFBType;
        private string instanceName;

        /// <summary>
        /// The return type shown for a function block call is the type itself.
        /// </summary>
        public FBStructDeclaration(bool isFB, string name, string description)
            : base(name, name, description)
        {
            this.isFBType = isFB;
            this.instanceName = name;
        }

        /// <summary>
        /// True for a function block, false for a structure.
        /// </summary>
        public bool IsFBType { get => isFBType; }

        /// <summary>
        /// The instance name shown in parameter info, set before each show.
        /// </summary>
        public string InstanceName { get => instanceName; set => instanceName = value; }

        public void AddParameter(string type, string name, string description)
        {
            Parameters.Add(new FBStructMember(Name, name, type, description));
        }

        public void ResetParameters()
        {
            Parameters.Clear();
        }

        /// <summary>
        /// The member called name, or null.
        /// </summary>
        public FBStructMember GetParameterByName(string name)
        {
            foreach (Variable member in Parameters) {
                if (member.Name == name)
                    return member as FBStructMember;
            }
            return null;
        }

        /// <summary>
        /// One member-list item per member, tagged with the member.
        /// </summary>
        public IntelliPromptMemberListItem[] GetMemberArray()
        {
            IntelliPromptMemberListItem[] items = new IntelliPromptMemberListItem[Parameters.Count];
            for (int i = 0; i < items.Length; i++)
                items[i] = new IntelliPromptMemberListItem(Parameters[i].Name, STMemberListImage.Member, Parameters[i]);
            return items;
        }
    }
}
