using UnityEngine;

/// <summary>
/// Asks for a rating every fourth start (GameManager's Bootups cycles back to 0) until the player
/// has rated the game.
/// </summary>
public class RatingDialogController
{
    private static readonly RatingDialogController _instance = new RatingDialogController();

    private RatingDialogController()
    {
    }

    public static RatingDialogController Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// "RatedGame" is set by GameManager.RateEvent, which the yes button runs.
    /// </summary>
    public void Init()
    {
        if (GameObjectPool.Instance.EntityGameManager.Bootups == 0 && PlayerPrefs.GetInt("RatedGame") != 1)
        {
            PopupScript.Instance.EnqueueShow(new PopupItem(Strings.Get(StringsKeys.Rating_Title), Strings.Get(StringsKeys.Rating_Message),
                StringsKeys.Rating_Btn_Yes, () => { GameObjectPool.Instance.EntityGameManager.RateEvent(); },
                StringsKeys.Rating_Btn_No, () => { },
                () => { }));
        }
    }
}
