/*
 * Wraps one modem advice category with its advice view models, a read-only title and description,
 * and a ShowDetail flag; Initialize takes the category.
 */
using SmartHome.Models.Modem;
using System.Collections.Generic;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IModemAdviceCategoryViewModel
    {
        ModemAdviceCategory AdviceCategory { get; set; }
        List<ModemAdviceViewModel> Advices { get; set; }

        string AdviceCategoryTitle { get; }
        string AdviceCategoryDescription { get; }

        bool ShowDetail { get; set; }
        void Initialize(ModemAdviceCategory forAdviceCategory);
    }
}
