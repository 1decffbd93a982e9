using UnityEngine;

/// <summary>
/// A country's flag: its PackedSprite holds one animation per country, named after the country's
/// StringsKeys member in lower case (e.g. 102 plays "brazil").
/// </summary>
public class CountryFlag : MonoBehaviour
{
    public void SetFlag(int id)
    {
        GetComponent<PackedSprite>().PlayAnim(((StringsKeys)id).ToString().ToLower());
    }
}
