/*
 * Read-only carrier and connectivity values. The flags are bool?, so an implementation may return
 * null instead of true or false.
 */
namespace Cyvirex.Interfaces
{
    public interface IPhoneService
    {
        string CellularProvider { get; }
        bool? IsCellularDataRoamingEnabled { get; }
        string ICC { get; }
        string MCC { get; }
        string MNC { get; }
        bool? CanSendSMS { get; }
        bool? IsCellularDataEnabled { get; }
        bool? IsNetworkAvailable { get; }
    }
}
