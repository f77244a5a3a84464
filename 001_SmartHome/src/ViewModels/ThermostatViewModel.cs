/*
 * Loads the main thermostat from the data service, shows its set point, room temperature and next
 * scheduled set point as text, and lets the user step the set point up or down. Each step changes
 * SetPoint at once and restarts a delay timer. When the timer fires, the value is sent, the state
 * is polled until it reports that value or the retries run out, and the latest state (or the
 * earlier one) is applied. IsOffline controls what is shown: setting it clears the values or
 * reloads them from the thermostat state. Initialize must run first; the step commands do nothing
 * until Thermostat has attributes.
 */
using System;
using Newtonsoft.Json;
using System.Linq;
using SmartHome.Common;
using SmartHome.Models;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Collections.Generic;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Timers;
using MvvmCross.Core.ViewModels;
using SmartHome.Navigation.Parameters;
using SmartHome.Models.Thermostat;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Services.Interface;

namespace SmartHome.ViewModels
{
	public sealed class ThermostatViewModel : BaseViewModel, IThermostatViewModel
	{
		private readonly IDataService _dataService;

		#region Fields

		/// <summary>
		/// Pending delay timer for a set-point request; replaced on each step and set to null once
		/// the request is sent.
		/// </summary>
		private Timer thermostatRequestTimer;

		private Thermostat _thermostat;
		private double? _setPoint;
		private ThermostatScheduleAttributes _nextSetPoint;
		private double? _roomTemperature;
		private bool _isOffline;

		#endregion

		public ThermostatViewModel(IDataService dataService)
		{
			_dataService = dataService;
			IsVisible = true;
			IsLocked = true;
		}

		#region Properties
		
		public Thermostat Thermostat
		{
			get
			{
				return _thermostat;
			}
			set
			{
				// Setting the thermostat also recomputes IsOffline, which refreshes the shown
				// values from its state.
				SetProperty(ref _thermostat, value);

				// No thermostat counts as offline.
				IsOffline = !(_thermostat?.Attributes.IsOnline ?? false);
			}
		}

		public double? SetPoint
		{
			get
			{
				return _setPoint;
			}
			set
			{
				SetProperty(ref _setPoint, value);
				RaisePropertyChanged(() => SetPointDisplay);
			}
		}

		public ThermostatScheduleAttributes NextSetPoint
		{
			get
			{
				return _nextSetPoint;
			}
			set
			{
				SetProperty(ref _nextSetPoint, value);
				RaisePropertyChanged(() => NextSetPointDisplay);
			}
		}

		public double? RoomTemperature
		{
			get
			{
				return _roomTemperature;
			}
			set
			{
				SetProperty(ref _roomTemperature, value);
				RaisePropertyChanged(() => RoomTemperatureDisplay);
				RaisePropertyChanged(() => IsOffline);
			}
		}

		public bool IsOffline
		{
			get
			{
				return _isOffline;
			}
			set
			{
				// True clears SetPoint, RoomTemperature and NextSetPoint so the texts show
				// placeholders; false reloads the first two from ThermostatState and reassigns
				// NextSetPoint its own value, which raises its display text again.
				SetProperty(ref _isOffline, value);

				SetPoint = _isOffline ? null : _thermostat.ThermostatState?.Attributes?.SetPoint;
				RoomTemperature = _isOffline ? null : _thermostat.ThermostatState?.Attributes?.RoomTemperature;
				NextSetPoint = _isOffline ? null : _nextSetPoint;
			}
		}

		public string SetPointDisplay
		{
			get
			{
				// Uses the current culture, so 20.5 becomes "20,5°" where the comma is the decimal
				// mark; null shows the placeholder.
				return !SetPoint.HasValue ?
					"--,-°" :
					string.Format("{0:0.0}°", SetPoint);
			}
		}

		public string NextSetPointDisplay
		{
			get
			{
				// SetThermostatSchedule keeps only entries within the next 24 hours, so a date
				// that is not today can only be tomorrow.
				return NextSetPoint == null ? 
					null :
					App.LocalizationProvider.GetText("", "HomeViewModel",
						NextSetPoint.DateTime.Date.Equals(DateTime.Today) ? "NextSetPointToday" : "NextSetPointTomorrow",
						NextSetPoint.DateTime, NextSetPoint.SetPoint);
			}
		}

		public string RoomTemperatureDisplay
		{
			get
			{
				return App.LocalizationProvider.GetText("", "HomeViewModel", "ActualTemperature",
					!RoomTemperature.HasValue ? "--,-" : string.Format("{0:0.0}", RoomTemperature));
			}
		}

