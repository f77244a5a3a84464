/*
 * Wraps a single modem advice so a category row can bind to it.
 */
using SmartHome.Models.Modem;
using SmartHome.ViewModels.Interfaces;

namespace SmartHome.ViewModels
{
    public class ModemAdviceViewModel : BaseViewModel, IModemAdviceViewModel
    {
        public ModemAdvice Advice { get; set; }
	}
}
