using UnityEngine;

/// <summary>
/// Reads Control Freak input each frame, feeds the FPSController, and exposes walk and aim flags to
/// GunBehaviour.
/// </summary>
public class Movement : MonoBehaviour {
	private FPSController FPSmotor;

	public float xAxis;
	public float yAxis;
	public bool Walk;
	public bool aim;
	public bool aimY;
	public float MoveXaxis;
	public float MoveZaxis;


	void Start () {
		FPSmotor = GetComponent<FPSController>();
		}
	void Update () {


		// Look axes are scaled by frame time times 4, so the 0.25 aim threshold depends on frame
		// rate.
		xAxis = CFInput.GetAxis("Mouse X") * (Time.deltaTime * 4);
		yAxis = CFInput.GetAxis("Mouse Y") * (Time.deltaTime * 4);
		MoveXaxis = CFInput.GetAxis("Horizontal");
		MoveZaxis = CFInput.GetAxis("Vertical");

		
		FPSmotor.Aim(new Vector2(xAxis,yAxis));

		FPSmotor.Move(new Vector3(MoveXaxis,0,MoveZaxis));
		FPSmotor.Jump(CFInput.GetButton("Jump"));


		// Values between 0 and 0.25 leave aim as it was; it clears only on exactly zero.
		if (xAxis > 0.25 || xAxis < -0.25) {//if xaxis beyond 0.25 then aim is true 
			aim=true;
		} else if (xAxis == 0) {
			aim=false;
		}

		if (yAxis > 0.25 || yAxis < -0.25) {//if yaxis beyond 0.25 then aimY is true 
			aimY=true;
		} else if (yAxis == 0) {
			aimY=false;
		}


		// Walk turns on when either move axis passes 0.25 in magnitude and off otherwise.
		if (MoveXaxis > 0.25 || MoveZaxis > 0.25 || MoveXaxis < -0.25 || MoveZaxis < -0.25) {//if move axis beyond 0.25 then walk is true 
			Walk=true;
		} else {
			Walk=false;
		}
		}
	}
