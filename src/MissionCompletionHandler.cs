/*
 * Detects when the level's mission is done and reports a clear to LevelControl. Start launches the
 * coroutine named after levelCounter and stores the enemy count in PlayerPrefs. Missions 1 and 4
 * poll the enemy list until every entry is destroyed, and an enabled trigger finishes the mission
 * when the player enters it.
 */
using UnityEngine;
using System.Collections;

public class MissionCompletionHandler : MonoBehaviour {
	public Instruction inst;
	public GameObject[] Enemies;
	public int	levelCounter = 1;
	public bool trigger = false;
	public int totalEnemies;

	// Use this for initialization
	void Start () 
	{
		// The coroutine is started by name, so levelCounter 4 runs Mission_4; the counter has to
		// match one of the Mission_ methods.
		StartCoroutine("Mission_"+levelCounter);
        totalEnemies = Enemies.Length;
        PlayerPrefs.SetInt("TotalNoOfEnemis", totalEnemies);
        PlayerPrefs.SetInt("NoOfEnemis", totalEnemies);
    }
	#region Level Missions
	public IEnumerator Mission_1()
	{
        bool keepRunning = true;
        while (keepRunning)
        {
            int aliveCount = 0;
            foreach(GameObject enemy in Enemies)
            {
                // Destroyed enemies test false, so only living ones are counted.
                if(enemy)
                    aliveCount ++;
            }
            if (aliveCount <= 0)
            {
                keepRunning = false;
            }
            yield return new WaitForSeconds(0.1f);
        }
        MissionComplete();
    }
	public IEnumerator Mission_2()
    {
        // This ends after one wait without calling MissionComplete.
        yield return new WaitForSeconds(0.1f);
	}	
	public IEnumerator Mission_3()
	{
		yield return new WaitForSeconds(0.1f);
    }
	public IEnumerator Mission_4()
	{
        bool keepRunning = true;
        while (keepRunning)
        {
            int aliveCount = 0;
            foreach (GameObject enemy in Enemies)
            {
                if (enemy)
                    aliveCount++;
            }
            if (aliveCount <= 0)
            {
                keepRunning = false;
            }
            yield return new WaitForSeconds(0.1f);
        }
        MissionComplete();
    }
	#endregion
	
	public void MissionComplete()
	{
        // defaultStatus first hides every dialog, then Clear scores the level and shows the clear
        // dialog.
        LevelControl.instance.GameStatusChange(GameStatus.defaultStatus);
        LevelControl.instance.GameStatusChange(GameStatus.Clear);
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.tag == "Player" && trigger)
			MissionComplete();
	}
}
