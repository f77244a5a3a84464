namespace SmartHome
{
    /// <summary>
    /// A product on the account screen: connected, available to connect, or a teaser that is
    /// available soon.
    /// </summary>
    public class Product
    {
        public int Id { get; set; }

        public bool Connected { get; set; }

        /// <summary>
        /// A disabled product ignores taps.
        /// </summary>
        public bool Disabled { get; set; }

        public bool IsTeaser { get; set; }
    }
}
