// Stands in for the Java classes android.content.Intent and android.net.Uri, as far as a share intent uses them.
using System.Collections.Generic;

namespace JavaStandIns
{
    internal class Intent
    {
        public static readonly string ACTION_SEND = "android.intent.action.SEND";
        public static readonly string EXTRA_STREAM = "android.intent.extra.STREAM";
        public static readonly string EXTRA_TEXT = "android.intent.extra.TEXT";
        public static readonly string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";

        private string pAction;
        private string pType;
        private readonly List<string> pExtras = new List<string>();

        public Intent setAction(string action) { pAction = action; return this; }
        public Intent setType(string type) { pType = type; return this; }
        /// <summary>
        /// Unlike Android, whose putExtra replaces an earlier extra of the same name, this stub
        /// keeps both entries as text.
        /// </summary>
        public Intent putExtra(string name, object value) { pExtras.Add(name + "=" + value); return this; }

        public override string ToString()
        {
            return "Intent { act=" + pAction + " typ=" + pType + " extras={" + string.Join(", ", pExtras) + "} }";
        }
    }

    internal class Uri
    {
        private readonly string pText;

        private Uri(string text) { pText = text; }

        public static Uri parse(string text) { return new Uri(text); }

        public override string ToString() { return pText; }
    }
}
