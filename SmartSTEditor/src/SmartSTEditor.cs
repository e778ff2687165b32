using System;
using System.Runtime.InteropServices;

namespace SmartSTEditor
{
    #region COM event delegates

    #region UpdateEditCommandsEventHandler Delegate

    /// <summary>
    /// The host reads and may change the mask through the reference; each bit is one edit command,
    /// e.g. CanUndo|CanCopy gives 1+16=17.
    /// </summary>
    public delegate void UpdateEditCommandsEventHandler(ref int enable);

    #endregion

    #region DisplayModifiedEventHandler Delegate

    /// <summary>
    /// Raised with no arguments; the host must query the editor itself to learn what changed.
    /// </summary>
    public delegate void DisplayModifiedEventHandler();

    #endregion

    #region SelectionChangedEventHandler Delegate

    /// <summary>
    /// Carries the line and character index of the selection, matching SelectionChangedCallback on
    /// the event interface.
    /// </summary>
    public delegate void SelectionChangedEventHandler(int line, int col);

    #endregion

    #region ScanUnknownIdentifierEventHandler Delegate

    /// <summary>
    /// Passes the identifier text that the scanner could not classify, so the host can resolve or
    /// report it.
    /// </summary>
    public delegate void ScanUnknownIdentifierEventHandler(string text);

    #endregion

    #region OpenHelpHandler Delegate

    /// <summary>
    /// Takes no arguments, so the host decides which help topic to show.
    /// </summary>
    public delegate void OpenHelpEventHandler();

    #endregion

    #region ShowFBInstanceEventHandler Delegate

    /// <summary>
    /// The name may belong to either an FB instance or a structure; the host must tell them apart.
    /// </summary>
    public delegate void ShowFBInstanceEventHandler(string name);

    #endregion

    #endregion

    #region COM interface definitions

    /// <summary>
    /// Represents the COM API exposed by the SmartSTEditor control.
    /// </summary>
    [Guid("E50EBAF4-8F79-4598-B590-18D3461C33F2")]
    public interface SmartSTEditorCom
    {
        #region Methods

        /// <summary>
        /// Perform an operation in the editor.
        /// </summary>
        /// <param name="type">The operation type to perform.</param>
        [DispId(1)]
        void PerformOp(OperationType type);

        /// <summary>
        /// Check if the operation can be undone.
        /// </summary>
        /// <returns>True if the operation can be undone.</returns>
        [DispId(2)]
        bool CanUndo();

        /// <summary>
        /// Check if the operation can be redone.
        /// </summary>
        /// <returns>True if the operation can be redone.</returns>
        [DispId(3)]
        bool CanRedo();
        #endregion

        #region Show Methods
        /// <summary>
        /// Set the program's keywords.
        /// </summary>
        /// <param name="keyWords">Set the program's keywords.</param>
        [DispId(4)]
        void SetKeywords(string keyWords);

        /// <summary>
        /// Set it readonly or not.
        /// </summary>
        /// <param name="readOnly">True if show by readonly mode.</param>
        [DispId(5)]
        void SetReadOnly(bool readOnly);

        /// <summary>
        /// Set the show text .
        /// </summary>
        /// <param name="str">The specified text.</param>
        [DispId(6)]
        void SetText(string str);

        /// <summary>
        /// Set keyword colour.
        /// </summary>
        /// <param name="group">The group id.</param>
        /// <param name="rgbColour">The colour setting.</param>
        [DispId(7)]
        void SetKeywordColour(Int16 group, int rgbColour);

        /// <summary>
        /// Set default colour.
        /// </summary>
        /// <param name="rgbColour">The colour setting.</param>
        [DispId(8)]
        void SetDefaultColour(int rgbColour);

        /// <summary>
        /// Set comment colour.
        /// </summary>
        /// <param name="rgbColour">The colour setting.</param>
        [DispId(9)]
        void SetCommentColour(int rgbColour);

        /// <summary>
        /// Set string literal colour.
        /// </summary>
        /// <param name="rgbColour">The colour setting.</param>
        [DispId(16)]
        void SetStringLiteralColour(int rgbColour);

        /// <summary>
        /// Sets the background colour.
        /// </summary>
        /// <param name="rgbColour">The colour setting.</param>
        [DispId(17)]
        void SetBackgroundColour(int rgbColour);

        /// <summary>
        /// Set highlight colour.
        /// </summary>
        /// <param name="crForegroundColour">The colour setting for foreground.</param>
        /// <param name="crBackgroundColour">The colour setting for background.</param>
        [DispId(18)]
        void SetHighlightColour(int crForegroundColour, int crBackgroundColour);

        /// <summary>
        /// Set readonly colour.
        /// </summary>
        /// <param name="rgbColour">The colour setting.</param>
        [DispId(19)]
        void SetReadOnlyColour(int rgbColour);

