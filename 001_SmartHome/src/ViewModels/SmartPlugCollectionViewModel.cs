/*
 * Holds a list of smart plug child view models that all share one lock state. The constructor
 * fills the list at once with teaser plugs from the data service. Initialize replaces them with
 * the devices returned by GetSmartPlugs. It then derives IsLocked from the authentication state
 * and from whether any teaser device was returned. Assigning IsLocked pushes the value to every
 * child on the main thread. Reload waits, then asks each non-teaser child to refresh its state.
 * UnLockAction sends the user either to a product page or to the account tab.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using SmartHome.Common.Enums;
using SmartHome.Messages;
using SmartHome.Models.Device;
using SmartHome.Navigation.Parameters;
using SmartHome.Services.Interface;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class SmartPlugCollectionViewModel : BaseViewModel, ISmartPlugCollectionViewModel
    {
        private readonly IDataService _dataService;
        private ObservableCollection<ISmartPlugViewModel> _smartPlugsCollection;

        public SmartPlugCollectionViewModel(IDataService dataService)
        {
            _dataService = dataService;
            // The collection is created before IsLocked is set, so the setter's null check passes
            // and the true value reaches the teaser children.
            SmartPlugsCollection = new ObservableCollection<ISmartPlugViewModel>(
                GetSmartPlugViewModels(_dataService.GetTeaserSmartPlugs()));
            IsVisible = true;
            IsLocked = true;
        }

        public ObservableCollection<ISmartPlugViewModel> SmartPlugsCollection
        {
            get { return _smartPlugsCollection; }
            set { SetProperty(ref _smartPlugsCollection, value); }
        }

        public async Task Initialize()
        {
            // IsBusy is set before the await, so a second call made during loading returns at
            // once.
            if (IsBusy) return;

            var spViewModels = new List<ISmartPlugViewModel>();
            SetBusyState(true, null, false);
            var smartPlugDevices = await _dataService.GetSmartPlugs();
            spViewModels = GetSmartPlugViewModels(smartPlugDevices);
            // A single teaser device in the result counts as not online, which keeps the whole
            // section locked.
            bool isOnline = !smartPlugDevices.Any(sp => sp.IsTeaser);
            
            // The existing collection is cleared and refilled rather than replaced, so views bound
            // to this instance receive the add and remove events.
            InvokeOnMainThread(() =>
            {
                SmartPlugsCollection.Clear();
                foreach (var sp in spViewModels)
                {
                    SmartPlugsCollection.Add(sp);
                }
            });
            SetBusyState(false, null, false);
            // The section unlocks only when the user is authenticated for insight and no teaser
            // was returned. For example, authenticated with one teaser gives true || false, so it
            // stays locked.
            IsLocked = !_authenticationService.IsAuthenticatedForInsight || !isOnline;
            IsVisible = IsEnabled; // hide lock icon if overall device is disabled
        }

        private List<ISmartPlugViewModel> GetSmartPlugViewModels(IEnumerable<Device> smartPlugDevices)
        {
            var smartPlugViewModels = new List<ISmartPlugViewModel>();

            foreach (var device in smartPlugDevices)
            {
                // Each child copies the current lock value; later changes reach it through the
                // IsLocked setter.
                var smartPlugViewModel = new SmartPlugViewModel(_dataService)
                {
                    SmartPlug = device,
                    IsLocked = IsLocked
                };
                smartPlugViewModels.Add(smartPlugViewModel);
            }
            return smartPlugViewModels;
        }

        public async Task Reload()
        {
            if (SmartPlugsCollection != null)
            {
                // The 1200 ms wait comes before the busy check, so a load that starts during the
                // wait stops this reload.
                await Task.Delay(1200);

                if (IsBusy) return;
                
                SetBusyState(true, null, false);

                // A snapshot is iterated, so main-thread changes to the collection cannot break
                // the loop; teaser plugs are skipped.
                foreach (var spvm in SmartPlugsCollection.ToList().Where(spv => spv.SmartPlug.IsTeaser == false))
                {
                    spvm.LoadSmartPlugState();
                }
                SetBusyState(false, null, false);
            }
        }

        /// <summary>
        /// Sealed, so the virtual call made from the constructor cannot reach an override in a
        /// subclass.
        /// </summary>
        public sealed override bool IsLocked
        {
            get
            {
                return base.IsLocked;
            }
            set
            {
                base.IsLocked = value;

                // Without a collection only the base value is stored; children created later copy
                // it in GetSmartPlugViewModels.
                if (SmartPlugsCollection != null)
                {
                    InvokeOnMainThread(UpdateViewModelIsLockedStates);
                    RaisePropertyChanged(() => SmartPlugsCollection);
                }
            }
        }

        public override MvxCommand UnLockAction
        {
            get
            {
                // A new command is built on each read of the property.
                return new MvxCommand(() =>
                {
                    // Users authenticated for DELTA open the InsightLOS product page; all others
                    // are sent to the Account tab through a messenger message.
                    if (_authenticationService.IsAuthenticatedForDELTA)
                    {
                        ShowViewModel<ProductViewModel>(new ProductParameter { ProductId = (int)DeltaProduct.ProductId.InsightLOS });
                    }
                    else
                    {
                        Messenger.Publish(new RequestTabbarNavigationMessage(this)
                        {
                            TabbarItemToNavigate = TabbarItem.Account
                        });
                    }
                });
            }
        }

        private void UpdateViewModelIsLockedStates()
        {
            foreach (var vm in SmartPlugsCollection.ToList())
            {
                vm.IsLocked = IsLocked;
            }
        }
    }
}
