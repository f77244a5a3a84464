/*
 * Builds the order summary for a single product passed in as JSON and places the order. Init
 * splits the product into a product line and a discount line, and TotalPrice nets them against
 * each other. ConfirmCommand runs Confirm, which submits the product and shows a confirmation or
 * failure alert. Payment and shipping default to internet invoice and default shipping.
 */
namespace SmartHome.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using Common;
    using Common.Enums;
    using Localization;
    using Models.Product;
    using MvvmCross.Core.ViewModels;
    using MvvmCross.Platform.Platform;
    using Services.Interface;

    public class OrderConfirmationViewModel : BaseViewModel
    {
        private readonly IDataService _dataService;

        public OrderConfirmationViewModel(IDataService dataService)
        {
            _dataService = dataService;
            OrderLines = new ObservableCollection<OrderableProduct>();
            PaymentMethod = PaymentMethod.InternetInvoice;
            ShippingMethod = ShippingMethod.Default;

            // The command is created once here and calls Confirm, which reads the OrderLines that
            // Init fills.
            ConfirmCommand = new MvxCommand(Confirm);
        }

        /// <summary>
        /// A null or empty parameter leaves OrderLines empty; otherwise it adds exactly two lines,
        /// the product and its discount.
        /// </summary>
        public void Init(string parameter)
        {
            if (string.IsNullOrEmpty(parameter))
            {
                return;
            }

            var product = MvvmCross.Platform.Mvx.Resolve<IMvxJsonConverter>().DeserializeObject<OrderableProduct>(parameter);
            // The discount is added back into the product price so the product line shows the
            // price before discount, e.g. PriceIncTax 100 with Discount 20 becomes 120, and the
            // discount line then holds 20.
            product.Attributes.Price.PriceIncTax += product.Attributes.Price.Discount;
            OrderLines.Add(product);
            OrderLines.Add(new OrderableProduct
            {
                Attributes = new OrderableProductAttributes
                {
                    Title = product.Attributes.DiscountText,
                    Name = product.Attributes.DiscountText,
                    Price = new Price
                    {
                        PriceIncTax = product.Attributes.Price.Discount
                    },
                    IsDiscount = true
                }
            });
        }

        public ICommand ConfirmCommand { get; set; }

        /// <summary>
        /// Every exception is caught here, including those from an empty OrderLines or a missing
        /// order id, and results in the failure alert after the busy state is cleared.
        /// </summary>
        private async void Confirm()
        {
            var localization = App.LocalizationProvider;
            var sendOrderMessage = localization.GetText("", "OrderConfirmationViewModel", "SendOrderBusyText");
            SetBusyState(true, sendOrderMessage);
            try
            {
                // Only the first line, the product, is sent; the discount line is never submitted.
                var confirmation = await _dataService.SetOrder(OrderLines.First().Id);
                // A null confirmation or an empty OrderId is treated as a failure by throwing into
                // the catch below.
                if (string.IsNullOrEmpty(confirmation?.OrderId))
                {
                    throw new Exception();
                }

                SetBusyState(false);
                var confirmationMessage = localization.GetText("", "OrderConfirmationViewModel", "Confirmation");
                var title = localization.GetText("", "OrderConfirmationViewModel", "ConfirmationTitle");
                // The localized confirmation text is used as a format string, with the returned
                // order id filling its placeholder.
                _userDialogs.Alert(string.Format(confirmationMessage, confirmation.OrderId), title);
            }
            catch (Exception)
            {
                SetBusyState(false);
                var orderFailureMessage = localization.GetText("", "OrderConfirmationViewModel", "OrderFailure");
                var orderFailureTitle = localization.GetText("", "OrderConfirmationViewModel", "OrderFailureTitle");
                _userDialogs.Alert(orderFailureMessage, orderFailureTitle);
            }
        }

        public ShippingMethod ShippingMethod { get; set; }

        public PaymentMethod PaymentMethod { get; set; }

        /// <summary>
        /// Discount lines are subtracted, e.g. a product line of 120 and a discount line of 20 give
        /// 100; an empty order gives 0.
        /// </summary>
        public double TotalPrice
        {
            get { return OrderLines.Sum(o => o.Attributes.IsDiscount ? -o.Attributes.Price.PriceIncTax : o.Attributes.Price.PriceIncTax); }
        }

        public ObservableCollection<OrderableProduct> OrderLines { get; }
    }
}
