/*
 * Exposes one navigation request per tab, each naming the view model to show and passing no
 * parameters or presentation hints. A fresh request object is built on every read, so callers
 * never share one.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;

namespace SmartHome.ViewModels
{
	public class TabBarViewModel : BaseViewModel
	{

		public MvxViewModelRequest Home {
			get {
				return new MvxViewModelRequest<HomeViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest Activities {
			get {
				return new MvxViewModelRequest<ActivitiesViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest Usage {
			get {
				return new MvxViewModelRequest<UsageViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest Devices {
			get {
				return new MvxViewModelRequest<DevicesViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest Version {
			get {
				// The Version tab opens FeedbackViewModel; no view model named after versions is
				// used.
				return new MvxViewModelRequest<FeedbackViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest Settings {
			get {
				return new MvxViewModelRequest<SettingsViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest Account {
			get {
				return new MvxViewModelRequest<AccountViewModel>(null, null, null);
			}
		}

		public MvxViewModelRequest More {
			get {
				return new MvxViewModelRequest<MoreViewModel>(null, null, null);
			}
		}
	}
}
