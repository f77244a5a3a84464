namespace SmartHome.Navigation.Parameters
{
    /// <summary>
    /// One value for the target's Init(initValue): navigation matches the property name to the
    /// name of Init's parameter.
    /// </summary>
    public class SingleValueParameter<T>
    {
        public SingleValueParameter(T value)
        {
            initValue = value;
        }

        public T initValue { get; set; }
    }
}
