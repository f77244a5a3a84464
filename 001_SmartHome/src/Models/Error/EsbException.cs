/*
 * An exception carrying an error code, a title and a detail; the base constructor gets no message.
 */
using System;

namespace SmartHome.Models.Error
{
    public class EsbException : Exception
    {
        public EsbException(int code, string title, string detail)
        {
            Code = code;
            Title = title;
            Detail = detail;
        }

        public int Code { get; set; }

        public string Title { get; set; }

        public string Detail { get; set; }
    }
}
