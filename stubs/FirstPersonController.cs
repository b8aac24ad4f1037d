// Stand-in for the first-person controller asset, which can't be had here: the members the game's
// scripts read, and the level timer counting down.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
	public float hitPoints;
	/// <summary>
	/// Remaining level time in seconds, counting down with scaled time while above 0.
	/// </summary>
	public float Leveltimer;

	void Update()
	{
		if (Leveltimer > 0)
			Leveltimer -= Time.deltaTime;
	}
}

public class CameraKick : MonoBehaviour
{
	public GameObject weaponObj;
}

public class PlayerWeapons : MonoBehaviour
{
	public GameObject[] weaponOrder;
}

public class WeaponBehavior : MonoBehaviour
{
	public bool haveWeapon;
}

public class InputControl : MonoBehaviour
{
	public static bool lockControls;
}
