/*
 * Turns UI button press and release events into steering and throttle values of -1, 0 or 1 and
 * passes them to CarController.Move each physics step.
 */
using UnityEngine;

[RequireComponent(typeof (CarController))]
public class TestCarScript : MonoBehaviour
{
	[HideInInspector]public float h;
	[HideInInspector]public float v;
	private CarController CarController; 
	public float CarThrottle;
	public float Steering;

	bool LeftPressed = false;
	bool RightPressed = false;
	bool GasPress = false;
	bool BrakePress = false;
	
	private void Awake()
	{
		// RequireComponent guarantees the CarController exists here.
		CarController = GetComponent<CarController>();
	}

	void Start()
	{

	}
	
	public void GoLeftPressed(){
		LeftPressed = true;
	}
	
	public void GoLeftReleased(){
		LeftPressed = false;
	}
	public void GoRightPressed(){
		RightPressed = true;
	}
	
	public void GoRightReleased(){
		RightPressed = false;
	}
	public void GasPressed(){
		GasPress = true;
	}
	
	public void GasReleased(){
		GasPress = false;
	}
	
	public void BrakePressed(){
		BrakePress = true;
	}
	
	public void BrakeReleased(){
		BrakePress = false;
	}

	
	private void FixedUpdate()
	{
		// When left and right are both held, the later check wins, so Steering becomes 1.
		if(LeftPressed){
			Steering = -1;
		}
		if(RightPressed){
			Steering = 1;
		}
		if(LeftPressed == false && RightPressed == false){
			Steering = 0;
		}
		
		// Likewise brake overrides gas, giving -1 when both are held.
		if(GasPress){
			CarThrottle = 1;
		}
		if(BrakePress){
			CarThrottle = -1;
		}
		if(GasPress == false && BrakePress == false){
			CarThrottle = 0;
		}
		
		v = CarThrottle;
		h = Steering;
		CarController.Move(h, v);
	}
}
