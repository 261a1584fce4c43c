// Stand-in for the engine's UI module (UnityEngine.UI), which can't be had here: a button and the
// image whose sprite MainMenuBehaviour swaps. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
	}
}
