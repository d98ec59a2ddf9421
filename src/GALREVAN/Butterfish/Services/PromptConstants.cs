/*
 * Holds one constant, the prompt type key, visible only within this assembly.
 */
namespace GALREVAN.Butterfish.Services
{
	internal static class PromptConstants
	{
		public const string PromptTypeKey = "SonDoPrompts";
	}
}
