// Stand-ins for Unity's UI graphics: a colour (white by default) and, for Text, its text. Nothing is drawn.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color { get; set; } = new Color(1, 1, 1, 1);
	}

	public class Text : Graphic {
		public string text { get; set; }
	}

	public class Image : Graphic {
	}

	public class RawImage : Graphic {
	}
}
