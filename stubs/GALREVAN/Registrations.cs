// Stand-in for the maker's shared framework (cache, logging and Hangfire registration), which is not
// published. Each hands on to the served package.
using Hangfire;
using Hangfire.InMemory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Framework.Cache.Integrations
{
    public static class CacheServiceCollectionExtensions
    {
        public static IServiceCollection RegisterCacheComponents(this IServiceCollection services,
            IConfiguration configuration)
        {
            return services.AddMemoryCache();
        }
    }
}

namespace GALREVAN.Framework.Logging.Business
{
    public static class LoggingServiceCollectionExtensions
    {
        public static IServiceCollection RegisterLoggingComponents(this IServiceCollection services,
            IConfiguration configuration)
        {
            return services.AddLogging();
        }
    }
}

namespace GALREVAN.Framework.Hangfire
{
    public static class HangfireServiceCollectionExtensions
    {
        public static IServiceCollection RegisterHangfireComponents(this IServiceCollection services,
            IConfiguration configuration)
        {
            return services.AddHangfire(x => x.UseInMemoryStorage());
        }
    }
}
