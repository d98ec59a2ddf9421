/*
 * Builds a service scope the way a caller would, from settings that hold a connection string and
 * the ApiKey "test-key", with the values passed in taking precedence. It then drops every options
 * configuration registered for BaseServiceDbContext and adds one that uses EF Core's InMemory
 * provider under a new database name, so each scope starts empty.
 */
using GALREVAN.BaseService.DB;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace GALREVAN.Butterfish.Services.Tests;

/// <summary>
/// The library wired in as a caller does it, with EF Core's InMemory provider in place of SQL Server.
/// </summary>
public static class Wiring
{
    public static IServiceScope Build(params (string Key, string Value)[] settings)
    {
        // A later source wins for the same key, so the settings can override these defaults;
        // ToDictionary throws if a key is passed twice.
        var configuration = new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ConnectionStrings:ConnectionString"] = "Server=.;Database=Butterfish",
                ["OpenAiIntegration:ApiKey"] = "test-key",
            })
            .AddInMemoryCollection(settings.ToDictionary(x => x.Key, x => x.Value))
            .Build();
        var services = new ServiceCollection().RegisterOpenAiIntegrationComponents(configuration);
        services.AddSingleton<IConfiguration>(configuration);
        services.RemoveAll<IDbContextOptionsConfiguration<BaseServiceDbContext>>();
        // The name is taken once, outside the lambda, so every context built from this provider
        // opens the same in-memory store.
        var databaseName = Guid.NewGuid().ToString();
        services.ConfigureDbContext<BaseServiceDbContext>(x => x.UseInMemoryDatabase(databaseName));
        return services.BuildServiceProvider().CreateScope();
    }
}
