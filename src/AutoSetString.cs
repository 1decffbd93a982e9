/*
 * Sets this object's SpriteText to the localized string for _key, after applying any character
 * size listed for the current language.
 */
using UnityEngine;

[AddComponentMenu("RalviDex/Strings/AutoSetString")]
public class AutoSetString : MonoBehaviour {

    public StringsKeys _key;

    public SystemLanguage[] _systemLanguages;
    public float[] _characterSizes;

    private void Start() {
        var spriteText = GetComponent<SpriteText>();
        // MyLanguage stays null until some Strings.Get call has run; languages and sizes pair by
        // index, and the last match wins.
        if(Strings.MyLanguage != null) {
            for(var i = 0; i < _systemLanguages.Length; i++) {
                if(_systemLanguages[i] == Strings.MyLanguage.Value) {
                    spriteText.SetCharacterSize(_characterSizes[i]);
                }
            }
        }
        spriteText.Text = Strings.Get(_key);
    }

}
