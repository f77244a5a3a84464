/*
 * Passes the text straight to JsonConvert.DeserializeObject, with no serializer settings of its
 * own.
 */
using Newtonsoft.Json;
using SmartHome.Core.Abstractions;

namespace SmartHome.Core.Implementations
{
    /// <summary>Reads JSON with Json.NET.</summary>
    public class ParserProvider : IParserProvider
    {
        public T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
