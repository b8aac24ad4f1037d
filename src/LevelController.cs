using UnityEngine;

/// <summary>
/// Empty component; lockControls does nothing.
/// </summary>
public class LevelController : MonoBehaviour
{
    #region Variables



	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
    #endregion

	public void lockControls()
	{
	}
}
