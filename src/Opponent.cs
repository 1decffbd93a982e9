/*
 * Represents an opponent by name, country code and level, with one or more Move sets. Each kick or
 * jump request first picks a Move at random, then lets that Move pick the entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Opponent
{
    public Opponent(string name, int cty, float level, IList<Move> moves)
    {
        Name = name;
        Country = cty;
        Level = level;
        MovesList = moves;
    }
    public Opponent(string name, int cty, float level)
    {
        Name = name;
        Country = cty;
        Level = level;
        // Starts empty, so AddMove must run before any Get call; with no moves the random index is
        // 0 and the lookup throws.
        MovesList = new List<Move>();
    }

    public string Name { get; private set; }

    public int Country { get; private set; }

    public float Level { get; private set; }
    
    public IList<Move> MovesList { get; private set; }

    public void AddMove(Move newMove)
    {
        MovesList.Add(newMove);
    }

    public Kick GetKick()
    {
        Move m = MovesList[UnityEngine.Random.Range(0, MovesList.Count)];
        return m.GetKick();
    }
    public Kick GetKick(int id)
    {
        Move m = MovesList[UnityEngine.Random.Range(0, MovesList.Count)];
        return m.GetKick(id);
    }
    public Jump GetJump()
    {
        Move m = MovesList[UnityEngine.Random.Range(0, MovesList.Count)];
        return m.GetJump();
    }
    public Jump GetJump(int id)
    {
        Move m = MovesList[UnityEngine.Random.Range(0, MovesList.Count)];
        return m.GetJump(id);
    }
}
