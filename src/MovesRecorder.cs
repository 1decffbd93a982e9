/*
 * Records the local player's kicks and jumps per spot and keeps them in player prefs as JSON, in
 * the shape MovesLoader reads back. One cached Hashtable, loaded lazily from prefs, holds Kicks
 * and Jumps tables keyed by spot ID as a string, each an array of entries. Every RegisterKick or
 * RegisterJump appends an entry, trims the oldest and saves the whole table. ReadyToSendToServer
 * checks that every spot has data, and ExportToJSON returns the same encoding that Save stores.
 */
using System;
using System.Collections;
using UnityEngine;
using Procurios.Public;

/// <summary>
/// Moves recorder.
/// The player will perform 4 kicks + 4 jumps(per KickPoint)
/// The data will be saved in a hash table and also stored on our Player Prefs(.ini)
/// </summary>
public class MovesRecorder
{

    #region Attributes
    private static readonly MovesRecorder _instance = new MovesRecorder();
    #endregion

	#region Properties
	#endregion

	#region Delegates
	#endregion
	#region Events
	#endregion

    #region Methods

    private Hashtable _moves = null;
    private MovesRecorder ()
    {

    }

    private Hashtable KicksByPoint
    {
        get
        {
            Hashtable allmoves = Moves;
            // Creates the Kicks table on first use inside the cached moves, so it is saved along
            // with them.
            if (allmoves["Kicks"] == null)
                allmoves["Kicks"] = new Hashtable();
            return (Hashtable)allmoves["Kicks"];
        }
    }
    
    private Hashtable JumpsByPoint
    {
        get
        {
            Hashtable allmoves = Moves;
            if(allmoves["Jumps"] == null)
                allmoves["Jumps"] = new Hashtable();
            return (Hashtable)allmoves["Jumps"]; 
        }
    }

    private Hashtable Moves
    {
        get
        {
            // Loaded once and then cached; an empty or missing pref starts a new empty table.
            if (_moves != null)
                return _moves;
            else
            {
                var json = FrozenPlayerPrefs.GetString(PlayerPrefsKeys.MovesSave.ToString(), string.Empty);
                if (string.IsNullOrEmpty(json))
                {
                   _moves = new Hashtable();
                }
                else
                {
                    try
                    {
                        _moves = (Hashtable)JSON.JsonDecode(json);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                    }
                }
                return _moves;
            }
        }
    }

    
    public static MovesRecorder Instance
    {
        get
        {
            return _instance;
        }
    }

    public void Init()
    {
        
    }

    public void RegisterKick(Kick kick)
    {
        Hashtable hash = new Hashtable();
        ArrayList point = new ArrayList();
        point.Add(kick.HitOnBall.x);
        point.Add(kick.HitOnBall.y);
        point.Add(kick.HitOnBall.z);

        ArrayList dir = new ArrayList();
        dir.Add(kick.Direction.x);
        dir.Add(kick.Direction.y);
        dir.Add(kick.Direction.z);

        hash.Add("BallKickPoint", point);
        hash.Add("Direction", dir);
        // Force comes from the power bar at the moment of registering, not from kick.Force.
        hash.Add("Force", GameObjectPool.Instance.PrgBar_Power.GetPower());

        Debug.Log("Registering Kick on ID: " + kick.KickPointID);
        // Keys are strings, as the loader looks them up and as they come back from the saved JSON.
        if (KicksByPoint[kick.KickPointID.ToString()] == null)
            KicksByPoint[kick.KickPointID.ToString()] = new ArrayList();
        var kicksArrayList = (ArrayList)KicksByPoint[kick.KickPointID.ToString()];

        // Trimming before adding caps each spot at five entries: with five stored, the oldest is
        // removed and the new one makes five again.
        if (kicksArrayList.Count > 4)
            kicksArrayList.RemoveAt(0);

        kicksArrayList.Add(hash);

        Save();
    }

    public void RegisterJump(Jump jump)
    {
        Hashtable jumpHash = new Hashtable();
        ArrayList pos = new ArrayList();
        pos.Add(jump.Position.x);
        pos.Add(jump.Position.y);
        pos.Add(jump.Position.z);

        ArrayList anim = new ArrayList();
        anim.Add(jump.AnimationName);

        jumpHash.Add("Position", pos);
        jumpHash.Add("Animation", anim);
        Debug.Log("Registering Jump on ID: " + jump.KickPointID);

        if (JumpsByPoint[jump.KickPointID.ToString()] == null)
            JumpsByPoint[jump.KickPointID.ToString()] = new ArrayList();

        var jumpsArrayList = (ArrayList)JumpsByPoint[jump.KickPointID.ToString()];

        if (jumpsArrayList.Count > 4)
            jumpsArrayList.RemoveAt(0);

        jumpsArrayList.Add(jumpHash);
        Save();
    }

    public void Reset()
    {
        // Clearing the cache makes the next access reload from prefs.
        FrozenPlayerPrefs.SetString(PlayerPrefsKeys.MovesSave.ToString(), null);
        _moves = null;
    }

    public void Save()
    {
        // Encodes the whole table, so each save rewrites every spot.
        var json = JSON.JsonEncode(Moves);
        FrozenPlayerPrefs.SetString(PlayerPrefsKeys.MovesSave.ToString(), json);
    }

    public string ExportToJSON()
    {
        string keysJson = JSON.JsonEncode(Moves);
        if (Constants.IsDebug)
            Debug.Log(keysJson);

        return keysJson;
    }

    /// <summary>
    /// Ready only when every spot 0 to Points.Count-1 has at least one kick and one jump.
    /// </summary>
    public bool ReadyToSendToServer()
    {
        // Points.Count comes from the scene's KickPointsManager, so its Init must have filled the
        // list first.
        for (int i = 0; i < KickPointsManager.Instance.Points.Count; i++)
        {
            if (!KicksByPoint.ContainsKey(i.ToString()) || ((ArrayList)KicksByPoint[i.ToString()]).Count <= 0)
            {
                Debug.Log("There's no Kicks in Point" + i);
                return false;
            }
        }

        for (int i = 0; i < KickPointsManager.Instance.Points.Count; i++)
        {
            if (!JumpsByPoint.ContainsKey(i.ToString()) || ((ArrayList)JumpsByPoint[i.ToString()]).Count <= 0)
            {
                Debug.Log("There's no Jumps in Point" + i);
                return false;
            }
        }
        return true;
    }

    #endregion

}
