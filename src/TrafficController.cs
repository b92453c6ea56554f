/*
 * Spawns one AI car at each TestWaypoints-tagged waypoint, then once a second enables spawned cars
 * within ShowAiCarDistance of the player and disables the rest, using coroutines that yield
 * between cars.
 */
using UnityEngine;
using System.Collections;

public class TrafficController : MonoBehaviour
{
	public GameObject PlayerGameObject;
	public GameObject TestCar;
	public int ShowAiCarDistance;
	[HideInInspector]public GameObject[] Waypoints;
	/// <summary>
	/// Starts empty rather than null so CheckTraffic loops zero times until spawning finishes.
	/// </summary>
	[HideInInspector]public GameObject[] AiCars = new GameObject[0];
		[HideInInspector]public GameObject AiCarHolder;
		float CheckAiCarTimer = 0.0f;
	void Start () 
		{
			StartTrafficController();
		}
	
		void Update () 
		{
		CheckAiCarTimer += Time.deltaTime;
		if(CheckAiCarTimer > 1.0f)
		{
			CheckAiCarTimer = 0.0f;
			// A new pass starts each second even if an earlier one, taking two frames per car, is
			// still running.
			StartCoroutine(CheckTraffic());
		}
		}


		public void StartTrafficController(){
		//Create Holder
		AiCarHolder = new GameObject();
		AiCarHolder.transform.name = "AiCarHolder";
		Waypoints = GameObject.FindGameObjectsWithTag("TestWaypoints");
		//Spawn Bizzy Traffic
		StartCoroutine(SpawnTraffic ());
		}


		IEnumerator SpawnTraffic()
		{
			for(int i = 0; i < Waypoints.Length; i++)
			{
			//Spawn AI Car
			GameObject TempAICar = (GameObject) Instantiate(TestCar);
			TempAICar.transform.position = Waypoints[i].transform.position;
			TempAICar.transform.eulerAngles = Waypoints[i].transform.eulerAngles;
			TempAICar.transform.parent = AiCarHolder.transform;
			// The waypoint index gives each car a distinct ID, which TestCarAI uses to skip itself
			// in its collision check.
			TempAICar.GetComponent<TestCarAI>().CarID = i;
			yield return null;
			}
			AiCars = GameObject.FindGameObjectsWithTag("TestAI");
		}

	IEnumerator CheckTraffic()
		{

		float Distance = 0.0f;

				for(int i = 0; i < AiCars.Length; i++){
				
					Distance = Vector3.Distance(AiCars[i].transform.position, PlayerGameObject.transform.position);
					yield return null;


					if(Distance <= ShowAiCarDistance)
					{
					AiCars[i].GetComponent<TestCarAI>().DisableCarSwitch(true);
					}
					else
					{
					AiCars[i].GetComponent<TestCarAI>().DisableCarSwitch(false);
					}
				yield return null;
				}
		}
}
