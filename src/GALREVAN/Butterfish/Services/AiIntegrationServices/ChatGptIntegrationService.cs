/*
 * Sends one user question to a chat-completions endpoint over HTTP and returns the text of the
 * first reply choice. The constructor reads the bearer key and an optional endpoint override from
 * configuration, and throws at once when the key is empty. Each SendQuestion call builds an
 * authenticated Flurl request, posts a JSON body, retries on timeouts and reads the reply through
 * a dynamic JSON object.
 */
using Flurl.Http;
using Microsoft.Extensions.Configuration;

namespace GALREVAN.Butterfish.Services.AiIntegrationServices;

public class ChatGptIntegrationService : IOpenAiIntegrationService
{
    private readonly string _openAiKey;
    private readonly string _chatEndpoint = "https://api.openai.com/v1/chat/completions";

    public ChatGptIntegrationService(IConfiguration configuration)
    {
        _openAiKey = configuration.GetSection("OpenAiIntegration:ApiKey").Value;
        // The ?? keeps the initializer's default URL only when the Endpoint key is absent from
        // configuration.
        _chatEndpoint = configuration.GetSection("OpenAiIntegration:Endpoint").Value ?? _chatEndpoint;
        if (string.IsNullOrEmpty(_openAiKey))
        {
            throw new Exception("OpenAiIntegration:ApiKey configuration cannot be empty.");
        }
    }

    public async Task<string> SendQuestion(string question)
    {
        var modelName = "gpt-3.5-turbo";
        var client = BuildClientRequest();

        var message = new
        {
            model = modelName,
            messages = new[]
            {
                new
                {
                    role = "user",
                    content = question
                }
            },
            temperature = 0.3
        };

        // Only FlurlHttpTimeoutException triggers a retry: up to three retries waiting 2, 4 and 8
        // seconds (2^attempt), so one call makes at most four attempts. Other HTTP errors
        // propagate at once.
        var policy = Polly.Policy.Handle<FlurlHttpTimeoutException>()
            .WaitAndRetryAsync(3, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));

        // Send the HTTP request and get the response
        var responseString = await policy.ExecuteAsync(() => client.PostJsonAsync(message).ReceiveString());
        dynamic response = Newtonsoft.Json.JsonConvert.DeserializeObject(responseString);
        // Takes the first choice only; a reply without a choices array makes this dynamic access
        // throw at runtime.
        string answer = response.choices[0].message.content;

        return BeautifyAnswer(answer);
    }

    private string BeautifyAnswer(string answer)
    {
        return answer;
    }

    private IFlurlRequest BuildClientRequest()
    {
        return _chatEndpoint
            .WithOAuthBearerToken(_openAiKey);
    }
}