        /// <summary>
        /// Set display font.
        /// </summary>
        /// <param name="height">Height in logical units.</param>
        /// <param name="width">Average character width in logical units.</param>
        /// <param name="escapement">Angle, in tenths of degrees, between the escapement vector and the x-axis of the device.</param>
        /// <param name="orientation">Angle, in tenths of degrees, between each character's base line and the x-axis of the device.</param>
        /// <param name="weight">Specifies the stroke weight.</param>
        /// <param name="italic">Indicates whether an italic font is used.</param>
        /// <param name="underline">Indicates whether an underlined font is used.</param>
        /// <param name="strikeOut">Indicates whether a strikeout font is used.</param>
        /// <param name="charSet">Character set.</param>
        /// <param name="outPrecision">Output precision.</param>
        /// <param name="clipPrecision">Clipping precision.</param>
        /// <param name="quality">Output quality.</param>
        /// <param name="pitchAndFamily">Pitch and family.</param>
        /// <param name="faceName">A null-terminated string that specifies the typeface name of the font.</param>
        [DispId(20)]
        void SetFont(
            int height,
            int width,
            int escapement,
            int orientation,
            int weight,
            Int16 italic,
            Int16 underline,
            Int16 strikeOut,
            Int16 charSet,
            Int16 outPrecision,
            Int16 clipPrecision,
            Int16 quality,
            Int16 pitchAndFamily,
            string faceName);

        #endregion

        #region Interaction Methods

        /// <summary>
        /// Get the current text show.
        /// </summary>
        /// <returns>The current text show.</returns>
        [DispId(21)]
        string GetText();

        /// <summary>
        /// Set the parent window's title bar.
        /// </summary>
        /// <param name="title">The parent window's title bar.</param>
        [DispId(22)]
        void SetParentTitle(string title);

        /// <summary>
        /// Sets a new name for a local variable.
        /// </summary>
        /// <param name="oldName">Variable's old name.</param>
        /// <param name="newName">Variable's new name.</param>
        [DispId(23)]
        bool RenameVariable(string oldName, string newName);

        /// <summary>
        /// Refence variable in monitor program file.
        /// </summary>
        /// <param name="varName">Variable's name.</param>
        /// <returns>True if accomplished.</returns>
        [DispId(24)]
        bool ReferenceVariable(string varName);

        /// <summary>
        /// Highlight the line.
        /// </summary>
        /// <param name="nLine">The line to highlight.</param>
        [DispId(25)]
        void HighlightLine(long nLine);

        /// <summary>
        /// Unhighlight.
        /// </summary>
        [DispId(32)]
        void UnHighlight();

        /// <summary>
        /// Variable declaration editting.
        /// </summary>
        /// <param name="opType">0 is normal, 1 variable will be delete, 2 variable will be create, 3 variable will be revised.</param>
        /// <param name="oldName">Old name to be displayed.</param>
        /// <param name="newName">New name to be displayed.</param>
        /// <param name="type">Variable type to be displayed.</param>
        /// <param name="description">Description to be displayed.</param>
        /// <param name="isLocal">Is local or external variable.</param>
        [DispId(33)]
        void EditVariableDeclaration(
            int opType, //0 is normal, 1 variable will be delete, 2 variable will be create, 3 variable will be revised
            string oldName,
            string newName,
            string type,
            string description,
            bool isLocal);

        /// <summary>
        /// Structure or FB declaration editting.
        /// </summary>
        /// <param name="opType">0 is normal, 1 will be delete, 2 will be create, 3 will be revised.</param>
        /// <param name="oldName">Old name to be displayed.</param>
        /// <param name="newName">New name to be displayed.</param>
        /// <param name="description">Description to be displayed.</param>
        /// <param name="parameters">"[varname]:[vartype]" array for FB and "[varname]:[vartype]:[description]" array for structure.</param>
        /// <param name="isFB">Is FB or structure declarations.</param>
        [DispId(34)]
        void EditFBStructDeclaration(
            int opType, //0 is normal, 1 Structure/FB will be delete, 2 Structure/FB will be create, 3 Structure/FB will be revised
            string oldName,
            string newName,
            string description,
            string[] parameters, //for FB: [varname]:[vartype]; for Structure: [varname]:[vartype]:[varDescription]
            bool isFB);

        /// <summary>
        /// Close the InteliSense list.
        /// Used in dock window.
        /// </summary>
        [DispId(35)]
        void CloseIntellSenseList(bool causeByInactivate);

        /// <summary>
        /// Checks if the bookmarks can be navigated.
        /// </summary>
        /// <returns>True if the bookmarks can be navigated.</returns>
        [DispId(36)]
        bool CanNavigateBookmarks();

        /// <summary>
        /// Get the selected identifier name.
        /// </summary>
        /// <returns>The identifier name.</returns>
        [DispId(37)]
        string GetSelectedIdentifierName();

        /// <summary>
        /// Allow drop or not.
        /// </summary>
        [DispId(38)]
        void SetAllowDrop(bool allow);

        /// <summary>
        /// Start scroll to specific line.
        /// </summary>
        /// <param name="lineIndex">The line index to scollTo.</param>
        [DispId(39)]
        void StartLinePositionScroll(long lineIndex);

