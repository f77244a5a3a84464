namespace YahooWeatherNET.Exceptions
{
    using System;

    /// <summary>
    /// Exception thrown if there was an error parsing JSON
    /// </summary>
    public class WeatherParsingException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WeatherParsingException"/> class.
        /// </summary>
        /// <param name="_message">The message to show inside the exception.</param>
        /// <param name="_inner">The inner exception.</param>
        public WeatherParsingException(string _message, Exception _inner) : base(_message, _inner)
        {
        }
    }
}
