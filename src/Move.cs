/*
 * Holds an opponent's recorded moves and rebuilds them from JSON. MovesLoader reads a table with
 * Kicks and Jumps objects, whose keys are spot numbers as strings, each mapping to an array of
 * entries. It turns these into two dictionaries keyed by int spot. Move then hands out a random
 * kick or jump, either from a random spot or from a given one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Move
{
    public Move(Dictionary<int, IList<Kick>> kicks, Dictionary<int, IList<Jump>> jumps)
    {
        KicksList = kicks;
        JumpsList = jumps;
    }

    public Kick GetKick()
    {
        // A random key from 0 to Count-1 is valid because the loader builds keys 0, 1, 2 in order;
        // an empty dictionary throws on key 0.
        IList<Kick> kList = KicksList[UnityEngine.Random.Range(0, KicksList.Count)];
        if (kList.Count > 0)
        {
            return kList[UnityEngine.Random.Range(0, kList.Count)];
        }
        else
        {
            Debug.LogWarning("No Kick Found!");
            return null;
        }
    }
    public Kick GetKick(int id)
    {
        // An id with no entry throws KeyNotFoundException; an id with an empty list gives null.
        IList<Kick> kList = KicksList[id];
        if (kList.Count > 0)
        {
            return kList[UnityEngine.Random.Range(0, kList.Count)];
        }
        else
        {
            Debug.LogWarning("No Kick Found on id: " + id);
            return null;
        }
    }
    public Jump GetJump()
    {
        IList<Jump> jList = JumpsList[UnityEngine.Random.Range(0, JumpsList.Count)];
        if (jList.Count > 0)
        {
            return jList[UnityEngine.Random.Range(0, jList.Count)];
        }
        else
        {
            Debug.LogWarning("No Jump Found!");
            return null;
        }
    }
    public Jump GetJump(int id)
    {
        IList<Jump> jList = JumpsList[id];
        if (jList.Count > 0)
        {
            return jList[UnityEngine.Random.Range(0, jList.Count)];
        }
        else
        {
            Debug.LogWarning("No Jump Found on id: " + id);
            return null;
        }
    }

    public void Log()
    {
        foreach (var a in KicksList)
        {
            IList<Kick> kick = a.Value;
            for (int i = 0; i < kick.Count; i++)
            {
                Debug.Log("KickPoint: " + a.Key + " Kick: " + i + " " + kick[i]);
            }
        }

        foreach (var a in JumpsList)
        {
            IList<Jump> jump = a.Value;
            Debug.Log("KickPoint: " + a.Key + " has " + jump.Count + " Jumps.");
            for (int i = 0; i < jump.Count; i++)
            {
                Debug.Log("KickPoint: " + a.Key + " Jump: " + i + " " + jump[i]);
            }
        }
    }

    private Dictionary<int, IList<Kick>> KicksList;

    private Dictionary<int, IList<Jump>> JumpsList;

}

public class MovesLoader
{
    private MovesLoader()
    {
    }

    public static MovesLoader Instance
    {
        get
        {
            return _instance;
        }
    }

    public Move Load(string json)
    {
        // The decoded table has the same shape MovesRecorder saves: Kicks and Jumps, each keyed by
        // spot.
        var moves = Procurios.Public.JSON.JsonDecode(json) as Hashtable;
        var Kicks = moves["Kicks"] as Hashtable;
        var Jumps = moves["Jumps"] as Hashtable;

        return new Move(ExtractKicksFromHash(Kicks), ExtractJumpsFromHash(Jumps));
    }

    public Move Load(Hashtable moves)
    {
        var Kicks = moves["Kicks"] as Hashtable;
        var Jumps = moves["Jumps"] as Hashtable;

        return new Move(ExtractKicksFromHash(Kicks), ExtractJumpsFromHash(Jumps));
    }
    private Dictionary<int, IList<Kick>> ExtractKicksFromHash(Hashtable kicks)
    {
        var keysList = new Dictionary<int, IList<Kick>>();
        // Keys are looked up as "0", "1" and so on up to the table's count, so spots must be
        // numbered without gaps; keys "0" and "1" become dictionary keys 0 and 1.
        for (int i = 0; i < kicks.Count; i++)
        {
            IList<Kick> kList = new List<Kick>();
            var att = kicks[i.ToString()] as ArrayList;
            
            for (int j = 0; j < att.Count; j++)
            {
                var kick = new Kick();
                var k = att[j] as Hashtable;
                var dir = k["Direction"] as ArrayList;
                // Each number is read through its string form, so both integer and fractional
                // decoder values parse; KickPointID is not set and stays 0, with the dictionary
                // key carrying the spot.
                kick.Direction = new Vector3(float.Parse(dir[0].ToString()), float.Parse(dir[1].ToString()), float.Parse(dir[2].ToString()));

                var point = k["BallKickPoint"] as ArrayList;
                kick.HitOnBall = new Vector3(float.Parse(point[0].ToString()), float.Parse(point[1].ToString()), float.Parse(point[2].ToString()));

                kick.Force = float.Parse(k["Force"].ToString());
                kList.Add(kick);
            }
            keysList.Add(i, kList);
        }
        return keysList;
    }

    private Dictionary<int, IList<Jump>> ExtractJumpsFromHash(Hashtable jumps)
    {
        var keysList = new Dictionary<int, IList<Jump>>();
        for (int i = 0; i < jumps.Count; i++)
        {
            IList<Jump> jList = new List<Jump>();
            var att = jumps[i.ToString()] as ArrayList;
            for (int j = 0; j < att.Count; j++)
            {
                var jump = new Jump();
                var k = att[j] as Hashtable;

                var anim = k["Animation"] as ArrayList;
                // Only the first element of the Animation array is used as the name.
                jump.AnimationName = anim[0].ToString();

                var point = k["Position"] as ArrayList;
                jump.Position = new Vector3(float.Parse(point[0].ToString()), float.Parse(point[1].ToString()), float.Parse(point[2].ToString()));

                jList.Add(jump);
            }
            keysList.Add(i, jList);
        }
        return keysList;
    }
    
    private static readonly MovesLoader _instance = new MovesLoader();
}
