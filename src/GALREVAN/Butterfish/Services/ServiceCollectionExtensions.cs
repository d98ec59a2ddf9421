/*
 * Registers the prompt and AI integration services with their dependencies in one call. These are
 * a pooled SQL Server context, the cache, logging, Hangfire and base-category components, then the
 * prompt factory, the prompt service and the chat-completions client.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using GALREVAN.BaseCategory.Business;
using GALREVAN.BaseService.DB;
using GALREVAN.BaseService.DB.Configs;
using GALREVAN.Butterfish.Services.AiIntegrationServices;
using GALREVAN.Butterfish.Services.Implementations;
using GALREVAN.Butterfish.Services.ModelFactories;
using GALREVAN.Framework.Cache.Integrations;
using GALREVAN.Framework.Common.Configs;
using GALREVAN.Framework.Hangfire;
using GALREVAN.Framework.Logging.Business;

namespace GALREVAN.Butterfish.Services;

public static class ServiceCollectionExtensions
{
    public static IServiceCollection RegisterOpenAiIntegrationComponents(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        var defaultDBSettings = configuration.GetSection("ConnectionStrings").Get<BaseServiceDBSettings>();

        // The pool keeps up to 1024 context instances for reuse.
        services.AddDbContextPool<BaseServiceDbContext>(x =>
            x.UseSqlServer(defaultDBSettings.ConnectionString), 1024);

        services.RegisterCacheComponents(configuration);
        services.RegisterLoggingComponents(configuration);
        services.RegisterHangfireComponents(configuration);
        services.RegisterBaseCategoryComponents(configuration);

        services.AddScoped<IPromptFactory, PromptFactory>();
        services.AddScoped<IPromptService, PromptService>();
        // Each scope gets a new ChatGptIntegrationService, whose constructor reads configuration
        // and throws during resolution if the API key is empty.
        services.AddScoped<IOpenAiIntegrationService, ChatGptIntegrationService>();

        return services;
    }
}
