// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// Event data of the editor control and of document modifications.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A character that was just inserted by typing.</summary>
    public class KeyTypedEventArgs : EventArgs
    {
        internal KeyTypedEventArgs(char keyChar)
        {
            KeyChar = keyChar;
        }

        public char KeyChar { get; private set; }
    }

    /// <summary>A key about to be processed; Cancel stops the editor's default handling.</summary>
    public class KeyTypingEventArgs : CancelEventArgs
    {
        internal KeyTypingEventArgs(Keys keyData)
        {
            KeyData = keyData;
        }

        public Keys KeyData { get; private set; }
    }

    /// <summary>A trigger that fired.</summary>
    public class TriggerEventArgs : EventArgs
    {
        internal TriggerEventArgs(Trigger trigger)
        {
            Trigger = trigger;
        }

        public Trigger Trigger { get; private set; }
    }

    /// <summary>Enter was pressed: IndentAmount (in columns) is the indentation the new line gets.</summary>
    public class SmartIndentEventArgs : EventArgs
    {
        internal SmartIndentEventArgs(int indentAmount)
        {
            IndentAmount = indentAmount;
        }

        public int IndentAmount { get; set; }
    }

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    /// <summary>The caret or the selection moved.</summary>
    public class SelectionEventArgs : EventArgs
    {
        internal SelectionEventArgs(Position displayCaretDocumentPosition, int displayCaretCharacterColumn)
        {
            DisplayCaretDocumentPosition = displayCaretDocumentPosition;
            DisplayCaretCharacterColumn = displayCaretCharacterColumn;
        }

        public Position DisplayCaretDocumentPosition { get; private set; }
        /// <summary>Column of the caret with tabs expanded to the document's tab size.</summary>
        public int DisplayCaretCharacterColumn { get; private set; }
    }

    public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);

    /// <summary>Text about to be pasted (DragEventArgs null) or dropped; a handler may change Text.</summary>
    public class PasteDragDropEventArgs : EventArgs
    {
        internal PasteDragDropEventArgs(IDataObject dataObject, DragEventArgs dragEventArgs, string text)
        {
            DataObject = dataObject;
            DragEventArgs = dragEventArgs;
            Text = text;
        }

        public IDataObject DataObject { get; private set; }
        public DragEventArgs DragEventArgs { get; private set; }
        public string Text { get; set; }
    }

    /// <summary>The mouse rests over the text; a handler sets ToolTipText (markup) to show a tip.</summary>
    public class EditorViewMouseEventArgs : EventArgs
    {
        internal EditorViewMouseEventArgs(HitTestResult hitTestResult)
        {
            HitTestResult = hitTestResult;
        }

        public HitTestResult HitTestResult { get; private set; }
        public string ToolTipText { get; set; }
    }

    /// <summary>A modification made to a document.</summary>
    public class DocumentModificationEventArgs : EventArgs
    {
        internal DocumentModificationEventArgs(DocumentModification modification)
        {
            Modification = modification;
        }

        public DocumentModification Modification { get; private set; }
    }
}
