/*
 * Contract for sending a question to an AI chat service and getting the reply text back as a
 * string.
 */
using GALREVAN.BaseCategories.Models;
using GALREVAN.Butterfish.Services.Models;

namespace GALREVAN.Butterfish.Services;

public interface IOpenAiIntegrationService
{
    Task<string> SendQuestion(string question);
}