        /// <summary>
        /// Get first visible line index.
        /// </summary>
        /// <returns>The first visible line index.</returns>
        [DispId(40)]
        int GetFirstVisibleLine();

        /// <summary>
        /// Set splitter visible or not.
        /// </summary>
        /// <param name="visible">To be visible.</param>
        [DispId(41)]
        void SetSplitterVisible(bool visible);

        /// <summary>
        /// Check if we are editting something.
        /// </summary>
        /// <param name="onlyCheckEditor">For only editor.</param>
        [DispId(48)]
        bool IsInPlaceEdit(bool onlyCheckEditor);

        /// <summary>
        /// Find text in a line.
        /// </summary>
        /// <param name="lineIndex">The line index to find.</param>
        /// <param name="findText">The searched text.</param>
        /// <returns>True if successes.</returns>
        [DispId(49)]
        bool FindInLine(long lineIndex, string findText, bool onlyVarName);

        /// <summary>
        /// Replace text in a line.
        /// </summary>
        /// <param name="lineIndex">The line index to find.</param>
        /// <param name="findText">The searched text.</param>
        /// <param name="replaceText">The text to be replaced with.</param>
        /// <returns>True if successes.</returns>
        [DispId(50)]
        bool ReplaceInLine(long lineIndex, string findText, string replaceText);
        #endregion
    }

    /// <summary>
    /// Represents the COM events implemented by the SmartSTEditor control.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("28E8590C-F8E4-45dc-8990-27FF630BDA5F")]
    public interface SmartSTEditorComEventInterface
    {
        #region Methods

        /// <summary>
        /// Display modified notification callback.
        /// </summary>
        [DispId(1)]
        void DisplayModifiedCallback();

        /// <summary>
        /// Selection changed notification callback.
        /// </summary>
        /// <param name="line">The selection line index.</param>
        /// <param name="col">The selection char index.</param>
        [DispId(2)]
        void SelectionChangedCallback(int line, int col);

        /// <summary>
        /// Scan unknown identifier callback.
        /// </summary>
        /// <param name="text">The identifier name.</param>
        [DispId(3)]
        void ScanUnknownIdentifierCallback(string text);

        /// <summary>
        /// Update edit commands.
        /// </summary>
        /// <param name="enable">
        /// A mask to tell which commands are enabled.
        /// Relative value is as follows: 
        /// CanUndo // 1 
        /// CanRedo // 2 
        /// CanSelect // 4 
        /// CanFind // 8 
        /// CanCopy // 16 
        /// CanCut // 32 
        /// CanDelete // 64 
        /// CanPaste // 128 
        /// CanComment // 256 
        /// CanUnComment // 512 
        /// CanIndent // 1024 
        /// CanOutdent // 2048
        /// </param>
        [DispId(4)]
        void UpdateEditCommandsCallback(ref int enable);

        /// <summary>
        /// Open Help.
        /// </summary>
        [DispId(5)]
        void OpenHelpCallback();

        /// <summary>
        /// Show FB Instance or structure in parent window.
        /// </summary>
        /// <param name="name">Name of FB Instance or structure.</param>
        [DispId(6)]
        void ShowFBInstanceCallback(string name);

        /// <summary>
        /// Redraw Control.
        /// </summary>
        [DispId(7)]
        void RedrawCtrlCallback();
        #endregion

    }

    #endregion

    /// <summary>
    /// Edit Operation types.
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// The numeric values follow declaration order from 0 and pass through COM in PerformOp, so
        /// inserting or reordering members shifts every later value the host sends.
        /// </summary>
        Undo,               /// Undo.
        Redo,               /// Redo.
        Cut,                /// Cut.
        Copy,               /// Copy.
        Paste,              /// Paste.
        Delete,             /// Delete.
        SelectAll,          /// Select all.
        Goto,               /// Goto.
        /// <summary>
        /// Applies to the current selection, as do the other ...Sel members below.
        /// </summary>
        CommentSel,         /// CommentSel.
        UnCommentSel,       /// UnCommentSel.
        IndentSel,          /// IndentSel.
        OutdentSel,         /// OutdentSel.
        Find,               /// Find.
        FindNext,           /// FindNext.
        FindReplace,        /// FindReplace.
        SetFocus,           /// Set focus.
        /// <summary>
        /// The bookmark operations should be enabled only while CanNavigateBookmarks reports true.
        /// </summary>
        BookmarkToggle,     /// ToggleBookmark.
        BookmarkPrevious,   /// PreviousBookmark.
        BookmarkNext,       /// NextBookmark.
        BookmarkClear,      /// ClearBookmarks.
        /// <summary>
        /// Empties the undo and redo history, so CanUndo and CanRedo return false right afterwards.
        /// </summary>
        ClearUndoRedo,      /// Clear undo redo queue.
        /// <summary>
        /// Last member; append new operations after it so existing values stay the same.
        /// </summary>
        InsertCodeSnippet   /// Insert code snippet (IntelliPrompt).
    }
}
