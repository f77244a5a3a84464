namespace SmartHome.Services.Implementation
{
    /// <summary>
    /// One REST request filter: Id filters fill the path, the others become query parameters.
    /// </summary>
    public class RestFilter
    {
        public RestFilterKey Key { get; set; }

        public string Value { get; set; }
    }
}
