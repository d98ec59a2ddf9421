// Stand-in for the chat services that can't be reached here: OpenAI's chat completions and a Dify
// app's chat-messages. It is no model: each answer echoes back the question it received.
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);

app.MapPost("/v1/chat/completions", (HttpRequest request, JsonObject body) =>
{
    if (!HasBearerToken(request)) return NoToken();
    var question = body["messages"]?.AsArray().LastOrDefault()?["content"];
    return Results.Json(new
    {
        choices = new[] { new { message = new { role = "assistant", content = $"Echo: {question}" } } }
    });
});

app.MapPost("/v1/chat-messages", (HttpRequest request, JsonObject body) =>
    HasBearerToken(request) ? Results.Json(new { answer = $"Echo: {body["query"]}" }) : NoToken());

app.Run();

static bool HasBearerToken(HttpRequest request) =>
    request.Headers.Authorization.ToString() is var header && header.StartsWith("Bearer ") && header.Length > 7;

static IResult NoToken() =>
    Results.Json(new { error = new { message = "No bearer token was sent." } }, statusCode: 401);
