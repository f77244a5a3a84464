/*
 * Lists advice category view models, with a command for selecting a category.
 */
using System.Collections.Generic;
using MvvmCross.Core.ViewModels;

namespace SmartHome.ViewModels.Interfaces
{
    public interface IModemAdvicesViewModel
    {
        List<IModemAdviceCategoryViewModel> AdviceCategories { get; }
        IMvxCommand OnCategorySelected { get; }
    }
}
