// A small replacement for Control Freak's CFInput, written from its callers: with no touch controls
// here, every axis and button is handed on to UnityEngine.Input.
using UnityEngine;

public static class CFInput {
	public static float GetAxis(string name) => Input.GetAxis(name);
	public static bool GetButton(string name) => Input.GetButton(name);
	public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
	public static bool GetButtonUp(string name) => Input.GetButtonUp(name);
}
