using UnityEngine;

/// <summary>
/// The defenders' wall in front of the kick spot (layer 17, so the keeper's taps pass through it).
/// Its Animator holds one state per kit.
/// </summary>
public class Barrier : MonoBehaviour
{
    public string[] Kits = { "kit_red", "kit_blue", "kit_white", "kit_yellow" };

    public void ChangeKit()
    {
        GetComponent<Animator>().Play(Kits[Random.Range(0, Kits.Length)]);
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
}
