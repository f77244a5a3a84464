/*
 * Two converters for modem client rows: the first maps a ModemClientState to a background colour,
 * and the second reports whether the state equals a wanted state.
 */
using System;
using System.Globalization;
using MvvmCross.Platform.UI;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.Color;
using SmartHome.Common;
using SmartHome.Common.Enums;

namespace SmartHome.Converters
{
	public class ModemClientStateToBackgroundConverter : MvxColorValueConverter
	{
		protected override MvxColor Convert(object value, object parameter, CultureInfo culture)
		{
			// Any non-null parameter, whatever its value, asks for the lighter background, and it
			// changes only the Disabled colour.
			bool lighterBackground = parameter != null;

			switch (((ModemClientState)value))
			{
				case ModemClientState.Enabled:
					return MvxColorConstants.Primary_white;

				case ModemClientState.Disabled:
					return lighterBackground ? MvxColorConstants.Primary_white : MvxColorConstants.Primary_white_disabled;

				case ModemClientState.Selected:
					return MvxColorConstants.Delta_light_blue;

				default:
					throw new ArgumentOutOfRangeException("value", value, null);
			}
		}
	}

	public class ModemClientStateBooleanValueConverter : MvxValueConverter<ModemClientState, bool>
	{
		protected override bool Convert(ModemClientState value, Type targetType, object parameter,
			CultureInfo culture)
		{
			// Enabled is the target unless the parameter is a boxed ModemClientState; a string
			// such as "Selected" fails the type test and is ignored.
			var desiredState = ModemClientState.Enabled;
			if (parameter is ModemClientState)
			{
				desiredState = (ModemClientState)parameter;
			}

			return value == desiredState;
		}
	}
}
