/*
 * Carries one kick: the point struck on the ball, its direction, force and spot ID, plus a
 * one-line debug dump.
 */
using UnityEngine;

public class Kick
{
    public Vector3 HitOnBall;
    public Vector3 Direction;
    public float Force;
    public int KickPointID;

    public Kick()
    {
    }

    public void Log(string str)
    {
        Debug.Log(string.Format(str + " ->ID: {3} - Direction: {0} - Force: {1} - Hit: {2}", Direction, Force, HitOnBall, KickPointID));
    }
}
