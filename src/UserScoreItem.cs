using UnityEngine;

/// <summary>
/// Ranking row of one player's ranked or skilled score: position, name, flag and device.
/// </summary>
public class UserScoreItem : MonoBehaviour
{
    public SpriteText _lbl_Position;
    public SpriteText _lbl_Name;
    public SpriteText _lbl_Score;
    public Transform _pos_Flag;
    public Transform _pos_Device;

    public void Reset(string position, string name, string score, GameObject flag, GameObject device)
    {
        _lbl_Position.Text = position;
        _lbl_Name.Text = name;
        _lbl_Score.Text = score;
        flag.transform.SetParent(_pos_Flag, false);
        device.transform.SetParent(_pos_Device, false);
    }
}
