// Plain stand-in for the third-party editor API (namespace ActiproSoftware.SyntaxEditor), written from
// the project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// The semantic parse service. Parse runs the request's processor at once (Process fills
// request.SemanticParseData from the text snapshot taken with the request), then stores the result on the
// target document, which underlines its syntax errors when the language's ErrorDisplayEnabled is true, then
// calls the language's OnDocumentSemanticParseDataChanged and its automatic outlining. Those last steps
// touch live tokens and the editor, so they run on the thread of the control showing the document
// (Document.Owner) when one is set, and as a plain call otherwise.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ActiproSoftware.SyntaxEditor
{
    /// <summary>A semantic parse result, with the syntax errors the parse found.</summary>
    public interface ISemanticParseData
    {
        List<SyntaxError> SyntaxErrors { get; }
    }

    /// <summary>
    /// A syntax error found by the parser: what was wrong and where.
    /// </summary>
    public class SyntaxError
    {
        private readonly TextRange textRange;
        private readonly string message;

        public SyntaxError(TextRange textRange, string message)
        {
            this.textRange = textRange;
            this.message = message;
        }

        public TextRange TextRange { get => textRange; }
        public string Message { get => message; }

        public override string ToString()
        {
            return string.Format("({0}-{1}) {2}", textRange.StartOffset, textRange.LastOffset, message);
        }
    }

    public interface ISemanticParserServiceProcessor
    {
        void Process(SemanticParserServiceRequest request);
    }

    [Flags]
    public enum SemanticParseFlags
    {
        None = 0
    }

    public class SemanticParserServiceRequest
    {
        public SemanticParserServiceRequest(int priority, Document document, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParserServiceProcessor processor, object target)
        {
            Document = document;
            ParseTextRange = parseTextRange;
            Processor = processor;
            Target = target;
            TextBufferReader = new TextBufferReader(document.Text);
            Key = GetParseHashKey(document, target);
        }

        internal Document Document { get; private set; }
        internal TextRange ParseTextRange { get; private set; }
        internal ISemanticParserServiceProcessor Processor { get; private set; }
        internal object Target { get; private set; }
        internal string Key { get; private set; }

        /// <summary>Reader over the document text as it was when the request was made.</summary>
        public TextBufferReader TextBufferReader { get; private set; }
        /// <summary>File name of the document; documents here are never bound to a file, so null.</summary>
        public string Filename { get; private set; }
        /// <summary>Result slot, set by the processor.</summary>
        public ISemanticParseData SemanticParseData { get; set; }

        /// <summary>Key identifying the requests for one document and target.</summary>
        public static string GetParseHashKey(Document document, object target)
        {
            return "SemanticParse:" + RuntimeHelpers.GetHashCode(document) + ":" + RuntimeHelpers.GetHashCode(target);
        }
    }

    public static class SemanticParserService
    {
        private static readonly Dictionary<string, int> running = new Dictionary<string, int>();

        /// <summary>True while a request with this key is being processed.</summary>
        public static bool HasPendingRequest(string key)
        {
            lock (running)
                return running.ContainsKey(key);
        }

        public static void Parse(SemanticParserServiceRequest request)
        {
            lock (running)
            {
                int count;
                running.TryGetValue(request.Key, out count);
                running[request.Key] = count + 1;
            }
            try
            {
                request.Processor.Process(request);
            }
            finally
            {
                lock (running)
                {
                    if (--running[request.Key] == 0)
                        running.Remove(request.Key);
                }
            }

            Document target = request.Target as Document ?? request.Document;
            Action apply = () => target.ApplySemanticParseData(request.SemanticParseData, request.ParseTextRange);
            Control owner = target.Owner;
            if (owner != null && owner.InvokeRequired)
                owner.Invoke(apply);
            else
                apply();
        }
    }
}
