// Stand-in for the Java collections, dates and date formats the app hands to the chart
// (Java.Util.ArrayList, AbstractCollection, Calendar, Date; Java.Text.SimpleDateFormat;
// Java.Lang.IIterable): plain .NET lists and DateTime values behind the Java names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Java.Lang
{
    public interface IIterable : Android.Runtime.IJavaObject
    {
    }
}

namespace Java.Util
{
    /// <summary>A collection of Java objects, enumerable from .NET.</summary>
    public abstract partial class AbstractCollection : Lang.Object, Lang.IIterable, IEnumerable<Lang.Object>
    {
        protected readonly List<Lang.Object> Items = new List<Lang.Object>();

        public virtual bool Add(Lang.Object item)
        {
            Items.Add(item);
            return true;
        }

        public Lang.Object[] ToArray() => Items.ToArray();

        public IEnumerator<Lang.Object> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class ArrayList : AbstractCollection
    {
        public ArrayList()
        {
        }

        public ArrayList(int capacity)
        {
        }
    }

    public partial class Date : Lang.Object
    {
        public Date(DateTime time)
        {
            Time = time;
        }

        /// <summary>Stand-in only: the moment as a .NET local time.</summary>
        public DateTime Time { get; }
    }

    public partial class Calendar : Lang.Object
    {
        private Calendar(DateTime time)
        {
            Time = new Date(time);
        }

        public Date Time { get; set; }

        /// <summary>Stand-in only: a calendar set to a .NET local time.</summary>
        public static Calendar At(DateTime time) => new Calendar(time);

        public override string ToString() => Time.Time.ToString("s", CultureInfo.InvariantCulture);
    }
}

namespace Java.Text
{
    public abstract partial class DateFormat : Lang.Object
    {
        public abstract string Format(Util.Date date);
    }

    /// <summary>Formats with the pattern's letters as .NET reads them (HH, mm, ss, dd, MM, yyyy mean the same).</summary>
    public partial class SimpleDateFormat : DateFormat
    {
        private readonly string _pattern;

        public SimpleDateFormat(string pattern)
        {
            _pattern = pattern;
        }

        public override string Format(Util.Date date) => date.Time.ToString(_pattern, CultureInfo.CurrentCulture);
    }
}
