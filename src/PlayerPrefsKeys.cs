/*
 * Names keys for stored player data, a backup of it, saved moves, and a no-ads purchase flag.
 */
using UnityEngine;

public enum PlayerPrefsKeys
{
	PlayerSave,
	PlayerSaveBackup,
	MovesSave,
	PurchasedNoAds,
}
