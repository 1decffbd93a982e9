/*
 * Checks the typed name when OK is pressed. A valid name is set on the local player and the
 * country panel is brought in; otherwise the title shows the invalid-name text.
 */
using UnityEngine;

using System.Text.RegularExpressions;

public class SelectPlayerNameView : MonoBehaviour
{
    public UIButton _btn_Ok;
    public UITextField _txt_Name;
    public SpriteText _txt_Title;

    void Start()
    {
    }

    void Update()
    {
    }

    void OkEvent()
    {
        string typedName = _txt_Name.Text;

        // The name needs at least two characters. Null is caught by the second test before Length
        // is read.
        if (typedName != string.Empty && typedName != null && typedName.Length >= 2)
        {
            // The pattern is anchored at both ends, so every character must fall in the class;
            // "Ab!" fails.
            Regex r = new Regex(@"^[\w\d-_ ]+$");

            if (r.IsMatch(typedName))
            {
                PlayerManager.Instance.LocalPlayer.SetName(typedName);
                GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_SelectCountry");
                return;
            }
            else
            {
                _txt_Title.Text = Strings.Get(StringsKeys.Login_InvalidName);
            }
        }
        else
        {
            _txt_Title.Text = Strings.Get(StringsKeys.Login_InvalidName);
        }
    }
}
