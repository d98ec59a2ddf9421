/*
 * Sends one question to a chat-message endpoint and returns the answer field of the JSON reply. It
 * shares the shape of the chat-completions service: the same configuration keys for key and
 * endpoint, the same bearer-token request and the same timeout retry policy. Only the request body
 * and the place the answer is read from differ.
 */
using Flurl.Http;
using Microsoft.Extensions.Configuration;

namespace GALREVAN.Butterfish.Services.AiIntegrationServices;

public class DifyIntegrationService : IOpenAiIntegrationService
{
    private readonly string _openAiKey;
    private readonly string _chatEndpoint = "https://chatbot.example/v1/chat-messages";

    public DifyIntegrationService(IConfiguration configuration)
    {
        _openAiKey = configuration.GetSection("OpenAiIntegration:ApiKey").Value;
        _chatEndpoint = configuration.GetSection("OpenAiIntegration:Endpoint").Value ?? _chatEndpoint;
        if (string.IsNullOrEmpty(_openAiKey))
        {
            throw new Exception("OpenAiIntegration:ApiKey configuration cannot be empty.");
        }
    }

    public async Task<string> SendQuestion(string question)
    {
        var client = BuildClientRequest();

        // The body carries the question as query, a fixed user value, response_mode set to
        // blocking and an empty inputs object.
        var message = new
        {
            response_mode = "blocking",
            query = question,
            user = "dorvotra2010-bot",
            inputs = new {
                
            }
           
        };

        // Same policy as the chat-completions service: up to three retries on timeouts only,
        // waiting 2, 4 and 8 seconds.
        var policy = Polly.Policy.Handle<FlurlHttpTimeoutException>()
            .WaitAndRetryAsync(3, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));

        // Send the HTTP request and get the response
        var responseString = await policy.ExecuteAsync(() => client.PostJsonAsync(message).ReceiveString());
        dynamic response = Newtonsoft.Json.JsonConvert.DeserializeObject(responseString);
        // A reply without an answer field yields null here, which is returned unchanged.
        string answer = response.answer;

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
