/*
 * Builds the settings list shown on the settings screen and runs the action of a tapped item. Each
 * navigation runs the base navigation steps and then rebuilds the list in code. The list holds a
 * help entry, which opens the knowledge-base page in the browser and records an outgoing-link
 * event, and an info entry, which shows the about screen. The new collection replaces the old one
 * on the main thread, and a property change is raised so that bindings pick up the new instance.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;

using SmartHome.Models.Settings;
using SmartHome.ViewModels.Interfaces;
using SmartHome.Common;
using MvvmCross.Plugins.WebBrowser;
using MvvmCross.Platform;

namespace SmartHome.ViewModels
{
    public class SettingsViewModel : BaseViewModel, ISettingsViewModel
    {
        #region "Properties"

        public ObservableCollection<Setting> Settings
        {
            get;
            set;
        }
        #endregion

        #region "Constructuring"
        public SettingsViewModel()
        {
            // Initialize collection
            Settings = new ObservableCollection<Setting>();
        }
        #endregion

        #region "ViewLifecycle"
        public override void OnNavigatedTo()
        {
            base.OnNavigatedTo();

            // Make binding
            InitializeSettings();
        }
        #endregion            

        #region "Initialize"
        /// <summary>
        /// Initialize the settings for this page.
        /// The settings are defined in code.
        /// </summary>
        public void InitializeSettings()
        {
            // List
            List<Setting> _settings = new List<Setting>()
			{
               new  Setting("Help", "", () => {
                       // The browser task is resolved only when the item is tapped; the tracking
                       // event below is recorded whether or not a page was opened.
                       var webBrowserTask =Mvx.Resolve<IMvxWebBrowserTask>();
                       if (webBrowserTask != null)
                       {
                           webBrowserTask.ShowWebPage(GlobalSettings.DeltaKnowledgeBasePage.ToString());
                       }
                       this.Measurements.TrackEvent(this.ScreenName, "outgoing link", GlobalSettings.DeltaKnowledgeBasePage.ToString(), "VELTRA INZICHT Kennisbank");
                   }, false),
                new  Setting("Info", "", () => {
                       this.ShowViewModel<AboutViewModel>();
                   }, false),
			};

            // Only update UI on main thread via InvokeOnMainThread
            InvokeOnMainThread(() =>
            {
                // Set collection items
                Settings = new ObservableCollection<Setting>(_settings);
                // Needed because Settings is an auto-property with no change notification of its
                // own, and the collection instance is replaced rather than edited.
                RaisePropertyChanged(() => Settings);
            });

        }
        #endregion

        /// <summary>
        /// Runs the tapped setting's action, as the More page does.
        /// </summary>
        public ICommand OnItemClickedCommand => new MvxCommand<Setting>(selectedItem =>
        {
            // Items with no action, or marked Disabled, are ignored; each read of
            // OnItemClickedCommand builds a new command.
            if (selectedItem.ViewModelRequest != null && !selectedItem.Disabled)
                selectedItem.ViewModelRequest();
        });
    }
}
