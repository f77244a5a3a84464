/*
 * Router states: a single advice, several advices, not OK, and OK.
 */
namespace SmartHome.Models.Modem {
    public enum ModemRouterStatus
    {
        SingleAdvice,
        Advices,
        NotOK,
        OK
    }
}
