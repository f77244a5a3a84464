/*
 * Exposes one modem advice as a settable property.
 */
using SmartHome.Models.Modem;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IModemAdviceViewModel
    {
        ModemAdvice Advice { get; set; }
    }
}