		#endregion

		#region Commands

		private MvxCommand _temperatureUpCommand;
		public ICommand TemperatureUpCommand
		{
			get
			{
				// Built on first use and cached, so bindings share one command.
				return _temperatureUpCommand ?? (_temperatureUpCommand = new MvxCommand(() =>
				{
					if (Thermostat?.Attributes == null)
					{
						return;
					}

					// Teaser or offline thermostats ignore steps.
					if (Thermostat.IsTeaser || !Thermostat.Attributes.IsOnline)
					{
						return;
					}

					// A null SetPoint makes the sum null, and the step is skipped below. If the
					// delta were 0.5, 20.0 would become 20.5 and be accepted only when UpperLimit
					// is at least 20.5.
					var temperature = SetPoint +
									  GlobalSettings.ThermostatDefaultTemperatureDelta;
				    if (!temperature.HasValue || temperature > Thermostat.Attributes.UpperLimit)
                    {
                        return;
                    }
                    Measurements.TrackEvent("home","thermostaat","up");
                    
					// The new value shows at once; the request waits for the timer.
					SetPoint = temperature;
					RegisterTemperatureChange();
				}));
			}
		}

        private MvxCommand _temperatureDownCommand;
		public ICommand TemperatureDownCommand
		{
			get
			{
				return _temperatureDownCommand ?? (_temperatureDownCommand = new MvxCommand(() =>
				{
					if (Thermostat?.Attributes == null)
					{
						return;
					}

					if (Thermostat.IsTeaser || !Thermostat.Attributes.IsOnline)
					{
						return;
					}

					var temperature = SetPoint -
					                  GlobalSettings.ThermostatDefaultTemperatureDelta;

                    // The lower limit is inclusive, like the upper one.
                    if (!temperature.HasValue || temperature < Thermostat.Attributes.LowerLimit)
                    {
                        return;
                    }
                    Measurements.TrackEvent("home","thermostaat","down");
					SetPoint = temperature;
					RegisterTemperatureChange();
				}));
			}
		}

		public ICommand ShowMeasurementsCommand
		{
			get
			{
				// A new command is built on each read.
				return new MvxCommand(() =>
					{
						if (Thermostat == null || Thermostat.IsTeaser)
						{
							return;
						}

						// The thermostat goes to the history screen as a JSON string.
						ShowViewModel<ThermostatUsageHistoryViewModel>(new ThermostatUsageHistoryParameter
						{
							SerializedThermostat = JsonConvert.SerializeObject(Thermostat)
						});
					});
			}
		}

		#endregion

		#region Actions

		/// <summary>
		/// Initializes the view model
		/// </summary>
		/// <returns> current task result</returns>
		public async Task Initialize()
		{
			SetBusyState(true);

			try
			{
				Thermostat = await _dataService.GetMainThermostat();
				if (Thermostat != null && Thermostat.Id != null)
				{
					IsOffline = !Thermostat.Attributes.IsOnline;

					// Not awaited, so it clears its own busy state after Initialize has already
					// cleared its own.
					LoadThermostatState();
				}

			    var hasThermostat = Thermostat != null && !Thermostat.IsTeaser;

				// Unlocked only when authenticated for insight and a real, non-teaser thermostat
				// exists.
				IsLocked = !_authenticationService.IsAuthenticatedForInsight || !hasThermostat;
				IsVisible = IsEnabled;

				SetBusyState(false);
			}
			catch (Exception)
			{
				// Load failures are swallowed; the busy state is still cleared.
				SetBusyState(false);
			}
		}

		private void RegisterTemperatureChange()
		{
			// Cancelling the pending timer means quick repeated taps send only the last value.
			if (thermostatRequestTimer != null && !thermostatRequestTimer.IsCancellationRequested)
			{
				thermostatRequestTimer.Cancel();
			}

			// The delay is ThermostatMinimumSecondsBetweenRequest in milliseconds; 1.5 seconds
			// gives 1500.
			thermostatRequestTimer = new Timer(ProcessNewTemperature,
				thermostatRequestTimer,
				(int)(GlobalSettings.ThermostatMinimumSecondsBetweenRequest * 1000), 0, true);
		}

