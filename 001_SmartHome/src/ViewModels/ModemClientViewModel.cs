/*
 * Wraps one modem blacklist client for display and holds its modem's MAC address and a bindable
 * State. The two commands turn taps into Released and Blocked events that pass the view model
 * itself, so a parent list can handle them with one shared handler; ModemClientSelectionViewModel
 * subscribes to Blocked.
 */
using MvvmCross.Core.ViewModels;
using SmartHome.Common.Enums;
using SmartHome.Models.Modem;
using System;
using System.Windows.Input;

namespace SmartHome.ViewModels
{
    public class ModemClientViewModel : BaseViewModel
    {
        private ModemClientState _state;


        public ModemClientViewModel(ModemBlackListClient client, string modemMacAddress)
        {
            // Every new item starts as Enabled; the parent list sets Selected only while a request
            // for it runs.
            State = ModemClientState.Enabled;
            Client = client;
            ModemMacAddress = modemMacAddress;
            ReleaseCommand = new MvxCommand(Release);
            BlockCommand = new MvxCommand(Block);
        }

        private void Release()
        {
            OnReleased(this);
        }

        private void Block()
        {
            OnBlocked(this);
        }

        public event EventHandler<ModemClientViewModel> Released;
        public event EventHandler<ModemClientViewModel> Blocked;


        public ICommand ReleaseCommand { get; }
        public ICommand BlockCommand { get; }


        public string ModemMacAddress { get; }

        public ModemBlackListClient Client { get; }

        public ModemClientState State
        {
            get => _state;
            set => SetProperty(ref _state, value);
        }

        protected virtual void OnReleased(ModemClientViewModel e)
        {
            Released?.Invoke(this, e);
        }

        protected virtual void OnBlocked(ModemClientViewModel e)
        {
            Blocked?.Invoke(this, e);
        }
    }
}
