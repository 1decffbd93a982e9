// Stands in for EZGUI's sprites and widgets: SpriteText, PackedSprite, UIProgressBar, UIScrollList, EZScreenPlacement, SpriteManager.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text label; it keeps the text, colour and character size it is given.
/// </summary>
public class SpriteText : MonoBehaviour
{
    public Color color = Color.white;
    public float characterSize = 1f;

    public string Text { get; set; } = "";

    public void SetColor(Color c)
    {
        color = c;
    }

    public void SetCharacterSize(float size)
    {
        characterSize = size;
    }
}

/// <summary>
/// A sprite with named animations. There is no atlas here: an animation is known by its name, and
/// one played by index is named by that number. CurrentAnim (own) is the one playing. Nothing is
/// drawn, so hiding changes nothing.
/// </summary>
public class PackedSprite : MonoBehaviour
{
    public string CurrentAnim { get; private set; }

    public void PlayAnim(string name)
    {
        CurrentAnim = name;
    }

    public void PlayAnim(int index)
    {
        PlayAnim(index.ToString());
    }

    // Nothing is drawn here, so a hidden sprite looks no different.
    public void Hide(bool tf)
    {
    }
}

/// <summary>
/// A bar filled by Value, from 0 to 1.
/// </summary>
public class UIProgressBar : MonoBehaviour
{
    private float _value;

    public float Value
    {
        get { return _value; }
        set { _value = Mathf.Clamp01(value); }
    }
}

/// <summary>
/// A scrolling list whose rows are children of its object; ScrollPosition runs from 0 to 1.
/// </summary>
public class UIScrollList : MonoBehaviour
{
    private readonly List<GameObject> _items = new List<GameObject>();
    private float _scrollPosition;

    public float ScrollPosition
    {
        get { return _scrollPosition; }
        set { _scrollPosition = Mathf.Clamp01(value); }
    }

    public void AddItem(GameObject item)
    {
        item.transform.parent = transform;
        _items.Add(item);
    }

    /// <summary>
    /// Takes every row out of the list; destroy also destroys them.
    /// </summary>
    public void ClearList(bool destroy)
    {
        foreach (GameObject item in _items)
        {
            if (destroy)
            {
                Destroy(item);
            }
            else
            {
                item.transform.parent = null;
            }
        }
        _items.Clear();
    }
}

/// <summary>
/// Places its object relative to the screen; the scene sets the positions here.
/// </summary>
public class EZScreenPlacement : MonoBehaviour
{
}

/// <summary>
/// Batches sprites into one mesh; nothing is drawn here.
/// </summary>
public class SpriteManager : MonoBehaviour
{
}
