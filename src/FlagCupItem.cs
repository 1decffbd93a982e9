using UnityEngine;

/// <summary>
/// Ranking row of one country: its position, flag and three figures (medals, or a score in the
/// last one).
/// </summary>
public class FlagCupItem : MonoBehaviour
{
    public SpriteText _lbl_Position;
    public SpriteText _lbl_Gold;
    public SpriteText _lbl_Silver;
    public SpriteText _lbl_Bronze;
    public Transform _pos_Flag;

    public void Reset(string position, string gold, string silver, string bronze, GameObject flag)
    {
        _lbl_Position.Text = position;
        _lbl_Gold.Text = gold;
        _lbl_Silver.Text = silver;
        _lbl_Bronze.Text = bronze;
        flag.transform.SetParent(_pos_Flag, false);
    }
}
