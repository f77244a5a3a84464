/*
 * Adds two text lookups to any enum value. The first finds the Description attribute's text by
 * reflection and falls back to the value's name. The second fetches a translated string from
 * App.LocalizationProvider under the key TypeName.Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Core.Localization;
using MvvmCross.Core.ViewModels;
using MvvmCross.Platform;
using SmartHome.Models.Attributes;

namespace SmartHome.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// For example, ApplianceType.CoffeeMaker gives Koffiezetapparaat, while
        /// ApplianceType.Airco, which has no Description, gives Airco.
        /// </summary>
        public static string GetDescription(this Enum en)
        {
            return en.GetDescription<DescriptionAttribute>();
        }

        public static string GetDescription<TAttribute>(this Enum en) where TAttribute : DescriptionAttribute
        {
            // GetRuntimeField looks the field up by the value's name, so a value with no named
            // member (such as a combined or undefined number) yields no field, and the name is
            // returned.
            var fieldInfo = en.GetType()
                .GetRuntimeField(en.ToString());

            if (fieldInfo == null || fieldInfo.Name.Length <= 0) return en.ToString();

            // Subclasses of TAttribute also match, and when there are several matches only the
            // first one's Description is used.
            var attributes = fieldInfo.GetCustomAttributes(typeof(TAttribute), false);
            var list = attributes as IList<Attribute> ?? attributes.Cast<Attribute>().ToList();
            return !list.Any() ? en.ToString() : ((TAttribute)list.First()).Description;
        }

        public static T GetValueFromDescription<T>(this string description)
        {

            return default(T);
        }

        /// <summary>
        /// An example key is LoginPlatform.DeltaSSO. For an aliased value such as
        /// ModemClientState.NotSelected, ToString may give Disabled instead, and the key changes
        /// with it.
        /// </summary>
        public static string GetTranslatedEnumValue(this Enum en)
        {

            return App.LocalizationProvider.GetText("", EnumConstants.Enum, en.GetType().Name + "." + en);
        }

        /// <summary>
        /// string.Format throws FormatException when the translated text has a placeholder index
        /// beyond the supplied args.
        /// </summary>
        public static string GetTranslatedEnumValue(this Enum en, params object[] args)
        {
            return string.Format(App.LocalizationProvider.GetText("", EnumConstants.Enum, en.GetType().Name + "." + en), args);
        }

    }
}
