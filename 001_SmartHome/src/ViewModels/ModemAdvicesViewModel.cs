/*
 * Lists modem advice grouped by category. Init reads the modem's MAC address and a JSON list of
 * categories from the navigation parameter and builds one resolved category view model per entry.
 * A refresh later fetches the modem's current state and rebuilds the list from the categories that
 * have advices. PageDescription picks its text by whether any category has advices.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using Newtonsoft.Json;
using SmartHome.Models.Modem;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class ModemAdvicesViewModel : BaseViewModel, IModemAdvicesViewModel
    {
	    public ModemAdvicesViewModel()
	    {
	        AdviceCategories = new List<IModemAdviceCategoryViewModel>();
	    }

        public string ModemMacAddress { get; set; }
        public string PageDescription
        {
            get
            {
                // Reads AdviceCategory on each item, so every category view model must already be
                // initialized; an empty list selects the no-advices text.
                if (AdviceCategories.Any(ac => ac.AdviceCategory.HasAdvices))
                    return App.LocalizationProvider.GetText("", nameof(ModemAdvicesViewModel), "PageDescription");
                return App.LocalizationProvider.GetText("", nameof(ModemAdvicesViewModel), "PageDescriptionNoAdvices");
            }
        }
        public List<IModemAdviceCategoryViewModel> AdviceCategories { get; set; }

        public void Init(ModemAdvicesPerCategoryParameter modemAdvicesPerCategory)
        {
            // Any exception while reading or deserializing is caught and ignored, which leaves the
            // list empty as set in the constructor. Unlike a refresh, this path also keeps
            // categories that have no advices.
            try
            {
                ModemMacAddress = modemAdvicesPerCategory.ModemMacAddress;
                var modemAdviceCategories =  JsonConvert.DeserializeObject<List<ModemAdviceCategory>>(modemAdvicesPerCategory.SerializedListOfModemAdviceCategories);
                BuildAdvices(modemAdviceCategories);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Replaces the whole list, once it is filled, instead of changing it in place, so the
        /// previous category view models are dropped, and tells the view that the list and its
        /// description changed.
        /// </summary>
        private void BuildAdvices(IEnumerable<ModemAdviceCategory> categories)
        {
            var adviceCategories = new List<IModemAdviceCategoryViewModel>();
            foreach (var category in categories)
            {
                var categoryViewModel = Mvx.Resolve<IModemAdviceCategoryViewModel>();
                categoryViewModel.Initialize(category);
                adviceCategories.Add(categoryViewModel);
            }
            AdviceCategories = adviceCategories;
            RaisePropertyChanged(() => AdviceCategories);
            RaisePropertyChanged(() => PageDescription);
        }

        protected override async Task OnRefresh()
        {
            SetBusyState(true);
            try
            {
                // The fetch and rebuild run on a background task, and the finally clears the busy
                // state even when the request throws.
                await Task.Run(async () =>
                {
                    var modemInfo = await Mvx.Resolve<IDataService>().GetModemState(ModemMacAddress);   
                    // When the response carries no router advices, the current list is left
                    // unchanged.
                    if (modemInfo?.Attributes?.RouterAdvices != null)
                    {
                        var categories = modemInfo.Attributes.RouterAndClientAdvicesPerCategory.Where(advcat => advcat.HasAdvices);
                        BuildAdvices(categories);
                    }
                });
            }
            finally
            {
                SetBusyState(false);
            }
        }

        public IMvxCommand OnCategorySelected
        {
            get { return new MvxCommand<ModemAdviceCategoryViewModel>(category =>
                {
                    category.ShowDetail = !category.ShowDetail;            
                }); }
        }
	}
}
