/*
 * Holds a banner's title, message and action command for binding; none of its setters raises a
 * change notification.
 */
using System;
using SmartHome.ViewModels.Interfaces;
using MvvmCross.Core.ViewModels;
using Newtonsoft.Json;

namespace SmartHome.ViewModels
{
    public class BannerViewModel : BaseViewModel, IBannerViewModel
    {
        private IMvxCommand _action;

        public string BannerTitle { get; set; }
        public string BannerMessage { get; set; }
        /// <summary>
        /// The setter assigns the field directly, so a new command replaced after binding does not
        /// reach the view.
        /// </summary>
        public IMvxCommand Action
        {
            get { return _action; }
            set
            {
                _action = value;
            }
        }
    }
}
