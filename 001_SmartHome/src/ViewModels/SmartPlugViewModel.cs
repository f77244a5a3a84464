/*
 * Presents one smart plug device to the UI and lets the user switch it. Assigning SmartPlug copies
 * the device's online and switched flags into backing fields, and the derived flags and status
 * text are recomputed from them. Setting IsSwitchedOn, usually through ToggleSwitchCommand, sends
 * the new state to IDataService, polls the device state until it matches or the retries run out,
 * and writes the result back through SetSmartplugState. SetBusyState is overridden so each busy
 * change also refreshes the busy-dependent flags and dims the icon.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

using SmartHome.Common;
using SmartHome.Models.SmartPlugs;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Models.Device;
using SmartHome.Common.Enums;
using SmartHome.Navigation.Parameters;

namespace SmartHome.ViewModels
{
	public class SmartPlugViewModel : BaseViewModel, ISmartPlugViewModel
	{
		#region Private vars

		private readonly IDataService _dataService;
		private Device _smartPlug;
		private bool _isOnline;
		private bool _isSwitchedOn;
		private float _iconAlpha = 1f;
		private MvxCommand _toggleSwitchCommand;

		#endregion
		#region Constructor

		public SmartPlugViewModel (IDataService dataService)
		{
			_dataService = dataService;
		}

		#endregion

		#region Accessors

		public Device SmartPlug {
			get {
				return _smartPlug;
			}
			// The flags are read from the new device only when it is not null; with null the
			// previous flags stay, but all dependents are still re-raised.
			set {
				SetProperty (ref _smartPlug, value);

				if (_smartPlug != null)
				{
					_isSwitchedOn = _smartPlug.IsSwitchedOn;
					_isOnline = SmartPlug.IsOnline;
				}

				RaisePropertyChanged(() => IsSwitchedOn);
				RaisePropertyChanged(() => IsOnline);
				RaisePropertyChanged(() => IsSwitchable);
				RaisePropertyChanged(() => IsBusyOrOfflineOrNotSwitchable);
				RaisePropertyChanged(() => IsOfflineOrNotSwitchableAndNotBusy);
				RaisePropertyChanged(() => StatusText);
			}
		}

		public bool IsBusyOrOfflineOrNotSwitchable {
			get {
				// True when switching must be blocked, e.g. online and switchable but busy gives
				// true, while online, switchable and idle gives false.
				return IsBusy || IsOnline == false || IsSwitchable == false;
			}
		}

		public bool IsOfflineOrNotSwitchable {
			get {
				return IsOnline == false || IsSwitchable == false;
			}
		}

		public bool IsOnline
		{
			get {
				return _isOnline;
			}
			set {
				SetProperty(ref _isOnline, value);
				RaisePropertyChanged(() => IsOnline);
				RaisePropertyChanged(() => IsOfflineOrNotSwitchable);
				RaisePropertyChanged(() => IsBusyOrOfflineOrNotSwitchable);
			}
		}

		public bool IsSwitchable {
			get {
				// Read from the device on each access rather than cached, so SmartPlug must be set
				// before this or any flag built on it is read.
				return SmartPlug.IsSwitchable;
			}
		}

		public bool IsOfflineOrNotSwitchableAndNotBusy
		{
			get {
				// Unlike IsBusyOrOfflineOrNotSwitchable this is false while busy, e.g. offline and
				// busy gives false, offline and idle gives true.
				return IsBusy == false && (IsOnline == false || IsSwitchable == false);
			}
		}

		public bool IsSwitchedOn {
			get {
				return _isSwitchedOn;
			}
			set {
				// Teaser devices never change state; raising the event makes bound views re-read
				// the unchanged stored value.
				if (SmartPlug.IsTeaser) {
					RaisePropertyChanged(() => IsSwitchedOn);
					return;
				}

				// Checks the device's own flags rather than the cached ones, and shows the
				// explanation alert instead of switching.
				if (SmartPlug.IsOnline == false || SmartPlug.IsSwitchable == false)
				{
					ShowStatusInfoCommand.Execute();
					return;
				}

				// The old value is kept so the service is called only on an actual change;
				// assigning the same value again sends nothing.
				var oldIsSwitchedOn = _isSwitchedOn;

				SetProperty(ref _isSwitchedOn, value);

				RaisePropertyChanged(() => IsSwitchedOn);

				if (_isSwitchedOn != oldIsSwitchedOn)
				{
					PerformSmartPlugSwitch();
				}
			}
		}

		public string StatusText {
			get {
				var statusLabel = string.Empty;

				if (IsBusy) {
					// Check if we are currently busy
					statusLabel = "";
				}

				// Offline is checked before not switchable, so an offline plug always shows the
				// offline text; in every other case the empty label is returned.
				if (IsOnline == false) {
					// Check if smart plug is offline
					return App.LocalizationProvider.GetText ("Common", "SmartPlugViewModel", "SmartPlugOffline");
				}

				if (IsSwitchable == false) {
					// Check if smart plug is not switchable
					return App.LocalizationProvider.GetText ("Common", "SmartPlugViewModel", "SmartPlugNotSwitchable");
				}

				return statusLabel;
			}
		}

		public float IconAlpha {
			get {
				return _iconAlpha;
			}
			set {
				SetProperty(ref _iconAlpha, value);
			}
		}

		public ICommand ToggleSwitchCommand {
			get {
				// The command is created once and reused; executing it only flips IsSwitchedOn, so
				// every check in that setter applies.
				if (_toggleSwitchCommand == null) {
					_toggleSwitchCommand = new MvxCommand(() =>
						{
							IsSwitchedOn = !IsSwitchedOn;
						});
				}
				return _toggleSwitchCommand;
			}
		}

		public IMvxCommand ShowStatusInfoCommand {
			get {
				// A new command is built on each read. It alerts for the first matching reason,
				// offline before not switchable, and does nothing when neither holds.
				return new MvxCommand(() =>
 					{
						string alertTitle = null;
						string alertText = null;

						if (IsOnline == false)
						{
							alertTitle = App.LocalizationProvider.GetText("Common", "SmartPlugViewModel", "SmartPlugOffline");
							alertText = App.LocalizationProvider.GetText("Common", "SmartPlugViewModel", "SmartPlugOfflineInformation");

							ShowAlert(alertText, alertTitle, "Sluiten");
							return;
						}

						if (IsSwitchable == false)
						{
							alertTitle = App.LocalizationProvider.GetText("Common", "SmartPlugViewModel", "SmartPlugNotSwitchable");
							alertText = App.LocalizationProvider.GetText("Common", "SmartPlugViewModel", "SmartPlugNotSwitchableInformation");

							ShowAlert(alertText, alertTitle, "Sluiten");
							return;
						}
					});
			}
		}

		#endregion

		protected override void SetBusyState(bool isBusy, string busyMessage = null, bool showVisualProgress = false)
		{
			base.SetBusyState(isBusy, busyMessage, showVisualProgress);

			RaisePropertyChanged(() => IsBusyOrOfflineOrNotSwitchable);
			RaisePropertyChanged(() => IsOfflineOrNotSwitchableAndNotBusy);
			RaisePropertyChanged(() => StatusText);

			// While busy the icon is drawn at half opacity, 0.5, and at full opacity, 1,
			// otherwise.
			IconAlpha = isBusy ? 0.5f : 1f;
		}

		#region Interaction

		/// <summary>
		/// The service call is chained with ContinueWith and not awaited, so this method returns
		/// before the switch completes; the busy state set here stays on until the continuation
		/// clears it.
		/// </summary>
		private Task PerformSmartPlugSwitch()
		{
			if (SmartPlug.IsTeaser)
				return null;

			// Checked here as well because the IsSwitchedOn setter looks only at the device flags,
			// not at IsBusy.
			if (IsBusyOrOfflineOrNotSwitchable)
				return null;

			var smartplugStateTryCount = 0;
			var newRequestedState = IsSwitchedOn;
			bool smartplugInSync = false;
			DeviceState latestDeviceState = null;

			// Snapshot of the device before the request, applied when no fresh state can be read.
			var previousDeviceState = new DeviceState
			{
				Attributes = new SmartPlugStateAttributes
				{
					IsOnline = _smartPlug.IsOnline,
					IsSwitchedOn = _smartPlug.IsSwitchedOn
				}
			};

			SetBusyState(true);

			try
			{
				Measurements.TrackEvent(
						"home", 
						"plugs", 
						newRequestedState ? "on" : "off", 
						SmartPlug.DisplayName);
				_dataService.SetSmartPlugState(SmartPlug.Id, newRequestedState)
					.ContinueWith(async (taskResult) => 
						{
							// The state is read once even when the set call failed, so both
							// branches below apply that reading, or the snapshot if it came back
							// null.
							latestDeviceState = await _dataService.GetDeviceState(SmartPlug.Id);

							// Check if we are in sync
							smartplugInSync = latestDeviceState?.Attributes.IsSwitchedOn == newRequestedState;

							// Polling happens only when the service accepted the request; a
							// request that failed counts as not accepted. With retries R and delay
							// D the wait is at most R × D, e.g. 5 × 1000 ms = 5 s.
							if (taskResult.Status == TaskStatus.RanToCompletion && taskResult.Result && smartplugInSync == false) {
								// Each pass waits, rereads and counts one try, so the loop ends
								// after the configured retries even if the device never matches.
								while (smartplugInSync == false &&
									smartplugStateTryCount < GlobalSettings.SmartplugDefaultProcessRetries)
								{
									await Task.Delay(TimeSpan.FromMilliseconds(GlobalSettings.SmartPlugDefaultProcessDelay));
									latestDeviceState = await _dataService.GetDeviceState(SmartPlug.Id);
									smartplugInSync = latestDeviceState?.Attributes.IsSwitchedOn == newRequestedState;
									smartplugStateTryCount++;
								}

								SetBusyState(false);

								SetSmartplugState(latestDeviceState ?? previousDeviceState);
							} else {
								SetSmartplugState(latestDeviceState ?? previousDeviceState);
								SetBusyState(false);
							}
						});
			}
			catch (Exception ex)
			{
				SetBusyState(false);
				SetSmartplugState(previousDeviceState);
			}
			return null;
		}

		public async Task LoadSmartPlugState()
		{
			// Skipped when there is no device, it is a teaser, or a request is already running;
			// fetch errors are swallowed and finally always clears the busy state.
			if (SmartPlug == null || SmartPlug.IsTeaser || IsBusy) {
				return;
			}
			SetBusyState(true);
			try
			{
				var plugData = await _dataService.GetDeviceState(SmartPlug.Id);
				SetSmartplugState(plugData);
			}
			catch (Exception ex)
			{
			}
			finally
			{
				SetBusyState(false);
			}
		}

		/// <summary>
		/// Stores the state on the device and updates the flags only when it carries attributes.
		/// The switch field is written directly, not through IsSwitchedOn, so no new switch request
		/// is sent.
		/// </summary>
		void SetSmartplugState(DeviceState state)
		{
			SmartPlug.DeviceState = state;
			if (SmartPlug.DeviceState?.Attributes != null)
			{
				IsOnline = SmartPlug.DeviceState.Attributes.IsOnline;
				_isSwitchedOn = SmartPlug.DeviceState.Attributes.IsSwitchedOn;

				RaisePropertyChanged(() => SmartPlug);
				RaisePropertyChanged(() => IsSwitchedOn);
			}
		}
		#endregion

		public override MvxCommand UnLockAction
		{
			get
			{
				// Users authenticated for DELTA open the product screen for InsightLOS; others are
				// sent to the Account tab by a messenger message.
				return new MvxCommand(() => 
					{
						if (_authenticationService.IsAuthenticatedForDELTA)
						{
							ShowViewModel<ProductViewModel>(new ProductParameter{
								ProductId = (int)DeltaProduct.ProductId.InsightLOS
							});
						}
						else
						{
							Messenger.Publish(new Messages.RequestTabbarNavigationMessage(this) {
								TabbarItemToNavigate = TabbarItem.Account
							});
						}
					});
			}
		}
	}
}
