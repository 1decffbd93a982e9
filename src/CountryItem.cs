using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One flag in the country list. The scene's entry holds a UIButton that invokes SelectFlag on
/// this component, and sets ps_Flag to its flag sprite.
/// </summary>
public class CountryItem : MonoBehaviour
{
    public PackedSprite ps_Flag;

    public int CountryID { get; set; }
    public Action<int> SelectFlagAction { get; set; }

    /// <summary>
    /// Waits one frame so the newly made entry's sprite has started before its animation is set.
    /// </summary>
    public IEnumerator SetFlagAnim(string name)
    {
        yield return null;
        ps_Flag.PlayAnim(name);
    }

    #region UI Event Callback
    private void SelectFlag()
    {
        SelectFlagAction(CountryID);
    }
    #endregion
}
