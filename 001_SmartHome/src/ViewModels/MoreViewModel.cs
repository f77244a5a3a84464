/*
 * Builds the More screen as one section of three information entries: a web link to the knowledge
 * base page, the feedback page and the About page. The list is built once in the constructor. Taps
 * reach each entry's stored action through OnItemClickedCommand.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SmartHome.Common;
using SmartHome.Interfaces;
using SmartHome.Models.Settings;
using SmartHome.Navigation;
using SmartHome.Navigation.Parameters;

namespace SmartHome.ViewModels
{
  public class MoreViewModel : BaseViewModel
  {
    /// <summary>
    /// Each element is one section, and SectionTitles holds one title per section in the same
    /// order.
    /// </summary>
    private List<ObservableCollection<Setting>> _dataSource;
    private MvxCommand<Setting> _onItemClickedCommand;

    public MoreViewModel()
    {
      Settings = new ObservableCollection<Setting>();
      DataSource = new List<ObservableCollection<Setting>>();
      SectionTitles = new List<String>();
      InitializeInfoItems();
    }


    public string AppVersion
    {
      get { return string.Format(App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "FeedbackViewModel", "ApplicationVersionDescription"), Mvx.Resolve<IAppInfo>().AppVersion); }
    }

    public string AppVersionLabel
    {
      get { return App.LocalizationProvider.GetText(StaticResources.GeneralResourceName, "MoreViewModel", "AppVersionLabel"); }
    }

    public ObservableCollection<Setting> Settings { get; set; }

    public List<ObservableCollection<Setting>> DataSource
    {
      get { return _dataSource; }
      set { SetProperty(ref _dataSource, value); }
    }

    public List<string> SectionTitles { set; get; }

    public void InitializeInfoItems()
    {
      var _infoItems = new List<Setting>
      {
        new Setting("Klantenservice", "", () =>
          {
            // The measurement parameter records the outgoing link with the same URL that the
            // browser opens.
            var webParameters = new MeasurementParameter(ScreenName, "outgoing link", GlobalSettings.DeltaKnowledgeBasePage.ToString(), "Zenteq INZICHT Kennisbank");
            WebBrowser.OpenUrl(GlobalSettings.DeltaKnowledgeBasePage.ToString(), webParameters);
          }, false),
         new Setting("Geef je mening", "", () => { ShowViewModel<FeedbackViewModel>(); }, false),
         new Setting("Over Zenteq Slim Wonen", "", () => { ShowViewModel<AboutViewModel>(); }, false)
      };

      // DataSource is assigned last because only its setter raises a change notification. Settings
      // and SectionTitles are plain properties, so a view that reacts to DataSource finds them
      // already replaced.
      InvokeOnMainThread(() =>
      {
        Settings = new ObservableCollection<Setting>(_infoItems);
        SectionTitles = new List<string> { "Information" };
        DataSource = new List<ObservableCollection<Setting>> {Settings};
      });
    }

    public ICommand OnItemClickedCommand
    {
      get
      {
        if (_onItemClickedCommand == null)
          _onItemClickedCommand = new MvxCommand<Setting>(selectedItem =>
          {
            // Entries without an action, or marked Disabled, ignore the tap. The command is
            // created on the first read and reused after that.
            if (selectedItem.ViewModelRequest != null && !selectedItem.Disabled)
              selectedItem.ViewModelRequest();
          });
        return _onItemClickedCommand;
      }
    }
  }
}
