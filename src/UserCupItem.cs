using UnityEngine;

/// <summary>
/// Ranking row of one player's cup medals, with their flag and device.
/// </summary>
public class UserCupItem : MonoBehaviour
{
    public SpriteText _lbl_Name;
    public SpriteText _lbl_Gold;
    public SpriteText _lbl_Silver;
    public SpriteText _lbl_Bronze;
    public Transform _pos_Flag;
    public Transform _pos_Device;

    public void Reset(string name, string gold, string silver, string bronze, GameObject flag, GameObject device)
    {
        _lbl_Name.Text = name;
        _lbl_Gold.Text = gold;
        _lbl_Silver.Text = silver;
        _lbl_Bronze.Text = bronze;
        flag.transform.SetParent(_pos_Flag, false);
        device.transform.SetParent(_pos_Device, false);
    }
}
