/*
 * Holds a jump's position, animation name and kick point ID, and logs them after a caller prefix.
 */
using UnityEngine;

public class Jump {
	public Vector3 Position;
	public string AnimationName;
	public int KickPointID;

	public Jump(){}

	public void Log(string str)
	{
		Debug.Log (string.Format (str + " ->ID: {2} - Position: {0} - Animation: {1}", Position, AnimationName, KickPointID));
	}
}
