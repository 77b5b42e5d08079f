// Stand-in for the highlighting plugin's namespace, which the game imports and does not use (not the plugin).
namespace HighlightingSystem
{
    internal static class HighlightingPlaceholder
    {
    }
}
