/*
 * Runs the main menu's no-ads and sound buttons the same way as the HUD, and prunes buttons at
 * startup. Awake destroys the reset button when Constants.IsDebug is false. Start keeps only one
 * of the rate and Game Center buttons, according to Constants.UseGameCenter.
 */
using UnityEngine;
using RalviDex.Utils;
using RalviDex;
using RalviDex.Network;

public class MenuView : MonoBehaviour
{
	public GameObject _btn_Reset;
	public UIBtnChangePanel btn_Profile;
	public UIBtnChangePanel btn_Leaderboards;
	public EZScreenPlacement btn_NoAds;
	public UIStateToggleBtn btn_SoundOn;
	public UIButton btn_Rate;
	public UIButton btn_GameCenter;

	private void Awake()
	{
		StoreManager.OnPurchasedNoAds += HandleStoreManagerOnPurchasedNoAds;
		SoundManager.OnMute += SetSoundBtnState;
		if (!Constants.IsDebug)
		{
			// The null check lets scenes without a reset button load.
			if (_btn_Reset != null) Destroy(_btn_Reset.gameObject);
		}
	}

	private void OnDestroy()
	{
		StoreManager.OnPurchasedNoAds -= HandleStoreManagerOnPurchasedNoAds;
		SoundManager.OnMute -= SetSoundBtnState;
	}

	private void Start()
	{
		if (Constants.UseGameCenter)
		{
			Destroy(btn_Rate.gameObject);
		}
		else
		{
			Destroy(btn_GameCenter.gameObject);
		}
	}

	#region Events
	public void Btn_Clik_BuyNoAds()
	{
		StoreManager.Instance.PurchaseNoConsumableItem(Constants.NoAds);
	}

	private void HandleStoreManagerOnPurchasedNoAds()
	{
		btn_NoAds.gameObject.EnableGO(false);
	}

	private void SetSoundBtnState(bool mute)
	{
		if (mute)
		{
			btn_SoundOn.SetToggleState("Off");
		}
		else
		{
			btn_SoundOn.SetToggleState("On");
		}
	}

	private void ResetEvent()
	{
		// Deletes every saved PlayerPrefs key before quitting, so the next launch starts with
		// nothing saved.
		PlayerPrefs.DeleteAll();
		Application.Quit();
	}
	#endregion
}
