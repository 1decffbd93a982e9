/*
 * Drives the in-match HUD's no-ads and sound buttons. Awake hooks two static events: a completed
 * no-ads purchase hides the buy button, and a mute change switches the sound toggle. The buy
 * button only starts the purchase, so hiding waits for the store's event.
 */
using UnityEngine;
using RalviDex.Utils;
using RalviDex;
using RalviDex.Network;

public class HUDView : MonoBehaviour
{
	public delegate void ClickQuitMatchButtonHandler();
	public delegate void ClickPauseButtonHandler();

	public static event ClickQuitMatchButtonHandler OnClickQuitMatchButton;
	public static event ClickPauseButtonHandler OnClickPauseButton;

	public GameObject screen_Btn_NoAds;
	public UIButton btn_Quit;
	public UIButton btn_Pause;
	public UIStateToggleBtn btn_SoundOn;

	private void Awake()
	{
		// Handlers are added in Awake and removed from these static events in OnDestroy.
		StoreManager.OnPurchasedNoAds += HandleStoreManagerOnPurchasedNoAds;
		SoundManager.OnMute += SetSoundBtnState;
	}

	private void OnDestroy()
	{
		StoreManager.OnPurchasedNoAds -= HandleStoreManagerOnPurchasedNoAds;
		SoundManager.OnMute -= SetSoundBtnState;
	}

	private void Start()
	{
	}



	#region Events
	public void Btn_Clik_BuyNoAds()
	{
		StoreManager.Instance.PurchaseNoConsumableItem(Constants.NoAds);
	}


	private void HandleStoreManagerOnPurchasedNoAds()
	{
		screen_Btn_NoAds.gameObject.EnableGO(false);
	}

	private void SetSoundBtnState(bool mute)
	{
		if (mute)
		{
			// The toggle is set by state name: muted selects "Off" and unmuted selects "On".
			btn_SoundOn.SetToggleState("Off");
		}
		else
		{
			btn_SoundOn.SetToggleState("On");
		}
	}
	#endregion
}
