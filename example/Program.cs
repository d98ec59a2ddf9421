// Saves a prompt, reads it back by its code and sends its text to the chat model.
using GALREVAN.BaseService.DB;
using GALREVAN.Butterfish.Services;
using GALREVAN.Butterfish.Services.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

if (args.Length != 3)
{
    Console.WriteLine("Usage: dotnet run --project example -- <code> <name> <prompt text>");
    return 1;
}

var configuration = new ConfigurationBuilder()
    .AddJsonFile(Path.Combine(AppContext.BaseDirectory, "appsettings.json"))
    .Build();
var services = new ServiceCollection().AddSingleton<IConfiguration>(configuration);
services.RegisterOpenAiIntegrationComponents(configuration);
// EF Core's InMemory provider stands in for SQL Server, which this machine does not have.
services.RemoveAll<IDbContextOptionsConfiguration<BaseServiceDbContext>>();
services.ConfigureDbContext<BaseServiceDbContext>(x => x.UseInMemoryDatabase("Butterfish"));

using var scope = services.BuildServiceProvider().CreateScope();
// Named in full: src/IPromptService.cs puts another IPromptService in the global namespace.
var prompts = scope.ServiceProvider.GetRequiredService<GALREVAN.Butterfish.Services.IPromptService>();
var applicationId = Guid.NewGuid();
await prompts.SaveAsync(applicationId,
    new[] { new PromptModel { Code = args[0], Name = args[1], Description = args[2], IsActive = true } },
    Guid.NewGuid());

var prompt = await prompts.FindByCodeAsync(applicationId, args[0]);
Console.WriteLine($"Prompt {prompt.Code} ({prompt.Name}): {prompt.Description}");
var answer = await scope.ServiceProvider.GetRequiredService<IOpenAiIntegrationService>()
    .SendQuestion(prompt.Description);
Console.WriteLine($"Answer: {answer}");
return 0;
