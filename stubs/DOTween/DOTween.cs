// Stand-in for the DOTween plugin's DOTween entry class (runs the game's code here; not the plugin).
namespace DG.Tweening
{
    public static class DOTween
    {
        public static Sequence Sequence()
        {
            return new Sequence();
        }
    }
}
