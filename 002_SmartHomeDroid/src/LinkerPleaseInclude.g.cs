using System;

using Android.Runtime;

namespace SmartHome.Droid
{
    public class LinkerPleaseInclude
    {
        public void Include (Android.Widget.Button button)
        {
            button.Click += (s, e) => {
                button.Text = button.Text ?? "";
            };
        }

        public void Include (Android.Widget.CheckBox checkBox)
        {
            checkBox.CheckedChange += (sender, args) => {
                checkBox.Checked = !checkBox.Checked;
            };
        }

        public void Include (Android.Widget.Switch @switch)
        {
            @switch.CheckedChange += (sender, args) => {
                @switch.Checked = !@switch.Checked;
            };
        }

        public void Include (Android.Views.View view)
        {
            view.Click += (s, e) => {
                view.ContentDescription = view.ContentDescription ?? "";
            };
        }

        public void Include (Android.Widget.TextView text)
        {
            text.AfterTextChanged += (sender, args) => {
                text.Text = text.Text ?? "";
            };
            text.Hint = text.Hint ?? "";
        }

        public void Include (Android.Widget.CheckedTextView text)
        {
            text.AfterTextChanged += (sender, args) => {
                text.Text = text.Text ?? "";
            };
            text.Hint = text.Hint ?? "";
        }

        public void Include (Android.Widget.CompoundButton cb)
        {
            cb.CheckedChange += (sender, args) => {
                cb.Checked = !cb.Checked;
            };
        }

        public void Include (Android.Widget.SeekBar sb)
        {
            sb.ProgressChanged += (sender, args) => {
                sb.Progress = sb.Progress+1;
            };
        }

        public void Include(Android.Widget.RadioGroup radioGroup)
        {
            radioGroup.CheckedChange += (sender, args) => {
                radioGroup.Check(args.CheckedId);
            };
        }

        public void Include(Android.Widget.RadioButton radioButton)
        {
            radioButton.CheckedChange += (sender, args) => {
                radioButton.Checked = args.IsChecked;
            };
        }

        public void Include (Android.Widget.RatingBar ratingBar)
        {
            ratingBar.RatingBarChange += (sender, args) => {
                ratingBar.Rating = 0 + ratingBar.Rating;
            };
        }

        public void Include (Android.App.Activity act)
        {
            act.Title = act.Title ?? "";
        }

        public void Include (System.Collections.Specialized.INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) => {
                var x = "" + e.Action + e.NewItems + e.NewStartingIndex + e.OldItems + e.OldStartingIndex;
                };
        }

        public void Include (System.Windows.Input.ICommand command)
        {
            command.CanExecuteChanged += (s, e) => { if (command.CanExecute(null)) command.Execute(null); };
        }

        public void Include (MvvmCross.Platform.IoC.MvxPropertyInjector injector)
        {
            injector = new MvvmCross.Platform.IoC.MvxPropertyInjector();
        }

        public void Include (System.ComponentModel.INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) => {
                var s = e.PropertyName;
            };
        }

        public void Include (MvvmCross.Binding.BindingContext.MvxTaskBasedBindingContext context)
        {
            context.Dispose();
            new MvvmCross.Binding.BindingContext.MvxTaskBasedBindingContext().Dispose();
        }
    }
}
