// Stand-in for the MvvmCross 4.x navigation conventions (MvvmCross.Core.ViewModels): parameter
// objects are flattened to string bundles, and the view-model loader builds the target through
// the container, calls each public Init by reflection (parameters matched by name, a missing key
// gives the default) and then Start.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.Platform;
using MvvmCross.Platform.IoC;

namespace MvvmCross.Core.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
        object Read(Type type);
    }

    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data ?? new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; private set; }

        /// <summary>Creates the object and sets each writable property from the key of its name.</summary>
        public object Read(Type type)
        {
            var result = Activator.CreateInstance(type);
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                string text;
                if (Data.TryGetValue(property.Name, out text))
                    property.SetValue(result, MvxStringToTypeParser.Parse(property.PropertyType, text));
            }
            return result;
        }

        /// <summary>The simple-typed public properties of the object, as invariant strings.</summary>
        public static IDictionary<string, string> ToSimplePropertyDictionary(object input)
        {
            if (input is IDictionary<string, string> dictionary)
                return dictionary;
            var result = new Dictionary<string, string>();
            if (input == null)
                return result;
            foreach (var property in input.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0
                    && MvxStringToTypeParser.TypeSupported(property.PropertyType))
                    result[property.Name] = ToInvariantString(property.GetValue(input));
            }
            return result;
        }

        private static string ToInvariantString(object value)
        {
            if (value is DateTime date)
                return date.ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }

    public static class MvxStringToTypeParser
    {
        public static bool TypeSupported(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type == typeof(string) || type.IsPrimitive || type.IsEnum || type == typeof(decimal)
                || type == typeof(Guid) || type == typeof(DateTime);
        }

        public static object Parse(Type type, string text)
        {
            var underlying = Nullable.GetUnderlyingType(type);
            if (text == null || (underlying != null && text.Length == 0))
                return type.IsValueType && underlying == null ? Activator.CreateInstance(type) : null;
            type = underlying ?? type;
            if (type == typeof(string))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text, true);
            if (type == typeof(Guid))
                return Guid.Parse(text);
            if (type == typeof(DateTime))
                return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        /// <summary>
        /// Unlike MvvmCross, whose loader also takes a saved-state bundle and reloads it into the
        /// view model after Init and before Start, this stub takes only the request, so the
        /// request's parameters are the view model's only input.
        /// </summary>
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var type = request.ViewModelType;
            var viewModel = (IMvxViewModel)(type.IsInterface
                ? MvxSimpleIoCContainer.Instance.Resolve(type)
                : Mvx.IocConstruct(type));
            var bundle = new MvxBundle(request.ParameterValues);
            foreach (var init in viewModel.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                         .Where(m => m.Name == "Init" && !m.IsAbstract))
            {
                init.Invoke(viewModel, Arguments(init.GetParameters(), bundle));
            }
            viewModel.Start();
            return viewModel;
        }

        private static object[] Arguments(ParameterInfo[] parameters, IMvxBundle bundle)
        {
            if (parameters.Length == 1 && typeof(IMvxBundle).IsAssignableFrom(parameters[0].ParameterType))
                return new object[] { bundle };
            if (parameters.Length == 1 && !MvxStringToTypeParser.TypeSupported(parameters[0].ParameterType))
                return new[] { bundle.Read(parameters[0].ParameterType) };
            return parameters.Select(p =>
            {
                string text;
                bundle.Data.TryGetValue(p.Name, out text);
                return MvxStringToTypeParser.Parse(p.ParameterType, text);
            }).ToArray();
        }
    }
}
