/*
 * Builds a static service provider. Init registers services into one collection and stores the
 * built provider, and GetService then resolves from it. Init must therefore run first, or
 * GetService throws on a null provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace Cyvirex.DependencyInjection
{
    public static class Startup
    {
        public static IServiceProvider ServiceProvider { get; set; }
        public static T GetService<T>() => ServiceProvider.GetRequiredService<T>();
        public static IServiceProvider Init(IAppSpecificDIContainer appSpecificDIContainer, Action<IServiceCollection> requiredPlatformSpecificServices = null, Action<IServiceCollection> appPlatformSpecificServices = null)
        {
            // Registration runs in this order: platform services, app-platform services, the
            // shared required services, then app-specific services. When a type is registered
            // twice, GetRequiredService returns the last registration.
            var services = new ServiceCollection();
            requiredPlatformSpecificServices?.Invoke(services);
            appPlatformSpecificServices?.Invoke(services);
            DependencyInjectionContainer.ConfigureRequiredServices(services);
            appSpecificDIContainer.ConfigureAppSpecificServices(services);
            ServiceProvider = services.BuildServiceProvider();
            return ServiceProvider;
        }
    }
}
