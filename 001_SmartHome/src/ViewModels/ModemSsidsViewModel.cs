/*
 * Shows the SSIDs of one modem. It takes an initial list as JSON from the navigation parameter and
 * refreshes it from the modem state. Whenever a list is available, on navigation or after a
 * refresh, it is published as a ModemSsidsLoadedMessage for subscribers.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Modem;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SmartHome.ViewModels
{
    public class ModemSsidsViewModel : BaseViewModel
    {
        /// <summary>
        /// Opens the product group screen for WiFi hardware.
        /// </summary>
        public IMvxCommand OrderHardwareCommand => new MvxCommand(() => { ShowViewModel<ProductGroupViewModel>(new { productGroup = ProductGroup.WiFi }); });

        public ModemSsidsList ModemSsids { get; set; }

        public string ModemMacAddress { get; set; }

        /// <summary>
        /// A missing parameter or malformed JSON is swallowed and leaves ModemSsids null, so
        /// OnNavigatedTo publishes nothing until a refresh succeeds. The MAC address may already
        /// have been set by then.
        /// </summary>
        public void Init(ModemSsidsParameter modemSsidsParameter)
        {
            try
            {
                ModemMacAddress = modemSsidsParameter.ModemMacAddress;
                ModemSsids = new ModemSsidsList
                {
                    Ssids = JsonConvert.DeserializeObject<List<ModemSsid>>(modemSsidsParameter.SerializedListOfSsids)
                };
            }
            catch (Exception)
            {
                // ignored
            }
        }


        public override void OnNavigatedTo()
        {
            if (ModemSsids != null)
            {
                Messenger.Publish(new ModemSsidsLoadedMessage(this, ModemSsids));
            }
            base.OnNavigatedTo();
        }

        protected override async Task OnRefresh()
        {
            base.OnRefresh();
            SetBusyState(true);
            try
            {
                await Task.Run(async () =>
                {
                    var modemState = await Mvx.Resolve<IDataService>().GetModemState(ModemMacAddress);
                    // When the modem state has no SSIDs, the previous list is kept and no message
                    // is sent.
                    if (modemState?.Attributes?.Ssids == null) return;
                    {
                        ModemSsids = new ModemSsidsList
                        {
                            Ssids = modemState.Attributes.Ssids
                        };
                        Messenger.Publish(new ModemSsidsLoadedMessage(this, ModemSsids));
                    }
                });
            }
            finally
            {
                // Runs only after the background fetch has finished or failed, so the busy state
                // covers the whole request.
                SetBusyState(false);
            }
        }
    }
}
