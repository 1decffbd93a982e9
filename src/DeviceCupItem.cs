using UnityEngine;

/// <summary>
/// Ranking row of one device type: its position, icon and three figures (medals, or a score in the
/// last one).
/// </summary>
public class DeviceCupItem : MonoBehaviour
{
    public SpriteText _lbl_Position;
    public SpriteText _lbl_Gold;
    public SpriteText _lbl_Silver;
    public SpriteText _lbl_Bronze;
    public Transform _pos_Device;

    public void Reset(string position, string gold, string silver, string bronze, GameObject device)
    {
        _lbl_Position.Text = position;
        _lbl_Gold.Text = gold;
        _lbl_Silver.Text = silver;
        _lbl_Bronze.Text = bronze;
        device.transform.SetParent(_pos_Device, false);
    }
}
