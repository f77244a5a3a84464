/*
 * Shows the details of one orderable product. Init stores the product group and rebuilds Item from
 * a JSON string. OnNavigatedTo runs Load on a background task. Load picks an embedded XML resource
 * for the group and copies the matching product's discount text and discount into Item. It then
 * sets the header image key, title and order-button text on the main thread. Order serializes Item
 * back to JSON and opens the order confirmation view model with it. Init must run before Load,
 * because Load reads the stored group and Item.Attributes.Reference.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using MvvmCross.Platform.Platform;
using SmartHome.Common.Enums;
using SmartHome.Models.Product;
using SmartHome.Services.Helper;

namespace SmartHome.ViewModels
{
    public class ProductDetailViewModel : BaseViewModel
    {
        private ProductGroup _productGroup;
        private string _headerImageKey;
        private string _title;
        private string _commandText;

        public ProductDetailViewModel()
        {
            // Created in the constructor so the command can be bound before Init or Load have run.
            OrderCommand = new MvxCommand(Order);
        }

        /// <summary>
        /// The group is stored even when the parameter is empty; in that case Item is not set here.
        /// </summary>
        public void Init(string parameter, ProductGroup productGroup)
        {
            _productGroup = productGroup;

            if (string.IsNullOrEmpty(parameter))
            { return; }

            var jsonConverter = Mvx.Resolve<IMvxJsonConverter>();
            Item = jsonConverter.DeserializeObject<OrderableProduct>(parameter);
        }

        public void Load()
        {
            // The flag is set only after a group was handled, so the resource is read at most once
            // per instance once it succeeds.
            if (IsInitialized) return;

            switch (_productGroup)
            {
                case ProductGroup.wifi:

                    LoadTexts("SmartHome.Data.ProductGroup.wifi.xml");
                    break;

                // Only the wifi group maps to a resource; any other value throws and leaves
                // IsInitialized false.
                default:
                    throw new ArgumentOutOfRangeException();
            }
            IsInitialized = true;
        }

        public override void OnNavigatedTo()
        {
            // Runs on the thread pool so that reading the resource and parsing the XML stay off
            // the UI thread; the task is not awaited.
            Task.Run((() => { Load(); }));
        }

        private void LoadTexts(string resourceFile)
        {
            var content = FileService.ReadResourceContent(resourceFile, System.Text.Encoding.UTF8);

            // A missing or empty resource leaves Item and the page texts unchanged.
            if (string.IsNullOrEmpty(content)) { return; }

            try
            {
                var mainElement = System.Xml.Linq.XDocument.Parse(content);
                // The first product whose "reference" attribute equals the item's reference is
                // used; with no match nothing changes.
                var itemElement = mainElement.Root?.Descendants("product").FirstOrDefault(
                    p => p.Attribute("reference")?.Value == Item.Attributes.Reference);
                if (itemElement == null) { return; }
                Item.Attributes.DiscountText = itemElement.Element("discounttext")?.Value;
                Item.Attributes.Price.Discount = Convert.ToDouble(itemElement.Element("discount")?.Value,
                                                                  new System.Globalization.NumberFormatInfo()
                                                                  {
                                                                      CurrencyDecimalSeparator = "."
                                                                  });
                // Item's nested attributes were changed in place, so a change is raised on Item
                // itself to make bindings read them again.
                RaisePropertyChanged(() => Item);

                // Bound properties are set through the main thread because this method runs on the
                // background task started in OnNavigatedTo.
                InvokeOnMainThread(() =>
                {
                    HeaderImageKey = itemElement.Element("imagekey")?.Value;
                    Title = itemElement.Element("pagetitle")?.Value;
                    CommandText = itemElement.Element("ordertext")?.Value;
                });
            }
            catch (Exception)
            {
            }
        }

        private void Order()
        {
            var jsonConverter = Mvx.Resolve<IMvxJsonConverter>();
            // The product is passed on as a JSON string under the same "parameter" name that Init
            // reads.
            var jsonObject = jsonConverter.SerializeObject(Item);
            ShowViewModel<OrderConfirmationViewModel>(new { parameter = jsonObject });
        }

        public ICommand OrderCommand { get; set; }

        public bool IsInitialized { get; set; }

        public string HeaderImageKey
        {
            get { return _headerImageKey; }
            set { SetProperty(ref _headerImageKey, value); }
        }

        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }
        
        public string CommandText
        {
            get { return _commandText; }
            set { SetProperty(ref _commandText, value); }
        }

        public OrderableProduct Item { get; set; }
    }
}
