/*
 * Client states. NotSelected aliases Disabled, so both equal 1 and compare equal.
 */
namespace SmartHome.Common.Enums
{
    public enum ModemClientState
    {
        Enabled,
        Disabled,
        Selected,
        NotSelected = Disabled
    }
}
