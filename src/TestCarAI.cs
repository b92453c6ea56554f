/*
 * Drives an AI car forward each physics step, turning about 90 degrees when waypoint triggers
 * order it and halting while a once-a-second coroutine finds another enabled car lined up within 8
 * units. The car starts disabled until TrafficController enables it.
 */
using UnityEngine;
using System.Collections;


public class TestCarAI : MonoBehaviour {
	LODGroup LODG;
	public GameObject LOD_0;
	public GameObject LOD_1;

	public int CarID = 1;
		public float Speed = 5.0f;
		public float TurnSpeed = 45.0f;
		[HideInInspector] public bool Turning;
		[HideInInspector] public float TurnedAmmount;
		float TakeWPTimer;
		[HideInInspector] public Vector3 tmp;
		[HideInInspector] public bool TakeWP;

		[HideInInspector] public float dirNum;

		GameObject[] AIcars;
	float CheckCollisionTimer;
		bool Pause;
	bool CollisionDetected;

    Vector3 OriginalStartPosition;
    Vector3 OriginalStartRotation;

	int TimesSwitched = 0;
	int FrameSkipTimer = 0;
	int FrameSkipping = 0;
		void Start () 
		{	
		LODG = GetComponent<LODGroup>();
		
			OriginalStartPosition = transform.position;
			OriginalStartRotation = transform.eulerAngles;

		// Captured once, so it holds only the tagged cars that exist when this Start runs.
		AIcars = GameObject.FindGameObjectsWithTag("TestAI");
		DisableCarSwitch (false);
		}
		
	public void DisableCarSwitch(bool Enable){
		if(enabled == true){
			enabled = Enable;
			}else{
			enabled = Enable;

		}
		}



	void FixedUpdate () 
		{
			if(!Pause)
			{
		
			FrameSkipTimer ++;
			if(FrameSkipTimer > FrameSkipping){
				FrameSkipTimer = 0;
				
				// With both LOD objects hidden the body runs every fourth step (timer 1, 2, 3, 4,
				// reset), yet each run moves only one step's distance, so hidden cars crawl at
				// about quarter speed.
				if(LOD_0.activeSelf == false && LOD_1.activeSelf == false){
					FrameSkipping = 3;

				}else{
					FrameSkipping = 0;
				}
				
				
				CheckCollisionTimer += Time.deltaTime;
				if(CheckCollisionTimer > 1.0f)
				{
						CheckCollisionTimer = 0;
						StartCoroutine(CheckCollision());
				}

				if(!CollisionDetected){
					// A waypoint trigger is accepted only 0.5 s after the previous one was taken
					// or the car was reset.
					if(!TakeWP){
					TakeWPTimer += Time.deltaTime;
						if(TakeWPTimer > 0.5f){
				TakeWPTimer = 0.0f;
				TakeWP = true;
				}
					}

			Vector3 fwd = transform.TransformDirection(Vector3.forward) * 10.0f;

			float step = 1.0f * Speed * Time.deltaTime;
			float turnStep = dirNum * TurnSpeed * Time.deltaTime * 1.0f;

			// Past 86 degrees the rate drops to a quarter, e.g. TurnSpeed 45 and a 0.02 s step
			// give 0.9 degrees, then 0.225, so stopping past 89.8 lands near 90.
			if(TurnedAmmount > 86 || TurnedAmmount < -86)
			{
				turnStep = turnStep/4.0f;
			}

			transform.Rotate(Vector3.up * turnStep);
			transform.Translate(Vector3.forward * step);
				
				if(Turning)
				{
					TurnedAmmount = TurnedAmmount + turnStep;

					if(TurnedAmmount > 89.8f || TurnedAmmount < -89.8f)
					{
						TurnedAmmount = 0.0f;
						dirNum = 0.0f;
						Turning = false;
					}
				}

			}
			
			}
			}


		}
	
	
	IEnumerator CheckCollision(){
		CollisionDetected = false;
		for(int i = 0; i < AIcars.Length; i++){
			if(AIcars[i].GetComponent<TestCarAI>().enabled == true && CarID != AIcars[i].GetComponent<TestCarAI>().CarID){
				
				Vector3 toTarget = (AIcars[i].transform.position - transform.position).normalized;
				float dot = Vector3.Dot(toTarget, transform.forward);

				// A dot near -1 means the other car lies almost straight behind this one's forward
				// direction.
				if(dot < -0.95f && dot > -1.05f)
				{
					if(Vector3.Distance(transform.position, AIcars[i].transform.position) < 8)
					{
					CollisionDetected = true;
					break;
					}
				}

			}
			yield return null;
			}
		}


	public void ResetCar()
		{
				Turning = false;
				TurnedAmmount = 0.0f; 
				TakeWP = false;
				TakeWPTimer = 0.0f;
				CheckCollisionTimer = 0.0f;
				CollisionDetected = false;

		}


	void OnTriggerEnter (Collider other) 
		{
			if(TakeWP == true)
			{
				if(other.name == "WP_RF")
				{
				// Random.Range with integer bounds excludes the upper one, so a WP_RF waypoint
				// turns right or goes straight with even odds.
				int RandomTurn = Random.Range(0,2);
				if(RandomTurn == 1)
				{
				Turning = true;
				dirNum = 1.0f;
				}
				else
				{
				Turning = false;
				dirNum = 0.0f;
					}
					TakeWP = false;
				}
				else if(other.name == "WP_TR")
				{
				Turning = true;
				dirNum = 1.0f;
				TakeWP = false;

				}
				else if(other.name == "WP_TL")
				{
				Turning = true;
				dirNum = -1.0f;
				TakeWP = false;
				}
				else if(other.name == "WP_GF")
				{
				Turning = false;
				dirNum = 0.0f;
				TakeWP = false;
				}
			}
		}
}
