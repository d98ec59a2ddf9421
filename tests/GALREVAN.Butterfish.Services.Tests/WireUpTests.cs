/*
 * Checks the registrations made by RegisterOpenAiIntegrationComponents, set up through Wiring: the
 * prompt factory, the ChatGpt chat service and the prompt service resolve, and a prompt can be
 * saved and found. It also checks that an empty ApiKey makes the chat service fail.
 */
using GALREVAN.Butterfish.Services.AiIntegrationServices;
using GALREVAN.Butterfish.Services.Models;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Butterfish.Services.Tests;

public class WireUpTests
{
    [Fact]
    public async Task RegisteredServicesResolveAndSaveAPrompt()
    {
        using var scope = Wiring.Build();
        var provider = scope.ServiceProvider;
        Assert.NotNull(provider.GetRequiredService<IPromptFactory>());
        Assert.IsType<ChatGptIntegrationService>(provider.GetRequiredService<IOpenAiIntegrationService>());
        var prompts = provider.GetRequiredService<IPromptService>();
        var applicationId = Guid.NewGuid();

        await prompts.SaveAsync(applicationId,
            new[] { new PromptModel { Code = "greet", Name = "Greet", Description = "Say hello", IsActive = true } },
            Guid.NewGuid());

        var found = await prompts.FindByCodeAsync(applicationId, "greet");
        Assert.Equal("Say hello", found.Description);
    }

    [Fact]
    public void MissingApiKeyFailsTheChatService()
    {
        // The later settings source overrides ApiKey, and the error only comes when the chat
        // service is resolved; Assert.Throws wants exactly Exception, not a subclass.
        using var scope = Wiring.Build(("OpenAiIntegration:ApiKey", ""));
        var error = Assert.Throws<Exception>(() =>
            scope.ServiceProvider.GetRequiredService<IOpenAiIntegrationService>());
        Assert.Equal("OpenAiIntegration:ApiKey configuration cannot be empty.", error.Message);
    }
}
