/*
 * A base for MvvmCross dialog fragments whose layout carries data bindings. Each subclass names
 * its layout through FragmentId. OnCreateView runs the base implementation and then
 * BindingInflate, which attaches the layout's bindings to the view model of type T. The view is
 * inflated with no parent.
 */
using System;
using Android.OS;
using Android.Views;
using MvvmCross.Core.ViewModels;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Binding.Droid.BindingContext;

namespace SmartHome.Droid.Fragments.Dialogs
{
    internal abstract class BaseDialogFragment<T> : MvxDialogFragment<T> where T : class, IMvxViewModel
    {
        protected BaseDialogFragment()
        {
        }

        protected BaseDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(
            javaReference, transfer)
        {
        }

        protected abstract int FragmentId { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(FragmentId, null);
        }

    }
}
