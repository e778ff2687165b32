// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// Span indicators (coloured or underlined ranges) and line indicators (bookmarks), kept as data. The
// editor control paints them into its text: a span indicator's colours over its range, a bookmark as a
// background colour over its line. Ranges follow later edits (see Shift). The syntax errors of a parse
// result are squiggles, span indicators of a layer of their own.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A range marker held by a SpanIndicatorLayer.</summary>
    public abstract class SpanIndicator
    {
        internal SpanIndicator() { }

        internal SpanIndicatorLayer Layer { get; set; }
        internal int StartOffset { get; set; }
        internal int EndOffset { get; set; }

        /// <summary>Colours painted over the range; Color.Empty keeps the colour beneath.</summary>
        internal abstract Color PaintBackColor { get; }
        internal abstract Color PaintForeColor { get; }
        internal virtual bool PaintUnderline { get { return false; } }
        /// <summary>Colour of a wavy line drawn under the range; Color.Empty draws none.</summary>
        internal virtual Color PaintSquiggleColor { get { return Color.Empty; } }

        internal void OnChanged()
        {
            if (Layer != null)
                Layer.OnChanged();
        }
    }

    /// <summary>Paints its range with a back and a fore colour.</summary>
    public class CustomSpanIndicator : SpanIndicator
    {
        private Color backColor;
        private Color foreColor;

        public CustomSpanIndicator(Color backColor, Color foreColor)
        {
            this.backColor = backColor;
            this.foreColor = foreColor;
        }

        public Color BackColor
        {
            get { return backColor; }
            set { backColor = value; OnChanged(); }
        }

        public Color ForeColor
        {
            get { return foreColor; }
            set { foreColor = value; OnChanged(); }
        }

        internal override Color PaintBackColor { get { return backColor; } }
        internal override Color PaintForeColor { get { return foreColor; } }
    }

    /// <summary>Marks the range of a smart tag: underlined, in the marker colour.</summary>
    public class SmartTagSpanIndicator : SpanIndicator
    {
        private readonly Color color;

        // The tag is kept by IntelliPromptSmartTag.Add, which is given both.
        public SmartTagSpanIndicator(SmartTag smartTag, Color color)
        {
            this.color = color;
        }

        internal override Color PaintBackColor { get { return Color.Empty; } }
        internal override Color PaintForeColor { get { return color; } }
        internal override bool PaintUnderline { get { return true; } }
    }

    /// <summary>Draws a red squiggle under a syntax error of the last parse; its message is the tip over it.</summary>
    internal class SyntaxErrorSpanIndicator : SpanIndicator
    {
        /// <summary>The layer Document.ApplySemanticParseData fills anew from each parse result.</summary>
        internal const string LayerKey = "SyntaxErrorLayer";

        internal SyntaxErrorSpanIndicator(string message)
        {
            Message = message;
        }

        internal string Message { get; private set; }

        internal override Color PaintBackColor { get { return Color.Empty; } }
        internal override Color PaintForeColor { get { return Color.Empty; } }
        internal override Color PaintSquiggleColor { get { return Color.Red; } }
    }

    /// <summary>A named set of span indicators; higher DisplayPriority paints over lower.</summary>
    public class SpanIndicatorLayer : IEnumerable
    {
        private readonly List<SpanIndicator> indicators = new List<SpanIndicator>();

        public SpanIndicatorLayer(string key, int displayPriority)
        {
            Key = key;
            DisplayPriority = displayPriority;
        }

        internal string Key { get; private set; }
        internal int DisplayPriority { get; private set; }
        internal SpanIndicatorLayerCollection Owner { get; set; }

        public void Add(SpanIndicator indicator, TextRange textRange)
        {
            indicator.Layer = this;
            indicator.StartOffset = textRange.FirstOffset;
            indicator.EndOffset = textRange.LastOffset;
            indicators.Add(indicator);
            OnChanged();
        }

        public void Clear()
        {
            if (indicators.Count == 0)
                return;
            indicators.Clear();
            OnChanged();
        }

        internal void Remove(SpanIndicator indicator)
        {
            if (indicators.Remove(indicator))
                OnChanged();
        }

        /// <summary>True when an indicator of the layer shares a character with textRange.</summary>
        public bool OverlapsWith(TextRange textRange)
        {
            return indicators.Exists(i => i.StartOffset < textRange.LastOffset && textRange.FirstOffset < i.EndOffset);
        }

        public IEnumerator GetEnumerator()
        {
            return indicators.ToArray().GetEnumerator();
        }

        internal List<SpanIndicator> Indicators { get { return indicators; } }

        internal void OnChanged()
        {
            if (Owner != null)
                Owner.OnChanged();
        }
    }

    /// <summary>The span indicator layers of a document, by key; a missing key gives null.</summary>
    public class SpanIndicatorLayerCollection
    {
        private readonly List<SpanIndicatorLayer> layers = new List<SpanIndicatorLayer>();

        internal SpanIndicatorLayerCollection() { }

        /// <summary>Raised when an indicator is added, removed or recoloured.</summary>
        internal event EventHandler Changed;

        public SpanIndicatorLayer this[string key]
        {
            get { return layers.Find(l => l.Key == key); }
        }

        public void Add(SpanIndicatorLayer layer)
        {
            layer.Owner = this;
            layers.Add(layer);
            OnChanged();
        }

        /// <summary>The layers, lowest display priority first.</summary>
        internal List<SpanIndicatorLayer> ByPriority()
        {
            List<SpanIndicatorLayer> sorted = new List<SpanIndicatorLayer>(layers);
            sorted.Sort((a, b) => a.DisplayPriority.CompareTo(b.DisplayPriority));
            return sorted;
        }

        /// <summary>Moves the ranges after an edit that replaced oldLength characters at start with newLength.</summary>
        internal void Shift(int start, int oldLength, int newLength)
        {
            foreach (SpanIndicatorLayer layer in layers)
            {
                foreach (SpanIndicator i in layer.Indicators)
                {
                    i.StartOffset = ShiftOffset(i.StartOffset, start, oldLength, newLength);
                    i.EndOffset = ShiftOffset(i.EndOffset, start, oldLength, newLength);
                }
                layer.Indicators.RemoveAll(i => i.EndOffset <= i.StartOffset);
            }
        }

        internal static int ShiftOffset(int offset, int start, int oldLength, int newLength)
        {
            if (offset >= start + oldLength)
                return offset + newLength - oldLength;
            return offset > start ? start + newLength : offset;
        }

        internal void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
    }

    /// <summary>A marker attached to a document line.</summary>
    public abstract class LineIndicator
    {
        internal LineIndicator(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }
        internal int LineIndex { get; set; }
    }

    /// <summary>A bookmark on a line.</summary>
    public class BookmarkLineIndicator : LineIndicator
    {
        public BookmarkLineIndicator() : base(DefaultName) { }

        /// <summary>The name all bookmarks share.</summary>
        public static string DefaultName { get { return "Bookmark"; } }
    }

    /// <summary>
    /// Line indicators of a document; a line's collection is a view of the document's one that sees only
    /// that line's indicators.
    /// </summary>
    public class LineIndicatorCollection
    {
        private readonly List<LineIndicator> items;
        private readonly LineIndicatorCollection owner;
        private readonly int lineIndex = -1;

        internal LineIndicatorCollection()
        {
            items = new List<LineIndicator>();
        }

        internal LineIndicatorCollection(LineIndicatorCollection documentIndicators, int lineIndex)
        {
            owner = documentIndicators;
            items = documentIndicators.items;
            this.lineIndex = lineIndex;
        }

        /// <summary>Raised (on the document's collection) when indicators are added or removed.</summary>
        internal event EventHandler Changed;

        private bool Sees(LineIndicator indicator, string key)
        {
            return indicator.Name == key && (lineIndex < 0 || indicator.LineIndex == lineIndex);
        }

        public bool Contains(string key)
        {
            return items.Exists(i => Sees(i, key));
        }

        public void Add(LineIndicator indicator, int lineIndex)
        {
            indicator.LineIndex = lineIndex;
            items.Add(indicator);
            OnChanged();
        }

        public void Clear(string key)
        {
            if (items.RemoveAll(i => Sees(i, key)) > 0)
                OnChanged();
        }

        /// <summary>Sorted distinct indexes of the lines holding an indicator with key.</summary>
        internal List<int> LinesWith(string key)
        {
            List<int> lines = new List<int>();
            foreach (LineIndicator i in items)
                if (Sees(i, key) && !lines.Contains(i.LineIndex))
                    lines.Add(i.LineIndex);
            lines.Sort();
            return lines;
        }

        internal List<LineIndicator> Items { get { return items; } }

        /// <summary>Follows an edit at line that removed removedLines line breaks and added addedLines.</summary>
        internal void ShiftLines(int line, int removedLines, int addedLines)
        {
            foreach (LineIndicator i in items)
            {
                if (i.LineIndex > line + removedLines)
                    i.LineIndex += addedLines - removedLines;
                else if (i.LineIndex > line)
                    i.LineIndex = line;
            }
        }

        private void OnChanged()
        {
            LineIndicatorCollection root = owner ?? this;
            if (root.Changed != null)
                root.Changed(root, EventArgs.Empty);
        }
    }
}
