/*
 * Copies the local player's name line, medal counts, ranked and skilled values and level into
 * labels each time the view is enabled, and whenever Refresh is called.
 */
using UnityEngine;

public class StatusView : MonoBehaviour 
{
    public SpriteText _lbl_Name;
    public SpriteText _lbl_Gold;
    public SpriteText _lbl_Silver;
    public SpriteText _lbl_Bronze;
    public SpriteText _lbl_Ranked;
    public SpriteText _lbl_Skilled;
    public SpriteText _lbl_Level;

    /// <summary>
    /// Integer division truncates before the rounding happens, so 1999 gives 1999 / 1000 = 1 and
    /// shows "1K". Values below 1000, including negatives, are shown as they are.
    /// </summary>
    private string FormatNumber(int number)
    {
        if (number >= 1000)
        {
            return (Mathf.RoundToInt(number / 1000)) + "K";
        }
        else
        {
            return number.ToString();
        }
    }

    void OnEnable()
    {
        Refresh();
    }

    public void Refresh()
    {
        // When either the manager or the local player is missing, nothing is written and the
        // labels keep their previous text.
        if (PlayerManager.Instance == null || PlayerManager.Instance.LocalPlayer == null)
            return;

        _lbl_Name.Text = "Tickets: " + PlayerManager.Instance.LocalPlayer.Tickets;
        _lbl_Gold.Text = PlayerManager.Instance.LocalPlayer.Gold.ToString();
        _lbl_Silver.Text = PlayerManager.Instance.LocalPlayer.Silver.ToString();
        _lbl_Bronze.Text = PlayerManager.Instance.LocalPlayer.Bronze.ToString();
        _lbl_Ranked.Text = PlayerManager.Instance.LocalPlayer.Ranked.ToString();
        _lbl_Skilled.Text = FormatNumber(PlayerManager.Instance.LocalPlayer.Skilled);
        _lbl_Level.Text = Mathf.Floor(PlayerManager.Instance.LocalPlayer.Level).ToString();
    }
}
