using UnityEngine;

/// <summary>
/// Turns, walks and jumps the player's transform from the input that Movement hands it each frame.
/// </summary>
public class FPSController : MonoBehaviour {
	public float turnSpeed = 45;//degrees per unit of aim
	public float maxPitch = 80;//furthest look up or down
	public float walkSpeed = 5;//units per second
	public float jumpSpeed = 5;//upward speed at take off
	public float gravity = 9.81f;
	float yaw;
	float pitch;
	float rise;//upward speed while in the air
	bool inAir;
	float groundY;//height of the ground jumped from

	public void Aim(Vector2 aim) {
		yaw += aim.x * turnSpeed;
		pitch = Mathf.Clamp(pitch - aim.y * turnSpeed, -maxPitch, maxPitch);
		transform.rotation = Quaternion.Euler(pitch, yaw, 0);
	}

	// x walks sideways and z forward, along the facing on level ground
	public void Move(Vector3 move) {
		transform.position += Quaternion.Euler(0, yaw, 0) * move * (walkSpeed * Time.deltaTime);
	}

	public void Jump(bool jump) {
		if (!inAir) {
			if (!jump) return;
			inAir = true;
			rise = jumpSpeed;
			groundY = transform.position.y;
		}
		Vector3 p = transform.position;
		p.y += rise * Time.deltaTime;
		rise -= gravity * Time.deltaTime;
		if (p.y <= groundY) {
			p.y = groundY;
			inAir = false;
		}
		transform.position = p;
	}
}
