// Stand-in for MvvmCross.Platform.Core, .Platform.Platform, .Platform.UI and .Platform.Converters:
// the main-thread dispatcher seam, object extensions, the JSON converter interface, MvxColor and
// the value-converter bases.
using System;
using System.Globalization;

namespace MvvmCross.Platform.Core
{
    public interface IMvxMainThreadDispatcher
    {
        bool RequestMainThreadAction(Action action);
    }

    /// <summary>A platform service that registers itself as the one instance of TInterface.</summary>
    public abstract class MvxSingleton<TInterface> where TInterface : class
    {
        public static TInterface Instance { get; private set; }

        protected MvxSingleton()
        {
            // Here a second instance replaces the first, while MvvmCross's constructor throws when
            // an instance already exists.
            Instance = this as TInterface;
        }
    }

    public abstract class MvxMainThreadDispatchingObject
    {
        /// <summary>Runs the action through the platform's dispatcher, or at once when there is none.</summary>
        protected void InvokeOnMainThread(Action action)
        {
            var dispatcher = MvxSingleton<IMvxMainThreadDispatcher>.Instance;
            if (dispatcher == null)
                action();
            else
                dispatcher.RequestMainThreadAction(action);
        }
    }

    public static class MvxObjectExtensions
    {
        public static void DisposeIfDisposable(this object thing)
        {
            (thing as IDisposable)?.Dispose();
        }
    }
}

namespace MvvmCross.Platform.Platform
{
    public interface IMvxJsonConverter
    {
        T DeserializeObject<T>(string inputText);
        string SerializeObject(object toSerialise);
    }
}

namespace MvvmCross.Platform.UI
{
    public class MvxColor
    {
        public MvxColor(int red, int green, int blue, int alpha = 255)
        {
            R = red;
            G = green;
            B = blue;
            A = alpha;
        }

        public int R { get; private set; }
        public int G { get; private set; }
        public int B { get; private set; }
        public int A { get; private set; }
    }

    public interface IMvxNativeColor
    {
        object ToNative(MvxColor mvxColor);
    }
}

namespace MvvmCross.Platform.Converters
{
    /// <summary>
    /// This stub's interface declares only Convert, while MvvmCross's IMvxValueConverter also
    /// declares ConvertBack.
    /// </summary>
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public static class MvxBindingConstant
    {
        public static readonly object UnsetValue = new object();
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return MvxBindingConstant.UnsetValue;
        }
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return Convert((TFrom)value, targetType, parameter, culture);
            }
            catch (Exception)
            {
                return MvxBindingConstant.UnsetValue;
            }
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
