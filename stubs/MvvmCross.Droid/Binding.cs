// Stand-in for MvvmCross data binding on Android: the MvxBind / MvxLang attributes of inflated
// layouts and the fluent CreateBinding bind view properties to view-model paths (watched through
// INotifyPropertyChanged, written back from text inputs and check boxes), through value converters
// found by class name; list views build one bound row per item of their ItemsSource.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using MvvmCross.Localization;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>The bindings of one view tree, all fed from one data context.</summary>
    public partial class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxBinding> _bindings = new List<MvxBinding>();
        private object _dataContext;

        public object DataContext
        {
            get { return _dataContext; }
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings)
                    binding.SetSource(value);
            }
        }

        internal void Add(MvxBinding binding)
        {
            _bindings.Add(binding);
            binding.SetSource(_dataContext);
        }
    }

    public static partial class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescription CreateBinding(this IMvxBindingContextOwner owner, object target = null) =>
            new MvxFluentBindingDescription(owner, target ?? owner);
    }

    public partial class MvxFluentBindingDescription
    {
        private readonly IMvxBindingContextOwner _owner;
        private readonly object _target;
        private string _targetName;
        private string _path;

        public MvxFluentBindingDescription(IMvxBindingContextOwner owner, object target)
        {
            _owner = owner;
            _target = target;
        }

        public MvxFluentBindingDescription For(string targetName)
        {
            _targetName = targetName;
            return this;
        }

        public MvxFluentBindingDescription To<TSource>(Expression<Func<TSource, object>> sourcePath)
        {
            var body = sourcePath.Body is UnaryExpression unary ? unary.Operand : sourcePath.Body;
            var names = new List<string>();
            for (var member = body as MemberExpression; member != null; member = member.Expression as MemberExpression)
                names.Insert(0, member.Member.Name);
            _path = string.Join(".", names);
            return this;
        }

        public void Apply() => ((MvxBindingContext)_owner.BindingContext).Add(new MvxBinding(_target, _targetName, _path, null, null, null, null));
    }
}

namespace MvvmCross.Binding.Droid.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
    }

    public static partial class MvxAndroidBindingContextHelpers
    {
        private const string ResAuto = "http://schemas.android.com/apk/res-auto";

        /// <summary>Inflates the layout and binds every view of it to the context's data.</summary>
        public static View Inflate(Context context, int layoutResId, IMvxBindingContext bindingContext)
        {
            var view = LayoutInflater.From(context).Inflate(layoutResId, null);
            Bind(view, (MvxBindingContext)bindingContext);
            return view;
        }

        private static void Bind(View view, MvxBindingContext context)
        {
            foreach (var binding in Parse(view, view.Attributes?.GetAttributeValue(ResAuto, "MvxBind"), false)
                         .Concat(Parse(view, view.Attributes?.GetAttributeValue(ResAuto, "MvxLang"), true)))
                context.Add(binding);
            if (view is ViewGroup group && !(view is IMvxItemsView))
                for (var i = 0; i < group.ChildCount; i++)
                    Bind(group.GetChildAt(i), context);
        }

        /// <summary>"Target Path, Converter=Name, ConverterParameter=Value, FallbackValue=Value; ..."</summary>
        private static IEnumerable<MvxBinding> Parse(View view, string description, bool language)
        {
            if (string.IsNullOrWhiteSpace(description))
                yield break;
            foreach (var part in description.Split(';').Select(p => p.Trim()).Where(p => p.Length > 0))
            {
                var space = part.IndexOf(' ');
                var target = space < 0 ? part : part.Substring(0, space);
                var clauses = (space < 0 ? "" : part.Substring(space + 1)).Split(',').Select(c => c.Trim()).ToList();
                string Option(string name) => clauses.Skip(1).Where(c => c.StartsWith(name + "=")).Select(c => c.Substring(name.Length + 1).Trim('\'', '"')).FirstOrDefault();
                var converter = Option("Converter");
                yield return new MvxBinding(view, target, language ? "TextSource" : clauses[0], converter == null ? null : MvxConverters.Find(converter),
                    Option("ConverterParameter"), Option("FallbackValue"), language ? clauses[0] : null);
            }
        }

        /// <summary>Fragments and dialogs inflate their layout bound to their own view model.</summary>
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup) =>
            Inflate((owner as Android.Support.V4.App.Fragment)?.Activity ?? Application.Context, resourceId, owner.BindingContext);
    }
}

namespace MvvmCross.Binding
{
    /// <summary>One target property bound to one source path.</summary>
    public sealed partial class MvxBinding
    {
        private readonly object _target;
        private readonly string _targetName;
        private readonly string[] _path;
        private readonly IMvxValueConverter _converter;
        private readonly object _converterParameter;
        private readonly object _fallback;
        private readonly string _languageKey;
        private readonly List<Action> _unsubscribe = new List<Action>();
        private object _source;
        private bool _updatingTarget;
        private ICommand _command;

