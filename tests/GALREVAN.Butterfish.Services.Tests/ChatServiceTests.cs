/*
 * Tests the chat services against Flurl's HttpTest, which catches every Flurl request made while
 * it lives and answers it from the responses queued on it, so no network is used. Each test builds
 * a fresh scope from Wiring, where ApiKey is "test-key", sends "Hello?" and checks the returned
 * text and the recorded request. IOpenAiIntegrationService resolves to the ChatGpt service, so the
 * Dify service is built with ActivatorUtilities, which fills its constructor from the scope's
 * provider.
 */
using Flurl.Http;
using Flurl.Http.Testing;
using GALREVAN.Butterfish.Services.AiIntegrationServices;
using Microsoft.Extensions.DependencyInjection;

namespace GALREVAN.Butterfish.Services.Tests;

public class ChatServiceTests
{
    [Fact]
    public async Task ChatGptPostsTheQuestionToItsOwnEndpointAndReturnsTheFirstChoice()
    {
        using var httpTest = new HttpTest();
        httpTest.RespondWithJson(new { choices = new[] { new { message = new { role = "assistant", content = "Hi!" } } } });
        using var scope = Wiring.Build();

        var answer = await scope.ServiceProvider.GetRequiredService<IOpenAiIntegrationService>().SendQuestion("Hello?");

        Assert.Equal("Hi!", answer);
        // No Endpoint is set here, so the call goes to the public OpenAI address; the expected
        // body fixes the model, a single user message holding the question, and a temperature of
        // 0.3.
        httpTest.ShouldHaveCalled("https://api.openai.com/v1/chat/completions")
            .WithVerb(HttpMethod.Post).WithOAuthBearerToken("test-key")
            .WithRequestJson(new
            {
                model = "gpt-3.5-turbo",
                messages = new[] { new { role = "user", content = "Hello?" } },
                temperature = 0.3
            });
    }

    [Fact]
    public async Task DifyPostsABlockingQueryToTheSetEndpointAndReturnsTheAnswer()
    {
        using var httpTest = new HttpTest();
        httpTest.RespondWithJson(new { answer = "Hi!" });
        // The Endpoint setting is overridden, and the check below requires the Dify request to go
        // to exactly that URL.
        using var scope = Wiring.Build(("OpenAiIntegration:Endpoint", "http://127.0.0.1:5080/v1/chat-messages"));

        var answer = await ActivatorUtilities.CreateInstance<DifyIntegrationService>(scope.ServiceProvider)
            .SendQuestion("Hello?");

        Assert.Equal("Hi!", answer);
        // In WithRequestBody a * matches any text, so this holds whatever comes before
        // response_mode and whatever user value follows the query.
        httpTest.ShouldHaveCalled("http://127.0.0.1:5080/v1/chat-messages")
            .WithVerb(HttpMethod.Post).WithOAuthBearerToken("test-key")
            .WithRequestBody("*\"response_mode\":\"blocking\",\"query\":\"Hello?\",\"user\":*");
    }

    [Fact]
    public async Task DifyThrowsOnAnErrorStatus()
    {
        using var httpTest = new HttpTest();
        // A 401 reply makes Flurl throw FlurlHttpException; the test shows the service lets it
        // through instead of returning a text.
        httpTest.RespondWithJson(new { code = "unauthorized", message = "Invalid key" }, 401);
        using var scope = Wiring.Build();

        var error = await Assert.ThrowsAsync<FlurlHttpException>(() =>
            ActivatorUtilities.CreateInstance<DifyIntegrationService>(scope.ServiceProvider).SendQuestion("Hello?"));

        Assert.Equal(401, error.StatusCode);
    }

    [Fact]
    public async Task ATimedOutRequestIsRetried()
    {
        using var httpTest = new HttpTest();
        // The first call times out and the second gets the JSON, so getting "Late" after exactly
        // two calls shows one retry that stops once a call succeeds.
        httpTest.SimulateTimeout().RespondWithJson(new { answer = "Late" });
        using var scope = Wiring.Build();

        var answer = await ActivatorUtilities.CreateInstance<DifyIntegrationService>(scope.ServiceProvider)
            .SendQuestion("Hello?");

        Assert.Equal("Late", answer);
        httpTest.ShouldHaveMadeACall().Times(2);
    }
}
