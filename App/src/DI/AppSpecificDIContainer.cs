/*
 * Registers the app's pages, view models and services with the Microsoft dependency-injection
 * container. The tabs, their view models and the core services are singletons, so every resolve
 * shares one instance. The other page and popup view models are transient and start fresh on each
 * resolve. Each Base… service type is forwarded to its App… subclass, so code that asks for either
 * type gets the same object.
 */
using System;
using Akavache;
using Cyvirex.DependencyInjection;
using Cyvirex.Services.BaseConfigServices;
using Cyvirex.Services.BaseResourceServices;
using Cyvirex.Services.BaseThemeServices;
using Microsoft.Extensions.DependencyInjection;
using Services.AppConfigServices;
using Services.AppInitializeDataServices;
using Services.AppResourceServices;
using Services.AppThemeServices;
using Services.CalculatorServices;
using Services.CurrencyConverterServices;
using Services.UnitConverterServices;
using ViewModels.Menu.BMI;
using Views.ArithmeticCalculator;
using Views.Favorites;
using Views.Menu;
using Views.Menu.Age;
using Views.Menu.Age.Calendar;
using Views.Menu.Age.Calendar.MonthAndYear;
using Views.Menu.Discount;
using Views.Menu.Interest;
using Views.Menu.SplitBill;
using Views.Menu.SplitBill.AddPersonPopups;
using Views.Menu.UnitConverters;
using Views.Menu.UnitsPopups;
using Views.Settings;
using Views.Settings.Appearance;

namespace DI
{
    /// <summary>
    /// The app's own registrations. Startup adds them last, so they win over the shared ones.
    /// </summary>
    public class AppSpecificDIContainer : IAppSpecificDIContainer
    {
        public void ConfigureAppSpecificServices(IServiceCollection services)
        {
            // CurrencyConverterService gets a typed HttpClient. Its base address comes from the
            // CURRENCY_API_URL environment variable, or from the built-in address when that
            // variable is unset. Relative rate paths resolve under the base address only while it
            // ends with a slash.
            services.AddHttpClient<CurrencyConverterService>(client =>
                client.BaseAddress = new Uri(Environment.GetEnvironmentVariable("CURRENCY_API_URL")
                                             ?? "https://cdn.jsdelivr.net/gh/fawazahmed0/currency-api@1/latest/currencies/"));

            // The factory lambdas matter: a plain AddSingleton<BaseConfigService>() would create a
            // second config object, separate from AppConfigService. IBlobCache resolves to
            // Akavache's local-machine cache. App is a singleton, so its constructor and the tab
            // setup run once per container.
            services
                //App
                .AddSingleton<Apps.App>()

                //Tabs, one instance each, so the footer and the navigation service share them
                .AddSingleton<ArithmeticCalculatorPage>()
                .AddSingleton<MenuPage>()
                .AddSingleton<FavoritesPage>()
                .AddSingleton<SettingsPage>()

                //Page View Models
                .AddSingleton<ArithmeticCalculatorPageViewModel>()
                .AddSingleton<MenuPageViewModel>()
                .AddSingleton<FavoritesPageViewModel>()
                .AddSingleton<SettingsPageViewModel>()
                .AddTransient<AppearancePageViewModel>()
                .AddTransient<AgePageViewModel>()
                .AddTransient<BodyMassIndexPageViewModel>()
                .AddTransient<DiscountPageViewModel>()
                .AddTransient<InterestCalculatorViewModel>()
                .AddTransient<SplitBillPageViewModel>()
                .AddTransient<UnitConvertersPageViewModel>()

                //Popup View Models
                .AddTransient<CalendarPopupViewModel>()
                .AddTransient<MonthAndYearPopupViewModel>()
                .AddTransient<AddPersonPopupViewModel>()
                .AddTransient<UnitsPopupViewModel>()

                //Services
                .AddSingleton<AppConfigService>()
                .AddSingleton<BaseConfigService>(sp => sp.GetRequiredService<AppConfigService>())
                .AddSingleton<AppThemeService>()
                .AddSingleton<BaseThemeService>(sp => sp.GetRequiredService<AppThemeService>())
                .AddSingleton<AppResourceService>()
                .AddSingleton<BaseResourceService>(sp => sp.GetRequiredService<AppResourceService>())
                .AddSingleton<AppInitializeDataService>()
                .AddSingleton<BasicCalculatorService>()
                .AddSingleton<UnitConverterService>()
                .AddSingleton<IBlobCache>(_ => BlobCache.LocalMachine);
        }
    }
}
