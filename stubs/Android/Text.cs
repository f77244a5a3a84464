// Stand-in for Android.Text's HTML parsing and movement methods: HTML becomes its plain text (the
// device shows text only).
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
    /// <summary>
    /// Spanned text here is plain text and carries no spans.
    /// </summary>
    public interface ISpanned : Java.Lang.ICharSequence
    {
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0
    }

    public static partial class Html
    {
        public static ISpanned FromHtml(string source) => new Spanned(WebUtility.HtmlDecode(Regex.Replace(source ?? "", "<[^>]*>", "")));

        /// <summary>
        /// The flags are ignored here.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => FromHtml(source);

        private sealed class Spanned : Java.Lang.String, ISpanned
        {
            public Spanned(string text) : base(text)
            {
            }
        }
    }
}

namespace Android.Text.Method
{
    public interface IMovementMethod
    {
    }

    public partial class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static LinkMovementMethod Instance { get; } = new LinkMovementMethod();
    }
}
