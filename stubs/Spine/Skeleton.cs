// Stand-in for the Spine runtime's Skeleton (runs the game's code here; not the plugin).
namespace Spine
{
    public class Skeleton
    {
        // No bones are posed here.
        public void SetToSetupPose()
        {
        }
    }
}
