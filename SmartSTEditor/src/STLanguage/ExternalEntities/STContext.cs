using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.ExternalEntities
{
    /// <summary>
    /// The symbol table of one editor (kept in Document.Tag): the host's variables and its function
    /// block and structure types.
    /// </summary>
    public class STContext
    {
        private SyntaxEditor syntaxEditor;
        private bool reloadAll = true;
        private readonly Dictionary<string, IntelliPromptMemberListItem> variables = new Dictionary<string, IntelliPromptMemberListItem>();
        private readonly Dictionary<string, Variable> globalVariables = new Dictionary<string, Variable>();
        private readonly Dictionary<string, FBStructDeclaration> fbStructs = new Dictionary<string, FBStructDeclaration>();
        private readonly Dictionary<string, SmartTag> existingTag = new Dictionary<string, SmartTag>();

        public SyntaxEditor SyntaxEditor { get => syntaxEditor; set => syntaxEditor = value; }

        /// <summary>
        /// True while the general member list must be rebuilt; every change of the symbols sets it.
        /// </summary>
        public bool ReloadAll { get => reloadAll; set => reloadAll = value; }

        /// <summary>
        /// The variables by name, as member-list items tagged with the Variable. A local variable
        /// hides a global one of the same name.
        /// </summary>
        public Dictionary<string, IntelliPromptMemberListItem> Variables { get => variables; }
        public Dictionary<string, Variable> GlobalVariables { get => globalVariables; }
        public Dictionary<string, FBStructDeclaration> FbStructs { get => fbStructs; }

        /// <summary>
        /// The smart tags shown for unknown identifiers, by identifier.
        /// </summary>
        public Dictionary<string, SmartTag> ExistingTag { get => existingTag; }

        public FBStructDeclaration GetFBStructDeclaration(string name)
        {
            FBStructDeclaration declaration;
            return fbStructs.TryGetValue(name, out declaration) ? declaration : null;
        }

        public void AddFBStructDeclaration(FBStructDeclaration declaration)
        {
            fbStructs[declaration.Name] = declaration;
            reloadAll = true;
        }

        public void RemoveFBStructDeclaration(string name)
        {
            fbStructs.Remove(name);
            reloadAll = true;
        }

        /// <summary>
        /// A type was renamed: variables and members of type oldName get type newName.
        /// </summary>
        public void FBStructModified(string oldName, string newName)
        {
            List<Variable> all = new List<Variable>(globalVariables.Values);
            foreach (IntelliPromptMemberListItem item in variables.Values)
                all.Add((Variable)item.Tag);
            foreach (FBStructDeclaration declaration in fbStructs.Values)
                all.AddRange(declaration.Parameters);
            foreach (Variable variable in all) {
                if (variable.Type == oldName)
                    variable.Type = newName;
            }
            reloadAll = true;
        }

        public void AddVariable(Variable variable)
        {
            IntelliPromptMemberListItem item;
            if (!variable.LocalVariable) {
                globalVariables[variable.Name] = variable;
                // A local variable of the same name stays in front.
                if (variables.TryGetValue(variable.Name, out item) && ((Variable)item.Tag).LocalVariable)
                    return;
            }
            variables[variable.Name] = CreateItem(variable);
            reloadAll = true;
        }

        public void RemoveVariable(string name, bool isLocal)
        {
            IntelliPromptMemberListItem item;
            if (!isLocal)
                globalVariables.Remove(name);
            if (variables.TryGetValue(name, out item) && ((Variable)item.Tag).LocalVariable == isLocal) {
                variables.Remove(name);
                // A global variable hidden by the removed local one comes back.
                Variable global;
                if (isLocal && globalVariables.TryGetValue(name, out global))
                    variables[name] = CreateItem(global);
            }
            reloadAll = true;
        }

        /// <summary>
        /// The local or global variable called name, or null.
        /// </summary>
        public Variable GetVariable(string name, bool isLocal)
        {
            IntelliPromptMemberListItem item;
            Variable variable;
            if (!isLocal)
                return globalVariables.TryGetValue(name, out variable) ? variable : null;
            if (variables.TryGetValue(name, out item) && ((Variable)item.Tag).LocalVariable)
                return (Variable)item.Tag;
            return null;
        }

        /// <summary>
        /// Copies the changed description of a variable onto its member-list item.
        /// </summary>
        public void ResetVariableItemDescription(string name)
        {
            IntelliPromptMemberListItem item;
            if (variables.TryGetValue(name, out item))
                item.Description = ((Variable)item.Tag).Description;
            reloadAll = true;
        }

        private static IntelliPromptMemberListItem CreateItem(Variable variable)
        {
            IntelliPromptMemberListItem item = new IntelliPromptMemberListItem(variable.Name,
                variable.LocalVariable ? STMemberListImage.LocalVariable : STMemberListImage.GlobalVariable, variable);
            item.Description = variable.Description;
            return item;
        }
    }
}
