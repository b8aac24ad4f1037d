/*
 * Shows shop lock icons for weapons the player lacks and scrolls the shop list in small steps.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class ShopLockManager : MonoBehaviour 
{
	public GameObject[] locks;
	public PlayerWeapons pw;
	public Scrollbar sb;
	// Use this for initialization
	void Start () 
	{
		if(pw == null)
			pw = Camera.main.transform.GetComponent<CameraKick>().weaponObj.GetComponent<PlayerWeapons>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The locks refresh only while paused, and each lock maps to a fixed weaponOrder slot:
		// lock 0 to slot 1, lock 1 to slot 7, and so on.
		if(LevelControl.instance.gameStatus==GameStatus.Pause)
		{
			locks[0].SetActive(!pw.weaponOrder[1].GetComponent<WeaponBehavior>().haveWeapon);
			locks[1].SetActive(!pw.weaponOrder[7].GetComponent<WeaponBehavior>().haveWeapon);
			locks[2].SetActive(!pw.weaponOrder[4].GetComponent<WeaponBehavior>().haveWeapon);
			locks[3].SetActive(!pw.weaponOrder[6].GetComponent<WeaponBehavior>().haveWeapon);
			locks[4].SetActive(!pw.weaponOrder[5].GetComponent<WeaponBehavior>().haveWeapon);
		}

	}

	#region functions
	public void Scroll(bool up)
	{
		StartCoroutine("scrollSlow",up);
	}
	#endregion

	#region Coroutines
	IEnumerator scrollSlow(bool up)
	{
		float step=0;
		// This takes 101 steps of 0.01, one every 0.02 s of scaled time, and Scrollbar clamps the
		// value to 0..1.
		while(step<=100)
		{
			if(up)
				sb.value+=0.01f;
			else sb.value-=0.01f;
			step+=1;
			yield return new WaitForSeconds(0.02f);	
		}
	}
	#endregion

}
