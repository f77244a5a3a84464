// Stand-in for the support library's preference screens (Android.Support.V7.Preferences): a
// preference fragment reads its preferences from the app's Resources/xml file and shows each
// on/off preference as a switch; a change goes to the preference's PreferenceChange handlers
// and, unless one refuses it, into the default shared preferences under the preference's key.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Support.V7.Preferences
{
    public abstract partial class PreferenceFragmentCompat : V4.App.Fragment
    {
        private readonly List<Preference> _preferences = new List<Preference>();

        public abstract void OnCreatePreferences(Bundle savedInstanceState, string rootKey);

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            OnCreatePreferences(savedInstanceState, null);
        }

        /// <summary>
        /// Adds the preferences of an xml file: every element with an android:key, its
        /// android:title and android:defaultValue.
        /// </summary>
        public void AddPreferencesFromResource(int preferencesResId)
        {
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (var element in XDocument.Parse(Android.App.Device.ReadResource("xml", "Xml", preferencesResId)).Descendants())
            {
                var key = element.Attribute(android + "key")?.Value;
                if (key != null)
                    _preferences.Add(new Preference(key, Android.App.Device.Text(element.Attribute(android + "title")?.Value), element.Attribute(android + "defaultValue")?.Value == "true"));
            }
        }

        public Preference FindPreference(string key) => _preferences.FirstOrDefault(p => p.Key == key);

        /// <summary>A list with one switch per preference.</summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var list = new LinearLayout(Activity) { Orientation = Orientation.Vertical };
            foreach (var preference in _preferences)
                list.AddView(preference.CreateView(Activity));
            return list;
        }
    }

    /// <summary>An on/off preference kept in the default shared preferences.</summary>
    public partial class Preference : Java.Lang.Object
    {
        private readonly bool _defaultValue;

        internal Preference(string key, string title, bool defaultValue)
        {
            Key = key;
            Title = title;
            _defaultValue = defaultValue;
        }

        public string Key { get; }
        public string Title { get; }

        public event EventHandler<PreferenceChangeEventArgs> PreferenceChange;

        private static ISharedPreferences Store => Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);

        internal View CreateView(Context context)
        {
            var view = new Switch(context) { Text = Title, Checked = Store.GetBoolean(Key, _defaultValue) };
            view.CheckedChange += (sender, e) =>
            {
                if (e.IsChecked == Store.GetBoolean(Key, _defaultValue))
                    return;
                var change = new PreferenceChangeEventArgs(true, this, e.IsChecked);
                PreferenceChange?.Invoke(this, change);
                if (change.Handled)
                    Store.Edit().PutBoolean(Key, e.IsChecked).Apply();
                else
                    view.Checked = !e.IsChecked;
            };
            return view;
        }

        public partial class PreferenceChangeEventArgs : EventArgs
        {
            public PreferenceChangeEventArgs(bool handled, Preference preference, Java.Lang.Object newValue)
            {
                Handled = handled;
                Preference = preference;
                NewValue = newValue;
            }

            /// <summary>True (the default) lets the change be stored.</summary>
            public bool Handled { get; set; }
            public Preference Preference { get; }
            public Java.Lang.Object NewValue { get; }
        }
    }
}
