namespace SmartHome
{
    /// <summary>
    /// A product that the user connects by signing in to its platform.
    /// </summary>
    public class ConnectableProduct : Product
    {
        public string Name { get; set; }

        public bool IsAuthenticated { get; set; }
    }
}
