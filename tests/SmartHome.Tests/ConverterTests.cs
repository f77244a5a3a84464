/*
 * Calls the app's value converters directly and checks what they return for price parts, opacity
 * and colours.
 */
using System.Globalization;
using SmartHome;
using SmartHome.Common;
using SmartHome.Common.Enums;
using SmartHome.Converters;
using Xunit;

namespace SmartHome.Tests
{
    public class ConverterTests
    {
        /// <summary>
        /// The invariant culture and an object target type make each result depend only on the
        /// value and the parameter.
        /// </summary>
        private static object Convert(MvvmCross.Platform.Converters.IMvxValueConverter converter, object value, object parameter = null)
        {
            return converter.Convert(value, typeof(object), parameter, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void PriceParts_FloorTowardsNegativeInfinity()
        {
            // 12.345 splits into 12 and 34, so digits beyond two decimals are dropped.
            Assert.Equal(12, Convert(new DoubleToIntegralConverter(), 12.345));
            Assert.Equal(34, Convert(new DoubleToFractionConverter(), 12.345));
            // -1.25 floors to -2, and the fraction is then taken from -1.25 - (-2) = 0.75, giving
            // 75. Integral plus fraction as hundredths gives the value back.
            Assert.Equal(-2, Convert(new DoubleToIntegralConverter(), -1.25));
            Assert.Equal(75, Convert(new DoubleToFractionConverter(), -1.25));
        }

        [Fact]
        public void AlphaConverter_UsesParameterOnlyForTrue()
        {
            // With no parameter, true gives 0.75. A parameter replaces that only for true, while
            // false stays at 1.
            Assert.Equal(0.75f, Convert(new AlphaBooleanValueConverter(), true));
            Assert.Equal(0.5f, Convert(new AlphaBooleanValueConverter(), true, "0.5"));
            Assert.Equal(1f, Convert(new AlphaBooleanValueConverter(), false, "0.5"));
        }

        [Fact]
        public void TriStateColours_TellUnknownFromFalse()
        {
            // null has a colour of its own, distinct from false's, so an unknown value is not
            // shown as false.
            Assert.Same(MvxColorConstants.Delta_values_blue, Convert(new TargetUsageToColorConverter(), null));
            Assert.Same(MvxColorConstants.Orange, Convert(new TargetUsageToColorConverter(), false));
            Assert.Same(MvxColorConstants.Green, Convert(new TargetUsageToColorConverter(), true));
            Assert.Same(MvxColorConstants.Delta_dark_blue, Convert(new DiscountToColorConverter(), null));
            Assert.Same(MvxColorConstants.Delta_blue, Convert(new DiscountToColorConverter(), true));
            // Negative usage is green and zero usage is blue.
            Assert.Same(MvxColorConstants.Green, Convert(new UsageToColorConverter(), -0.1m));
            Assert.Same(MvxColorConstants.Delta_blue, Convert(new UsageToColorConverter(), 0m));
        }

        [Fact]
        public void ModemClientBackground_LighterOnlyChangesDisabled()
        {
            var converter = new ModemClientStateToBackgroundConverter();
            // A true parameter changes Disabled to plain white, and Selected keeps its light blue.
            Assert.Same(MvxColorConstants.Primary_white_disabled, Convert(converter, ModemClientState.Disabled));
            Assert.Same(MvxColorConstants.Primary_white, Convert(converter, ModemClientState.Disabled, true));
            Assert.Same(MvxColorConstants.Delta_light_blue, Convert(converter, ModemClientState.Selected));
        }
    }
}
