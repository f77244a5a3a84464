using System.Windows.Input;
using MvvmCross.Droid.Support.V7.RecyclerView;
using SmartHome.Core.Models;

namespace SmartHome.Droid.Adapters
{
    /// <summary>The controllers list: besides the items, the commands each row's menu offers.</summary>
    public class ControllerRecyclerAdapter : MvxRecyclerAdapter
    {
        public ICommand RemoveControllerCommand { get; set; }
        public ICommand ShowDevicesCommand { get; set; }
        public ICommand ShowEventsCommand { get; set; }
    }

    /// <summary>A list whose rows offer the commands of a command list in a popup menu.</summary>
    public class PopupMenuRecyclerAdapter : MvxRecyclerAdapter
    {
        public CommandListModel CommandList { get; set; }
    }
}
