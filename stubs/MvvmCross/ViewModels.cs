// Stand-in for MvvmCross.Core.ViewModels (4.x/5.0 shapes): property change notification, view
// models, the application and its start, and navigation requests. Requests go to the platform's
// IMvxViewDispatcher (MvvmCross.Core.Views), which the Android part implements.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using MvvmCross.Core.Views;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;

namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            var body = property.Body as UnaryExpression;
            var member = (MemberExpression)(body != null ? body.Operand : property.Body);
            RaisePropertyChanged(member.Member.Name);
        }

        public void RaisePropertyChanged([CallerMemberName] string whichProperty = "")
        {
            var args = new PropertyChangedEventArgs(whichProperty);
            InvokeOnMainThread(() => PropertyChanged?.Invoke(this, args));
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }

    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        private static IMvxViewDispatcher ViewDispatcher =>
            MvxSingleton<IMvxMainThreadDispatcher>.Instance as IMvxViewDispatcher;

        protected bool ShowViewModel<TViewModel>(object parameterValuesObject, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), new MvxBundle(MvxBundle.ToSimplePropertyDictionary(parameterValuesObject)), presentationBundle);
        }

        protected bool ShowViewModel<TViewModel>(IMvxBundle parameterBundle = null, IMvxBundle presentationBundle = null)
            where TViewModel : IMvxViewModel
        {
            return ShowViewModel(typeof(TViewModel), parameterBundle, presentationBundle);
        }

        private static bool ShowViewModel(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle)
        {
            var dispatcher = ViewDispatcher;
            return dispatcher != null
                && dispatcher.ShowViewModel(new MvxViewModelRequest(viewModelType, parameterBundle, presentationBundle, null));
        }

        protected bool Close(IMvxViewModel viewModel)
        {
            var dispatcher = ViewDispatcher;
            return dispatcher != null && dispatcher.ChangePresentation(new MvxClosePresentationHint(viewModel));
        }
    }

    public interface IMvxViewModel
    {
        void Init(IMvxBundle parameters);
        void Start();
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        protected MvxViewModel()
        {
        }

        public void Init(IMvxBundle parameters)
        {
            InitFromBundle(parameters);
        }

        protected virtual void InitFromBundle(IMvxBundle parameters)
        {
        }

        public virtual void Start()
        {
        }
    }

    public class MvxObservableCollection<T> : ObservableCollection<T>
    {
    }

    public class MvxRequestedBy
    {
    }

    public class MvxViewModelRequest
    {
        /// <summary>
        /// The requestedBy argument is ignored in this stub, whereas the MvvmCross request keeps it
        /// in a RequestedBy property; this stub has no such property.
        /// </summary>
        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle, MvxRequestedBy requestedBy)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data;
            PresentationValues = presentationBundle?.Data;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> ParameterValues { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }
    }

    public class MvxViewModelRequest<TViewModel> : MvxViewModelRequest where TViewModel : IMvxViewModel
    {
        public MvxViewModelRequest(IMvxBundle parameterBundle, IMvxBundle presentationBundle, MvxRequestedBy requestedBy)
            : base(typeof(TViewModel), parameterBundle, presentationBundle, requestedBy)
        {
        }
    }

    public abstract class MvxPresentationHint
    {
    }

    public class MvxClosePresentationHint : MvxPresentationHint
    {
        public MvxClosePresentationHint(IMvxViewModel viewModelToClose)
        {
            ViewModelToClose = viewModelToClose;
        }

        public IMvxViewModel ViewModelToClose { get; private set; }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            ShowViewModel<TViewModel>();
        }
    }

    public abstract class MvxApplication
    {
        public virtual void Initialize()
        {
        }

        /// <summary>The concrete types of the application's assembly that have a public constructor.</summary>
        protected IEnumerable<Type> CreatableTypes()
        {
            return GetType().Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && t.GetConstructors().Any());
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }
}

namespace MvvmCross.Core.Views
{
    using MvvmCross.Core.ViewModels;

    /// <summary>Implemented by the platform: shows the view of a request and closes views.</summary>
    public interface IMvxViewDispatcher : IMvxMainThreadDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
        bool ChangePresentation(MvxPresentationHint hint);
    }
}
