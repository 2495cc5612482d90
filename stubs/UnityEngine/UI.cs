// Stand-in for the Unity engine's UI components (namespace UnityEngine.UI).
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
	}

	public class Button : Behaviour
	{
	}

	/// <summary>Shows its text in its child Text, as the engine's does.</summary>
	public class InputField : Behaviour
	{
		string value = string.Empty;

		public string text
		{
			get { return value; }
			set
			{
				this.value = value;
				transform.FindChild("Text").GetComponent<Text>().text = value;
			}
		}
	}
}
