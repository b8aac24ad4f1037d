// Stand-in for the Unity engine's UI module (not Unity itself): the values the scripts set, no drawing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Scrollbar : MonoBehaviour
	{
		float position;

		public float value
		{
			get { return position; }
			set { position = value < 0 ? 0 : value > 1 ? 1 : value; }
		}
	}
}
