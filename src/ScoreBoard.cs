using UnityEngine;

/// <summary>
/// The row of kick marks on the scoreboard: each registered kick lights the next mark; Reset puts
/// them all out. Marks are set by the scene, in order.
/// </summary>
public class ScoreBoard : MonoBehaviour
{
    public PackedSprite[] Marks;

    private int registered;

    public void Reset()
    {
        registered = 0;
        for (int i = 0; i < Marks.Length; i++)
        {
            Marks[i].PlayAnim("off");
        }
    }

    /// <summary>
    /// Kicks past the last mark are not shown; a tie-break round resets the board first.
    /// </summary>
    public void RegisterScore(bool on)
    {
        if (registered < Marks.Length)
        {
            Marks[registered].PlayAnim(on ? "on" : "off");
            registered++;
        }
    }
}
