/*
 * Extends TextView with bindable properties that apply a text size in sp, a bold or normal style,
 * and HTML-formatted text as soon as each is set.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using Android.OS;
using Android.Text;

namespace SmartHome.Droid
{
	public class ExtendedTextView : TextView
	{
		public float _textSizeInSp;

		public ExtendedTextView(Context context) : base(context)
		{
		}

		public ExtendedTextView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public ExtendedTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		public ExtendedTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
		}

		public float TextSizeInSp
		{
			get
			{
				return _textSizeInSp;
			}
			set
			{
				_textSizeInSp = value;
				// The sp value is kept in the field because the getter must return exactly what
				// was set.
				SetTextSize(ComplexUnitType.Sp, _textSizeInSp);
			}
		}

		bool _showTextBold;
		public bool ShowTextBold
		{
			get
			{
				return _showTextBold;
			}
			set
			{
				_showTextBold = value;
				// Passing a null typeface keeps the default font family and changes only the
				// style.
				if (_showTextBold)
					SetTypeface(null, TypefaceStyle.Bold);
				else
					SetTypeface(null, TypefaceStyle.Normal);
			}
		}

		string _htmlText;
		public string HtmlText
		{
			get
			{
				return _htmlText;
			}
			set
			{
				_htmlText = value;
				// Null or empty input is stored but leaves the text already on screen unchanged.
				if (string.IsNullOrEmpty(_htmlText))
					return;

				// On Android N (API 24) and later, the overload that takes flags is used in legacy
				// mode. Older versions only have the one-argument FromHtml.
				SetText(Build.VERSION.SdkInt >= BuildVersionCodes.N ? Html.FromHtml(_htmlText, FromHtmlOptions.ModeLegacy) : Html.FromHtml(_htmlText), BufferType.Normal);
			}
		}
	}
}
