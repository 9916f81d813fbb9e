/*
 * Contract for an app to register its own services into an IServiceCollection.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Cyvirex.DependencyInjection
{
    public interface IAppSpecificDIContainer
    {
        void ConfigureAppSpecificServices(IServiceCollection services);
    }
}
