// Stand-in for the Spine runtime's examples namespace, which the game imports and does not use (not the plugin).
namespace Spine.Unity.Examples
{
    internal static class ExamplesPlaceholder
    {
    }
}
