/*
 * Builds a scrolling list of country flags and lets the player pick one. On OK it stores the
 * country on the local player, saves, brings in the main menu and logs the choice to analytics.
 * Start fills the list and hides the selected-flag preview and the OK button until a flag is
 * picked.
 */
using System;
using UnityEngine;

public class SelectCountryView : MonoBehaviour 
{
    public UIScrollList scrollList_Countries;
    public GameObject prefabCountryEntry;
    public PackedSprite _ps_SelectedFlag;
    public UIButton _btn_Ok;

    private int SelectedCountryId { get; set; }

    private void Start()
    {
        Fill();

        _btn_Ok.scriptWithMethodToInvoke = this;
        _ps_SelectedFlag.Hide(true);
        _btn_Ok.gameObject.SetActive(false);
    }

    void Fill()
    {
        // Country ids are StringsKeys values from Argentina on. Their lowercased enum names serve
        // as flag animation names. Because Senegal and Taiwan are skipped, the list shows two fewer
        // entries than SortedCountries.Count.
        for (int i = (int)StringsKeys.Argentina; i < CountryManager.Instance.SortedCountries.Count + (int)StringsKeys.Argentina; i++)
        {
            //entries Senegal and Taiwan are skipped
            if (i == (int)StringsKeys.Senegal || i == (int)StringsKeys.Taiwan)
                continue;

            // Each entry is a fresh prefab instance added to the scroll list, and its flag
            // animation loads in a coroutine run on this view.
            GameObject entryObj = Instantiate(prefabCountryEntry) as GameObject;
            CountryItem countryItem = entryObj.GetComponent<CountryItem>();
            // SelectedFlag is handed to every entry as its selection callback.
            countryItem.SelectFlagAction = SelectedFlag;
            string loc = ((StringsKeys)i).ToString().ToLower();
            StartCoroutine(countryItem.SetFlagAnim(loc));
            countryItem.CountryID = i;
            scrollList_Countries.AddItem(entryObj);
        }
    }

    /// <summary>
    /// Shows the preview flag and reveals OK, so the button stays hidden until at least one pick.
    /// SelectedCountryId keeps the latest pick.
    /// </summary>
    void SelectedFlag(int countryId)
    {
        SoundManager.Instance.AudioSource_Button_Confirm.Play();
        _ps_SelectedFlag.Hide(false);
        _btn_Ok.gameObject.SetActive(true);
        _ps_SelectedFlag.PlayAnim(((StringsKeys)countryId).ToString().ToLower());
        SelectedCountryId = countryId;
    }

    void OkEvent()
    {
        SoundManager.Instance.AudioSource_Button_Confirm.Play();
        // The country is set before SavePlayer so that the save includes it.
        PlayerManager.Instance.LocalPlayer.SetCountry(SelectedCountryId);

        PlayerManager.Instance.LocalPlayer.SavePlayer();

        InitialState.Instance.IsShowingLoginPopup = false;

        GameObjectPool.Instance.PanelManager_Menu.BringIn("Panel_MainMenu");

        // The analytics label is the same lowercased enum name used for the flag animation.
        Google.analytics.logEvent("Country Selection", "Country", ((StringsKeys)SelectedCountryId).ToString().ToLower());
    }
}
