/*
 * Presents one category of modem advice as an expandable row. Initialize stores the category model
 * and wraps each of its advices in a child view model. The title, description, detail text and
 * support link are looked up as localized text keyed by the category value. Setting AdviceCategory
 * raises change notices for the derived texts, and toggling ShowDetail flips the arrow icon. The
 * support button logs an event and opens a link taken from localized text, falling back to a
 * global Wi-Fi support address.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;
using SmartHome.Common;
using SmartHome.Models.Modem;
using SmartHome.Navigation;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class ModemAdviceCategoryViewModel : BaseViewModel, IModemAdviceCategoryViewModel
	{
	    public ModemAdviceCategoryViewModel()
	    {
	        Advices = new List<ModemAdviceViewModel>();
	    }

        private List<ModemAdviceViewModel> _advices;
	    public List<ModemAdviceViewModel> Advices
	    {
	        get { return _advices; }
	        set { SetProperty(ref _advices, value); }
	    }

        private bool _showDetail = false;

	    public bool ShowDetail
	    {
	        get { return _showDetail; }
	        set
	        {
	            SetProperty(ref _showDetail, value);
                RaisePropertyChanged(() => ExpandCollapseIconKey);
	        }
	    }

        private ModemAdviceCategory _adviceCategory;
        public ModemAdviceCategory AdviceCategory
        {
            get { return _adviceCategory; }
            set
            {
                SetProperty(ref _adviceCategory, value);
                RaisePropertyChanged(()=> AdviceCategoryDescription);
                RaisePropertyChanged(()=> AdviceCategoryTitle);
                RaisePropertyChanged(()=> AdviceCategoryDetailDescriptionHeader);
                RaisePropertyChanged(()=> AdviceCategoryDetailDescriptionBody);
            } 
        }

        public string AdviceCategoryTitle
        {
            get
            {
                if (AdviceCategory == null) return string.Empty;
                // Keys combine the category value with a suffix, so a category whose value prints
                // as Coverage reads the key Coverage.Title.
                return App.LocalizationProvider.GetText("", "ModemAdviceCategory", $"{AdviceCategory.Category}.Title");
            }
        }

        public string AdviceCategoryDescription
        {
            get
            {
                if (AdviceCategory == null) return string.Empty;
                return App.LocalizationProvider.GetText("", "ModemAdviceCategory", $"{AdviceCategory.Category}.Description");
            }
        }

        private string AdviceCategorySupportUrl
        {
            get
            {
                if (AdviceCategory == null) return string.Empty;

                var supportUrl = App.LocalizationProvider.GetText("", "ModemAdviceCategory", $"{AdviceCategory.Category}.SupportUrl");
                // An empty or missing localized link falls back to the global Wi-Fi support
                // address.
                if (string.IsNullOrEmpty(supportUrl))
                    return GlobalSettings.WifiSupportUrl.ToString();

                return supportUrl;
            }
        }

        public string AdviceCategoryDetailsButtonTitle
        {
            get
            {
                if (AdviceCategory == null) return string.Empty;

                // Falls back in the same way to a generic button title shared by all categories.
                var supportButtonTitle = App.LocalizationProvider.GetText("", "ModemAdviceCategory", $"{AdviceCategory.Category}.SupportButtonTitle");
                if (string.IsNullOrEmpty(supportButtonTitle))
                    return App.LocalizationProvider.GetText("", "ModemAdviceCategory", "GenericSupportButtonTitle");

                return supportButtonTitle;
            }
        }

	    /// <summary>
	    /// True only when a category is set, it is of the Client type and it has at least one
	    /// advice; otherwise the body is empty.
	    /// </summary>
	    public bool HasDetailDescription
	    {
	        get { return !string.IsNullOrEmpty(AdviceCategoryDetailDescriptionBody); }
	    }
        
        public string AdviceCategoryDetailDescriptionHeader
        {
            get
            {
                if (AdviceCategory == null) return string.Empty;
                // The leading newline keeps the header non-empty even when the localized text is
                // blank, so the body's header check fails only when no category is set.
                return($"\n{App.LocalizationProvider.GetText("", "ModemAdviceCategory", $"{AdviceCategory.Category}.DetailDescriptionHeader")}");
            }
        }
        public string AdviceCategoryDetailDescriptionBody
        {
            get
            {
                if (string.IsNullOrEmpty(AdviceCategoryDetailDescriptionHeader))
                    return string.Empty;
                var value = string.Empty;
                // Only Client categories add lines: two clients A and B first build a newline, "-
                // A", a newline and "- B", and trimming the first newline leaves two lines.
                foreach (var advice in AdviceCategory.Advices)
                    if (AdviceCategory.AdviceCategoryType == ModemAdviceCategoryType.Client)
                        value += $"\n- {advice.ClientName}";

                // The first client's leading newline is dropped.
                if (!string.IsNullOrEmpty(value))
                    value = value.Substring(1);
                return(value);
            }
        }


        public string ExpandCollapseIconKey
        {
            get
            {
                if (false == ShowDetail)
                    return "icon-arrow-down";
                return "icon-arrow-up";
            }
        } 


        /// <summary>
        /// Advices is appended to rather than replaced, so calling this twice keeps the earlier
        /// child view models; forAdviceCategory must not be null, since its Advices is read.
        /// </summary>
        public void Initialize(ModemAdviceCategory forAdviceCategory)
	    {
	        AdviceCategory = forAdviceCategory;
	        foreach (var advice in AdviceCategory.Advices)
	        {
	            var itemModel = new ModemAdviceViewModel {Advice = advice};
	            Advices.Add(itemModel);
	        }
	    }

	    public IMvxCommand OnCategorySelected
	    {
	        get
	        {
	            // The command gets the tapped category as its parameter and flips that instance's
	            // ShowDetail, which need not be this one.
	            return new MvxCommand<ModemAdviceCategoryViewModel>(category =>
	            {
	                category.ShowDetail = !category.ShowDetail;
	            });
	        }
	    }

	    public IMvxCommand OnAdviceDetailsRequested
	    {
	        get
	        {
	            return new MvxCommand(
	                () =>
	                {
	                    // The support link is logged as the event label just before it is opened.
	                    Measurements.TrackEvent(ScreenName, "buttons", "click", AdviceCategorySupportUrl);
                        WebBrowser.OpenUrl(AdviceCategorySupportUrl);
                    });
	        }
	    }
	}
}
