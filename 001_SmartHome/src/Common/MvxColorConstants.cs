/*
 * Shared colour palette of MvxColor values built from red, green, blue and alpha components in the
 * 0–255 range; every entry has alpha 255, so all are fully opaque.
 */
using MvvmCross.Platform.UI;

namespace SmartHome.Common
{
	public static class MvxColorConstants
	{
		/// <summary>
		/// These are static readonly instances rather than consts because MvxColor values cannot be
		/// compile-time constants; each one is created once, when the class is first used.
		/// </summary>
		public static readonly MvxColor Accent = new MvxColor(190, 150, 100, 255);
		/// <summary>
		/// Several entries share components: Dark_blue equals Primary_dark,
		/// Chart_selected_dark_blue equals Delta_dark_blue, Delta_gray_blue equals Light_blue, and
		/// Delta_blue equals Splash_background, so changing one of a pair does not change the
		/// other.
		/// </summary>
		public static readonly MvxColor Chart_dark_blue = new MvxColor(2, 131, 209, 255);
		public static readonly MvxColor Chart_light_blue = new MvxColor(64, 161, 221, 255);
		public static readonly MvxColor Chart_selected_dark_blue = new MvxColor(7, 71, 119, 255);
		public static readonly MvxColor Chart_selected_light_blue = new MvxColor(0, 130, 209, 255);
		public static readonly MvxColor Dark_blue = new MvxColor(0, 89, 140, 255);
		public static readonly MvxColor Dark_gray_background = new MvxColor(51, 59, 66, 255);
		public static readonly MvxColor Delta_blue = new MvxColor(64, 128, 203, 255);
		public static readonly MvxColor Delta_dark_blue = new MvxColor(7, 71, 119, 255);
		public static readonly MvxColor Delta_gray_blue = new MvxColor(138, 167, 195, 255);
		public static readonly MvxColor Delta_light_blue = new MvxColor(228, 239, 249, 255);
		public static readonly MvxColor Delta_values_blue = new MvxColor(0, 114, 255, 255);
		public static readonly MvxColor border_color = new MvxColor(245, 245, 245, 255);
		public static readonly MvxColor Delta_tab_icon_blue = new MvxColor(140, 140, 140, 255);
		public static readonly MvxColor Light_blue = new MvxColor(138, 167, 195, 255);
		public static readonly MvxColor Orange = new MvxColor(238, 135, 4, 255);
		public static readonly MvxColor Green = new MvxColor(46, 189, 87, 255);
		public static readonly MvxColor Primary_white = new MvxColor(255, 255, 255, 255);
		public static readonly MvxColor Primary_white_disabled = new MvxColor(235, 235, 235, 255);
		public static readonly MvxColor Primary_dark = new MvxColor(0, 89, 140, 255);
		public static readonly MvxColor Splash_background = new MvxColor(64, 128, 203, 255);
	}
}
