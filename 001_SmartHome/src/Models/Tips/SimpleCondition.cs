using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Platform;
using SmartHome.Common.Enums;
using SmartHome.Services.Interface;

namespace SmartHome.Models.Tips
{
    /// <summary>
    /// A condition under which a tip is shown: whether the signed-in user has a product. Internet
    /// and Insights check that the user is signed in for that platform; Thermostat and Smartplugs
    /// check that the user has a real (non-teaser) thermostat or smart plug. With Expected false
    /// the condition holds when the user does NOT have it. IsValid is false until Validate has
    /// run, and after a failed check. A None condition always holds.
    /// </summary>
    public class SimpleCondition
    {
        public SimpleCondition(SimpleConditionType type, bool expected = true)
        {
            Type = type;
            Expected = expected;
        }

        public SimpleConditionType Type { get; }

        /// <summary>
        /// True: the user must have the product; false: the user must not have it.
        /// </summary>
        public bool Expected { get; }

        public bool IsValid { get; private set; }

        /// <summary>
        /// Checks the condition again and updates IsValid.
        /// </summary>
        public async Task Validate()
        {
            if (Type == SimpleConditionType.None)
            {
                IsValid = true;
                return;
            }

            try
            {
                IsValid = await HasProduct() == Expected;
            }
            catch (Exception)
            {
                IsValid = false;
            }
        }

        /// <summary>
        /// Whether the user has what Type names.
        /// </summary>
        private async Task<bool> HasProduct()
        {
            switch (Type)
            {
                case SimpleConditionType.Internet:
                    return Mvx.Resolve<IAuthenticationService>().IsAuthenticatedForInternet;

                case SimpleConditionType.Insights:
                    return Mvx.Resolve<IAuthenticationService>().IsAuthenticatedForInsight;

                case SimpleConditionType.Thermostat:
                {
                    if (!Mvx.Resolve<IAuthenticationService>().IsAuthenticatedForInsight)
                    {
                        return false;
                    }

                    // Without a real thermostat the data service returns a teaser.
                    var thermostat = await Mvx.Resolve<IDataService>().GetMainThermostat();
                    return thermostat != null && !thermostat.IsTeaser;
                }

                case SimpleConditionType.Smartplugs:
                {
                    if (!Mvx.Resolve<IAuthenticationService>().IsAuthenticatedForInsight)
                    {
                        return false;
                    }

                    // Without real smart plugs the data service returns teasers.
                    var smartPlugs = await Mvx.Resolve<IDataService>().GetSmartPlugs();
                    return smartPlugs != null && smartPlugs.Any() && !smartPlugs.Any(plug => plug.IsTeaser);
                }

                default:
                    return false;
            }
        }
    }
}