        public MvxBinding(object target, string targetName, string path, IMvxValueConverter converter, object converterParameter, object fallback, string languageKey)
        {
            _target = target;
            _targetName = targetName;
            _path = string.IsNullOrEmpty(path) || path == "." ? new string[0] : path.Split('.');
            _converter = converter;
            _converterParameter = converterParameter;
            _fallback = fallback;
            _languageKey = languageKey;
            ListenToTarget();
        }

        public void SetSource(object source)
        {
            _source = source;
            Resubscribe();
            UpdateTarget();
        }

        private void Resubscribe()
        {
            _unsubscribe.ForEach(u => u());
            _unsubscribe.Clear();
            var current = _source;
            foreach (var name in _path)
            {
                if (current is INotifyPropertyChanged observable)
                {
                    PropertyChangedEventHandler handler = (s, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                        {
                            Resubscribe();
                            UpdateTarget();
                        }
                    };
                    observable.PropertyChanged += handler;
                    _unsubscribe.Add(() => observable.PropertyChanged -= handler);
                }
                current = current?.GetType().GetProperty(name)?.GetValue(current);
            }
        }

        private object SourceValue()
        {
            var current = _source;
            foreach (var name in _path)
                current = current?.GetType().GetProperty(name)?.GetValue(current);
            if (_languageKey != null)
                current = (current as IMvxLanguageBinder)?.GetText(_languageKey);
            if (_converter != null)
            {
                current = _converter.Convert(current, typeof(object), _converterParameter, CultureInfo.CurrentUICulture);
                if (current == MvxBindingConstant.UnsetValue)
                    current = _fallback;
            }
            return current;
        }

        private void UpdateTarget()
        {
            var value = SourceValue();
            Device.OnUiThread(() =>
            {
                _updatingTarget = true;
                try
                {
                    MvxTargets.Set(_target, _targetName, value, this);
                }
                finally
                {
                    _updatingTarget = false;
                }
            });
        }

        /// <summary>Text inputs and check boxes write the user's changes back to the source.</summary>
        private void ListenToTarget()
        {
            if (_targetName == "Text" && _target is EditText edit)
                edit.TextChanged += (s, e) => UpdateSource(edit.Text);
            else if (_targetName == "Checked" && _target is CompoundButton check)
                check.CheckedChange += (s, e) => UpdateSource(e.IsChecked);
            else if (_targetName == "Click" && _target is View view)
                view.Click += (s, e) => Execute(_command, null);
            else if (_targetName == "ItemClick" && _target is IMvxItemsView list)
                list.ItemClicked += item => Execute(_command, item);
        }

        internal ICommand Command
        {
            set { _command = value; }
        }

        private static void Execute(ICommand command, object parameter)
        {
            if (command != null && command.CanExecute(parameter))
                command.Execute(parameter);
        }

        private void UpdateSource(object value)
        {
            // A binding with a converter never writes user edits back in this stub, so text or
            // check changes through a converted binding are dropped. MvvmCross instead passes such
            // changes through the converter's ConvertBack for two-way bindings.
            if (_updatingTarget || _path.Length == 0 || _converter != null)
                return;
            var owner = _source;
            foreach (var name in _path.Take(_path.Length - 1))
                owner = owner?.GetType().GetProperty(name)?.GetValue(owner);
            var property = owner?.GetType().GetProperty(_path.Last());
            if (property?.CanWrite == true)
                property.SetValue(owner, MvxTargets.ConvertTo(value, property.PropertyType));
        }
    }

    /// <summary>How a value reaches each kind of target property.</summary>
    internal static class MvxTargets
    {
        public static void Set(object target, string name, object value, MvxBinding binding)
        {
            var view = target as View;
            switch (name)
            {
                case "Click":
                    binding.Command = value as ICommand;
                    return;
                case "ItemClick":
                    binding.Command = value as ICommand;
                    return;
                case "ItemsSource":
                    ((IMvxItemsView)target).ItemsSource = value as IEnumerable;
                    return;
                case "Visibility":
                    view.Visibility = value is ViewStates state ? state : Truthy(value) ? ViewStates.Visible : ViewStates.Gone;
                    return;
                case "Visible":
                    view.Visibility = Truthy(value) ? ViewStates.Visible : ViewStates.Gone;
                    return;
                case "Hidden":
                    view.Visibility = Truthy(value) ? ViewStates.Gone : ViewStates.Visible;
                    return;
            }
            // A target without the named property throws here, which stops the whole layout from
            // binding. MvvmCross instead logs a binding warning and carries on, leaving only that
            // property unbound.
            var property = target.GetType().GetProperty(name) ?? throw new InvalidOperationException(target.GetType().Name + " has no property " + name);
            property.SetValue(target, ConvertTo(value, property.PropertyType));
        }

