/*
 * Keeps two in-memory opponent lists. OpponentsList is filled from server data for cup and ranked
 * matches, and AIList from a bundled resource for quick and practice play. Server entries are
 * Hashtables whose Json field is a moves string passed to MovesLoader. AI entries carry an array
 * of move tables, each becoming its own Move. The Fill methods clear the list, ask PlayerManager
 * for opponents and report through the callback whether data came back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Procurios.Public;

/// <summary>
/// Class that holds and manages opponents stored in Ram
/// </summary>
public class OpponentManager
{
    private IList<Opponent> OpponentsList;
    private IList<Opponent> AIList;

    private static readonly OpponentManager _instance = new OpponentManager();

    private OpponentManager()
    {
        OpponentsList = new List<Opponent>();
        AIList = new List<Opponent>();
    }

    public static event OpponentAddedHandler OnAddedOpponent;

    public delegate void OpponentAddedHandler();

    public static OpponentManager Instance
    {
        get
        {
            return _instance;
        }
    }

    public void CreateOpponent(string name, int country, float level, string jsonMoves)
    {
        Opponent op = new Opponent(name, country, level);
        op.AddMove(MovesLoader.Instance.Load(jsonMoves));
        AddOpponent(op);
    }



    private void LoadAIOpponents(string json)
    {

        var success = false;
        // Decoding reports failure through success instead of throwing; the root is expected to be
        // an array of players with name, cty, level and a json array of move tables.
        var decodedJson = (JSON.JsonDecode(json, ref success) as ArrayList);
        if (success)
        {
            for (int i = 0; i < decodedJson.Count; i++)
            {
                Debug.Log("Opponent AI " + i + " : " + decodedJson[i]);
                var player = decodedJson[i] as Hashtable;
                var Moves = player["json"] as ArrayList;
                Opponent op = new Opponent(player["name"].ToString(), Convert.ToInt32(player["cty"]), Convert.ToSingle(player["level"]));
                Debug.Log("Opponent AI Name: " + player["name"].ToString());
                for (int j = 0; j < Moves.Count; j++)
                {
                    Debug.Log("Moves from player AI " + i + " Move " + j + " : " + Moves[j]);
                    var PlayerJson = Moves[j] as Hashtable;
                    op.AddMove(MovesLoader.Instance.Load(PlayerJson));
                }
                AddAIOpponent(op);
            }
        }
        else
        {
            Debug.Log("Could not decode JSON");
        }
    }

    public void CreateAIOpponent()
    {
        TextAsset bindata = Resources.Load("moves") as TextAsset;
        // Appends to AIList without clearing it, so every call adds the resource's opponents
        // again.
        LoadAIOpponents(bindata.text);
    }

    public void AddOpponent(Opponent[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            AddOpponent(list[i]);
        }
        // The event fires once after the whole array, and never from the single-opponent overload.
        if (OnAddedOpponent != null)
            OnAddedOpponent();
    }

    public void AddOpponent(Opponent op)
    {
        OpponentsList.Add(op);
    }

    public void AddAIOpponent(Opponent[] list)
    {
        for (int i = 0; i < list.Length; i++)
        {
            AddAIOpponent(list[i]);
        }
    }

    public void AddAIOpponent(Opponent op)
    {
        AIList.Add(op);
    }

    public IList<Opponent> GetAIOpponentList()
    {
        return AIList;
    }

    public Opponent GetOpponent()
    {
        
        // With no opponents the index is 0 and the lookup throws.
        return OpponentsList[UnityEngine.Random.Range(0, OpponentsList.Count)];
    }

    public IList<Opponent> GetOpponentList()
    {
        return OpponentsList;
    }

    public int GetNumOpponents()
    {
        return OpponentsList.Count;
    }

    public void RemoveOpponent(Opponent op)
    {
        OpponentsList.Remove(op);
        Debug.Log("Opponents in cache: " + OpponentsList.Count);
    }

    /// <summary>
    /// Remove every opponents of our Ram;
    /// </summary>
    public void Reset()
    {
        OpponentsList.Clear();
        AIList.Clear();
    }

    public void FillCupOpponents(Action<bool> callback)
    {
        // Cleared before the request, so the list stays empty until the callback arrives.
        OpponentsList.Clear();
        Action<ArrayList> onGetOpponents = delegate(ArrayList opponents)
        {
            if (opponents != null)
            {
                OnOpponentsRetrievedFromServer(opponents);
            }

            // The callback gets true whenever data arrived, even if every entry was skipped.
            callback(opponents != null);
        };

        PlayerManager.Instance.GetOpponents(17, onGetOpponents);
    }

    public void FillRankedMatchOpponent(Action<bool> callback)
    {
        OpponentsList.Clear();
        Action<ArrayList> onGetOpponents = delegate(ArrayList opponents)
        {
            if (opponents != null)
            {
                OnOpponentsRetrievedFromServer(opponents);
            }

            callback(opponents != null);
        };

        PlayerManager.Instance.GetOpponents(2, onGetOpponents);
    }

    private void OnOpponentsRetrievedFromServer(ArrayList opponents)
    {
        Debug.Log("Retrieved " + opponents.Count + " opponents");
        for (int i = 0; i < opponents.Count; i++)
        {
            Hashtable opp = opponents[i] as Hashtable;
            var name = opp["Name"].ToString();

            // Entries carrying the local player's own name are skipped, so fewer opponents than
            // returned may be added.
            if (name == PlayerManager.Instance.LocalPlayer.PlayerName)
                continue;

            // Name, Flag, Level and Json come from the server table; Flag becomes the country
            // code.
            Instance.CreateOpponent(name, Convert.ToInt32(opp["Flag"]), Convert.ToSingle(opp["Level"]), opp["Json"].ToString());
        }
    }
}
