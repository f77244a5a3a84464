/*
 * Supplies the app's fixed, fully opaque brand colors. BrandingColors builds a new MvxColor on
 * every property read. Branding forwards five of those colors through instance properties; Orange
 * is not among them. BrandingExtenions converts any MvxColor to a platform color object using the
 * IMvxNativeColor service.
 */
using MvvmCross.Platform;
using MvvmCross.Platform.UI;

namespace SmartHome
{
	public static class BrandingColors
	{
		public static MvxColor PrimaryGradientTop {
			get { //#EF8924
				return new MvxColor(239, 137, 36, 255);
			}
		}

		public static MvxColor PrimaryGradientBottom {
			get { //#E27102
				return new MvxColor(226, 113, 2, 255);
			}
		}

		public static MvxColor SecondaryGradientTop { 
			get { //#4A90E2
				return new MvxColor(74, 144, 226, 255);
			}
		}

		public static MvxColor SecondaryGradientBottom { 
			get { //#4080CB
				return new MvxColor(64, 128, 203, 255);
			}
		}

		public static MvxColor Orange { //#ee8704
			get {
				return new MvxColor(238, 135, 4, 255);
			}
		}

		public static MvxColor DarkGrayBackground { //#333b42
			get { 
				return new MvxColor(51, 59, 66, 255);
			}
		}
	}

	public class Branding
	{
		public MvxColor PrimaryGradientTop {
			get { //#EF8924
				return BrandingColors.PrimaryGradientTop;
			}
		}

		public MvxColor PrimaryGradientBottom {
			get { //#E27102
				return BrandingColors.PrimaryGradientBottom;
			}
		}

		public MvxColor SecondaryGradientTop { 
			get { //#4A90E2
				return BrandingColors.SecondaryGradientTop;
			}
		}

		public MvxColor SecondaryGradientBottom { 
			get { //#4080CB
				return BrandingColors.SecondaryGradientBottom;
			}
		}

		public MvxColor DarkGrayBackground { //#333b42
			get { 
				return BrandingColors.DarkGrayBackground;
			}
		}
	}

	public static class BrandingExtenions {
		public static object ToNative(this MvxColor mvxColor) {
			return _nativeColor.ToNative (mvxColor);
		}
		/// <summary>
		/// Resolved from the Mvx container when the class's static fields are initialized, no later
		/// than the first ToNative call, so IMvxNativeColor must already be registered by then.
		/// </summary>
		private static IMvxNativeColor _nativeColor = Mvx.Resolve<IMvxNativeColor> ();
	}

}