		private void ProcessNewTemperature(object requestTimerState)
		{
			SetBusyState(true);

			int SetPointStateTryCount = 0;
			// Captured so each poll compares against the value actually sent, even if SetPoint
			// changes meanwhile.
			var newRequestedSetPoint = SetPoint;
			var setPointInSync = false;
			ThermostatState latestThermostatState = null;
			// Kept to restore if no fresh state can be read.
			var previousThermostatState = _thermostat.ThermostatState;

			try
			{
				if (SetPoint.HasValue)
				{
					// Cleared so the next step starts a new timer without cancelling this one.
					thermostatRequestTimer = null;

					_dataService.SetThermostatState(Thermostat.Id, SetPoint.Value)
						.ContinueWith(async taskResult =>
						{
							latestThermostatState = await _dataService.GetThermostatState(_thermostat.Id);
							// Exact equality on nullable doubles; a null state never matches.
							setPointInSync = latestThermostatState?.Attributes.SetPoint == newRequestedSetPoint;

							// A set-point request that failed counts as refused, so the state read
							// above is shown at once.
							if (taskResult.Status == TaskStatus.RanToCompletion && taskResult.Result && !setPointInSync)
							{
								// Polls at most SmartplugDefaultProcessRetries times, waiting
								// ThermostatDefaultProcessDelay before each read.
								while (SetPointStateTryCount++ < GlobalSettings.SmartplugDefaultProcessRetries)
								{
									await Task.Delay(TimeSpan.FromMilliseconds(GlobalSettings.ThermostatDefaultProcessDelay));

									latestThermostatState = await _dataService.GetThermostatState(_thermostat.Id);
									setPointInSync = latestThermostatState?.Attributes.SetPoint == newRequestedSetPoint;

									if (setPointInSync)
									{
										break;
									}
								}

								SetBusyState(false);

								// A null last read falls back to the state held before the
								// request.
								SetThermostatState(latestThermostatState ?? previousThermostatState);
							}
							else
							{
								SetThermostatState(latestThermostatState ?? previousThermostatState);

								SetBusyState(false);
							}
						});
				}
				else
				{
					// The set point went away (the thermostat went offline), so nothing is sent.
					SetBusyState(false);
				}
			}
			catch (Exception)
			{
				SetBusyState(false);

			    SetThermostatState(previousThermostatState);
			}
		}

		private void SetThermostatState(ThermostatState state)
		{
			Thermostat.ThermostatState = state;

			// A null state or null attributes replace ThermostatState but leave the shown values
			// unchanged.
			if (Thermostat.ThermostatState?.Attributes != null)
			{
				SetPoint = state.Attributes.SetPoint;
				RoomTemperature = state.Attributes.RoomTemperature;
				// Recomputing IsOffline runs its setter, which reapplies or clears the shown
				// values.
				IsOffline = !Thermostat.Attributes.IsOnline;

				RaisePropertyChanged(() => Thermostat);
			}
		}

		private void SetThermostatSchedule(IList<ThermostatSchedule> schedule)
		{
			if (schedule == null || !schedule.Any())
			{
				NextSetPoint = null;

				return;
			}

			var currentDateTime = DateTime.Now;
			var tomorrowDateTime = DateTime.Now.AddDays(1);

			// Takes the first entry in list order that is strictly after now and no later than 24
			// hours ahead; at 22:00, an entry at 06:00 the next day qualifies.
			var nextSetPoint = schedule.FirstOrDefault(s =>
				s.Attributes.DateTime > currentDateTime &&
				s.Attributes.DateTime <= tomorrowDateTime);

			// Assigned on the main thread because this runs after awaits.
			InvokeOnMainThread(() => { NextSetPoint = nextSetPoint?.Attributes; });
		}

		public async Task LoadThermostatState()
		{
			if (Thermostat == null)
			{
				return;
			}

			SetBusyState(true);

			try
			{
				var thermostatState = await _dataService.GetThermostatState(Thermostat.Id);
				SetThermostatState(thermostatState);

				var thermostatSchedule = await _dataService.GetThermostatSchedule(Thermostat.Id);
				SetThermostatSchedule(thermostatSchedule);
			}
			catch (Exception)
			{
				return;
			}
			finally
			{
				// Runs even when the catch returns, so the busy state never stays set.
				SetBusyState(false);
			}
		}

		#endregion

		#region AdContent overrides

		public override MvxCommand UnLockAction
		{
			get
			{
				return new MvxCommand(() =>
				{
					// Users authenticated for DELTA go to the product page; others go to the
					// Account tab.
					if (_authenticationService.IsAuthenticatedForDELTA)
					{
						ShowViewModel<ProductViewModel>(new ProductParameter { ProductId = (int)DeltaProduct.ProductId.InsightLOS });
					}
					else
					{
						Messenger.Publish(new RequestTabbarNavigationMessage(this) { TabbarItemToNavigate = TabbarItem.Account });
					}
				});
			}
		}

		#endregion
	}
}
