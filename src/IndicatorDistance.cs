using UnityEngine;

public class IndicatorDistance : MonoBehaviour
{
	/// <summary>
	/// True while the level map is shown.
	/// </summary>
	public static bool isShowingMap = false;
}
