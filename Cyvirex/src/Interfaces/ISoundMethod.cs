/*
 * Asynchronous query of the device's silent state, returned as a string, not a bool.
 */
using System.Threading.Tasks;

namespace Cyvirex.Interfaces
{
    public interface ISoundMethod
    {
        Task<string> IsDeviceSilent();
    }
}
