using System;
using System.Globalization;
using System.Resources;

namespace SmartSTEditor.STLanguage
{
    /// <summary>
    /// The editor's strings (ResourceTools.resx), the trigger keys and the identifier characters.
    /// </summary>
    public static class ResourceTools
    {
        /// <summary>Key of the trigger on ':' that turns "name:" into "name := ".</summary>
        public const string TriggerNameColon = "ColonTrigger";

        /// <summary>Key of the trigger on the full-width space U+3000.</summary>
        public const string TriggerNameFullSpace = "FullSpaceTrigger";

        private static ResourceManager resourceManager;
        private static CultureInfo culture;
        private static string applicationTitle = "";

        /// <summary>
        /// Characters, besides letters and digits, that may be typed while the member list is open.
        /// </summary>
        public static char[] MemberListAllowedChars {
            get {
                return new char[] { '_' };
            }
        }

        /// <summary>
        /// The caption of the editor's message boxes and dialogs.
        /// </summary>
        public static string ApplicationTitle { get => applicationTitle; set => applicationTitle = value; }

        /// <summary>
        /// Loads the strings for the current UI culture.
        /// </summary>
        public static void InitializeResourceManager()
        {
            culture = CultureInfo.CurrentUICulture;
            resourceManager = new ResourceManager(typeof(ResourceTools).FullName, typeof(ResourceTools).Assembly);
        }

        /// <summary>
        /// Returns the string stored under key, or the key itself when there is none.
        /// </summary>
        public static string GetResourceString(string key)
        {
            if (resourceManager == null)
                InitializeResourceManager();
            return resourceManager.GetString(key, culture) ?? key;
        }

        /// <summary>
        /// True for a character of an identifier: a letter (any script), a digit or '_'.
        /// </summary>
        public static bool IsValidChar(char c)
        {
            return Char.IsLetterOrDigit(c) || c == '_';
        }
    }
}
