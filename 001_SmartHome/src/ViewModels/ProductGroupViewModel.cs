using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using SmartHome.Common.Enums;
using SmartHome.Models.Product;
using SmartHome.Services.Helper;
using SmartHome.Services.Interface;

namespace SmartHome.ViewModels
{
    /// <summary>
    /// The product group overview view model
    /// </summary>
    public class ProductGroupViewModel : BaseViewModel
    {
        private readonly IDataService _dataService;

        private ProductGroup _productGroup;

        private string _headerImageKey;
        private string _title;
        private string _subTitle;
        private string _contentTitle;
        private string _content;
        private string _itemsHeader;

        /// <summary>
        /// Gets the item selected command.
        /// </summary>
        public ICommand ItemSelectedCommand { get; }

        /// <summary>
        /// Gets or sets a flag indicating if the device selection viewmodel has been initialized
        /// </summary>
        public bool IsInitialized { get; set; }

        /// <summary>
        /// Gets or sets the key of the header image to be shown
        /// </summary>
        public string HeaderImageKey
        {
            get { return _headerImageKey; }
            set { SetProperty(ref _headerImageKey, value); }
        }

        /// <summary>
        /// Gets or sets the title to be shown
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Gets or sets the subtitle to be shown
        /// </summary>
        public string SubTitle
        {
            get { return _subTitle; }
            set { SetProperty(ref _subTitle, value); }
        }

        /// <summary>
        /// Gets or sets the content title to be shown
        /// </summary>
        public string ContentTitle
        {
            get { return _contentTitle; }
            set { SetProperty(ref _contentTitle, value); }
        }

        /// <summary>
        /// Gets or sets the content to be shown
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        /// <summary>
        /// Gets or sets the items header text.
        /// </summary>
        public string ItemsHeader
        {
            get { return _itemsHeader; }
            set { SetProperty(ref _itemsHeader, value); }
        }

        /// <summary>
        /// Gets or sets the collection of products
        /// </summary>
        public ObservableCollection<OrderableProduct> Items { get; set; }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductGroupViewModel"/> class.
        /// </summary>
        /// <param name="dataService">The data service.</param>
        public ProductGroupViewModel(IDataService dataService)
        {
            // Load returns early while this is true, so the group's data is fetched only once per
            // instance.
            IsInitialized = false;
            _dataService = dataService;

            Items = new ObservableCollection<OrderableProduct>();
            ItemSelectedCommand = new MvxCommand<OrderableProduct>(ItemSelected);
        }
        #endregion

        /// <summary>
        /// Init the view model with the given product group
        /// </summary>
        /// <param name="productGroup">The product group to init the view with</param>
        public void Init(ProductGroup productGroup)
        {
            _productGroup = productGroup;
        }

        /// <summary>
        /// Navigated to current vm
        /// </summary>
        public override void OnNavigatedTo()
        {
            // Load runs on a worker thread; every change to Items is therefore marshalled to the
            // main thread.
            Task.Run(async () => { await Load(); });
        }

        /// <summary>
        /// Loads the model into views.
        /// </summary>
        public async Task Load()
        {
            // IsInitialized is set only at the end of a successful Load, so a Load that throws
            // leaves it false and the next navigation tries again.
            if (IsInitialized)
            {
                return;
            }

            SetBusyState(true);

            // Clear all old data

            InvokeOnMainThread(() =>
            {
                // Clearing is queued to the main thread before the later Add calls, so the adds
                // come after the clear in order.
                Items.Clear();
            });

            switch (_productGroup)
            {
                case ProductGroup.Wifi:
                    // Load the overall selection page

                    HeaderImageKey = "productgroup_header_wifi";
                    // The returned document is ignored; the header texts are set inside
                    // LoadMainText as a side effect.
                    LoadMainText("SmartHome.Data.ProductGroup.wifi.xml");

                    // Load all devices from server

                    var deviceList = await _dataService.GetAllProducts();

                    // Store this list in the Devices array

                    if (deviceList?.Products != null)
                    {
                        foreach (var item in deviceList.Products)
                        {
                            // Each product is queued separately, so the list fills one item at a
                            // time on the UI thread.
                            InvokeOnMainThread(() =>
                            {
                                // Store this result in the view model
                                Items.Add(item);
                            });
                        }
                    }

                    break;
                default:
                    // Any group other than Wifi throws before the busy state is cleared or
                    // IsInitialized is set.
                    throw new ArgumentOutOfRangeException();
            }

            IsInitialized = true;
            SetBusyState(false);
        }
        /// <summary>
        /// Opens the detailpage of a selected device.
        /// </summary>
        /// <param name="item">The selected item.</param>
        private void ItemSelected(OrderableProduct item)
        {
            if (item == null)
            {
                return;
            }

            // The product crosses navigation as a JSON string, so the detail view model gets a
            // copy and not the same instance.
            var itemAsJson = Mvx.Resolve<IMvxJsonConverter>().SerializeObject(item);

            // Open up product detail
            ShowViewModel<ProductDetailViewModel>(new { parameter = itemAsJson, productGroup = _productGroup });
        }

        /// <summary>
        /// Loads the main text of the given resource file.
        /// </summary>
        /// <param name="resourceFile">The resource file.</param>
        private XDocument LoadMainText(string resourceFile)
        {
            // Load main content of the given resource file

            var docAsString = FileService.ReadResourceContent(resourceFile, Encoding.UTF8);

            // A missing or empty resource leaves the header texts unchanged.
            if (string.IsNullOrEmpty(docAsString))
            {
                return null;
            }

            // Malformed XML is caught and gives null, and the texts keep their earlier values.
            try
            {
                // Convert to XDocument

                var xDoc = XDocument.Parse(docAsString);

                InvokeOnMainThread(() =>
                {
                    // Each missing element gives a null text, because the null-conditional chain
                    // stops at the first missing link.
                    Title = xDoc.Root?.Element("title")?.Value;
                    SubTitle = xDoc.Root?.Element("subtitle")?.Value;
                    ContentTitle = xDoc.Root?.Element("contenttitle")?.Value;
                    Content = xDoc.Root?.Element("content")?.Value;
                    ItemsHeader = xDoc.Root?.Element("itemsheader")?.Value;
                });

                return xDoc;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
