using UnityEngine;

/// <summary>
/// Shows on the scoreboard whether its side kicks or keeps goal: plays the animation "kick" or
/// "defense" on its PackedSprite.
/// </summary>
public class TurnIcon : MonoBehaviour
{
    public void SetTurn(PlayerState state)
    {
        GetComponent<PackedSprite>().PlayAnim(state.ToString().ToLower());
    }
}
