// Stand-in for Unity's UI Text (runs the game's code here; not the engine).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text = "";
    }
}