        private static bool Truthy(object value) => value is bool flag ? flag : value != null && !(value is string text && text.Length == 0);

        public static object ConvertTo(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (type == typeof(string))
                return value.ToString();
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.CurrentUICulture);
        }
    }

    /// <summary>Value converters by name: the class name without "ValueConverter" or "Converter".</summary>
    internal static class MvxConverters
    {
        private static Dictionary<string, Type> _byName;

        public static IMvxValueConverter Find(string name)
        {
            if (_byName == null)
            {
                var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .Where(t => typeof(IMvxValueConverter).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null);
                _byName = new Dictionary<string, Type>();
                foreach (var type in types)
                    _byName[type.Name.EndsWith("ValueConverter") ? type.Name.Substring(0, type.Name.Length - 14)
                            : type.Name.EndsWith("Converter") ? type.Name.Substring(0, type.Name.Length - 9) : type.Name] = type;
            }
            // An unknown converter name throws in this stub. MvvmCross logs an error for a
            // converter name it cannot find and builds the binding without a converter.
            return _byName.TryGetValue(name, out var found)
                ? (IMvxValueConverter)Activator.CreateInstance(found)
                : throw new InvalidOperationException("No value converter " + name);
        }
    }
}

namespace MvvmCross.Binding.Droid.Views
{
    /// <summary>A view with one bound row per item of its ItemsSource.</summary>
    public interface IMvxItemsView
    {
        IEnumerable ItemsSource { get; set; }
        event Action<object> ItemClicked;
    }

    /// <summary>Builds the rows of an items view from its item template (local:MvxItemTemplate).</summary>
    internal sealed class MvxItemsPresenter
    {
        private readonly ViewGroup _owner;
        private readonly int _template;
        private IEnumerable _items;

        public MvxItemsPresenter(ViewGroup owner, IAttributeSet attrs)
        {
            _owner = owner;
            var template = attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "MvxItemTemplate");
            _template = template == null ? 0 : Device.ResourceId("Layout", template.Substring(template.IndexOf('/') + 1)) ?? 0;
        }

        public List<object> Items { get; } = new List<object>();

        public IEnumerable ItemsSource
        {
            get { return _items; }
            set
            {
                if (_items is INotifyCollectionChanged oldItems)
                    oldItems.CollectionChanged -= OnCollectionChanged;
                _items = value;
                if (_items is INotifyCollectionChanged newItems)
                    newItems.CollectionChanged += OnCollectionChanged;
                Rebuild();
            }
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Device.OnUiThread(Rebuild);

        private void Rebuild()
        {
            // Any change to the items removes and re-inflates every row, each with a fresh binding
            // context. For a list view this differs from MvvmCross, whose MvxListView creates its
            // rows through an adapter as they are needed.
            _owner.RemoveAllViews();
            Items.Clear();
            foreach (var item in _items?.Cast<object>().ToList() ?? new List<object>())
            {
                var context = new MvxBindingContext { DataContext = item };
                var row = Binding.Droid.BindingContext.MvxAndroidBindingContextHelpers.Inflate(_owner.Context, _template, context);
                // A list or grid view shows each item in a list item view holding the template.
                _owner.AddView(_owner is AbsListView ? new MvxListItemView(_owner.Context, row, item) : row);
                Items.Add(item);
            }
        }
    }

    public partial class MvxListView : ListView, IMvxItemsView
    {
        private readonly MvxItemsPresenter _presenter;

        public MvxListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _presenter = new MvxItemsPresenter(this, attrs);
        }

        public IEnumerable ItemsSource
        {
            get { return _presenter.ItemsSource; }
            set { _presenter.ItemsSource = value; }
        }

        public event Action<object> ItemClicked;

        public override bool PerformItemClick(View view, int position)
        {
            base.PerformItemClick(view, position);
            ItemClicked?.Invoke(_presenter.Items[position]);
            return true;
        }
    }

    public partial class MvxLinearLayout : LinearLayout, IMvxItemsView
    {
        private readonly MvxItemsPresenter _presenter;

        public MvxLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _presenter = new MvxItemsPresenter(this, attrs);
        }

        public IEnumerable ItemsSource
        {
            get { return _presenter.ItemsSource; }
            set { _presenter.ItemsSource = value; }
        }

        public event Action<object> ItemClicked;

        protected override bool HasRows => true;

        protected override bool PerformRowTap(View row)
        {
            ItemClicked?.Invoke(_presenter.Items[IndexOfChild(row)]);
            return true;
        }
    }
}

namespace MvvmCross.Plugins.Visibility
{
    using MvvmCross.Platform.Plugins;

    public partial class PluginLoader : IMvxPluginLoader
    {
        public void EnsureLoaded()
        {
        }
    }
}
