/*
 * Shows online leaderboards in a scroll list. Three radio groups pick the mode (cup, skilled,
 * ranked), the type (user, flag, device) and the period. Refresh disables them, clears the list
 * and asks PlayerManager for both the ranking and the player's own row, passing ShowRanking and
 * ShowUserRanking as callbacks. ShowRanking picks column titles and a row prefab from the mode and
 * type, and builds one row per Hashtable. It then enables the buttons again and marks the scroll
 * list to be nudged on the next Update. The period only goes into the request and never changes
 * the layout.
 */
using System;
using UnityEngine;
using RalviDex.Network;
using System.Collections;
using System.Collections.Generic;

public class RankingView : MonoBehaviour
{
	public UIScrollList _scroll;
	public UIRadioBtn _rd_Cup; 
	public UIRadioBtn _rd_Skilled;
	public UIRadioBtn _rd_Ranked; 
	public UIRadioBtn _rd_RealTime;
	public UIRadioBtn _rd_Daily;
	public UIRadioBtn _rd_Weekly;
	public UIRadioBtn _rd_Monthly;
	public UIRadioBtn _rd_General;
	public UIRadioBtn _rd_User;
	public UIRadioBtn _rd_Flag; 
	public UIRadioBtn _rd_Device;
	public GameObject _prefab_Flag;
	public GameObject _prefab_Device;
	public GameObject _prefab_UserCupItem;
	public GameObject _prefab_FlagCupItem; 
	public GameObject _prefab_DeviceCupItem;
	public GameObject _prefab_UserScoreItem;

	/// <summary>
	/// Six column header labels, indexes 0 to 5, rewritten by each branch of ShowRanking.
	/// _lbl_UserDatas holds the player's own row, indexes 0 to 3.
	/// </summary>
	public SpriteText[] _lbl_Titles;
	public SpriteText[] _lbl_UserDatas;
	
	/// <summary>
	/// Set by ShowRanking after rows are added, and cleared by Update once it has acted.
	/// </summary>
	bool _refreshScrollNextUpdate = false;
	/// <summary>
	/// Every radio button of the three groups, built in Start. Refresh and ShowRanking turn them
	/// all off and on together, so the selection cannot change while a request is out.
	/// </summary>
	IList<UIRadioBtn> _rds;

	void Start()
	{
		// Refresh reads _rds, so it must not run before Start has filled it.
		this._rds = new UIRadioBtn[]
		{ 
			this._rd_Cup,
			this._rd_Skilled,
			this._rd_Ranked, 
			this._rd_RealTime,
			this._rd_Daily, 
			this._rd_Weekly, 
			this._rd_Monthly, 
			this._rd_General, 
			this._rd_User,
			this._rd_Flag,
			this._rd_Device
		};
	}
	
	void Update()
	{
		if (this._refreshScrollNextUpdate)
		{
			this._refreshScrollNextUpdate = false;
			// Moving the position up and back leaves it unchanged but runs the setter twice, one
			// frame after the rows were added.
			this._scroll.ScrollPosition += 0.01f;
			this._scroll.ScrollPosition -= 0.01f;
		}
	}

	/// <summary>
	/// Each of the three getters returns the first checked button in its group. When none is
	/// checked they fall back to cup, realtime and user.
	/// </summary>
	Player.Mode Mode
	{
		get
		{
			if (_rd_Cup.Value){
				return Player.Mode.cup;
			}else if (_rd_Skilled.Value){
				return Player.Mode.skilled;
			}else if (_rd_Ranked.Value){
				return Player.Mode.ranked;
			}
			return Player.Mode.cup;
		}
	}
	Player.Period Period
	{
		get
		{
			if (_rd_RealTime.Value){
				return Player.Period.realtime;
			}else if (_rd_Daily.Value){
				return Player.Period.daily;
			}else if (_rd_Weekly.Value){
				return Player.Period.weekly;
			}else if (_rd_Monthly.Value){
				return Player.Period.monthly;
			}else if (_rd_General.Value){
				return Player.Period.general;
			}
			return Player.Period.realtime;
		}
	}
	Player.Type Type
	{
		get
		{
			if (_rd_User.Value){
				return Player.Type.user;
			}else if (_rd_Flag.Value){
				return Player.Type.flag;
			}else if (_rd_Device.Value){
				return Player.Type.device;
			}
			
			return Player.Type.user;
		}
	}

	/// <summary>
	/// Both helpers instantiate a prefab, scale it to 0.6 on x and y, and return the object for the
	/// row's Reset.
	/// </summary>
	GameObject CreateFlag(int flag)
	{
		GameObject obj = GameObject.Instantiate(this._prefab_Flag) as GameObject;
		CountryFlag countryFlag = obj.GetComponent<CountryFlag>();
		countryFlag.transform.localScale = new Vector3(0.6f, 0.6f,1);
		countryFlag.SetFlag(flag);
		return countryFlag.gameObject;
	}
	
	GameObject CreateDevice(string device)
	{
		GameObject obj = GameObject.Instantiate(this._prefab_Device) as GameObject;
		PackedSprite spriteDevice = obj.GetComponent<PackedSprite>();
		spriteDevice.transform.localScale = new Vector3 (0.6f,0.6f,1);
		// The device sprite is chosen by playing the animation whose name is the device string
		// from the response.
		spriteDevice.PlayAnim(device);
		return spriteDevice.gameObject;
	}
	
	string FormatNumber(int number)
	{
		if (number >= 1000){
			// number / 1000 is integer division, so the value is truncated before RoundToInt. For
			// example, 1999 gives 1 and "1K", 1000 gives "1K", and 999 is returned as "999".
			// Negative values are never shortened.
			return Mathf.RoundToInt(number / 1000).ToString() + "K";
		}
		return number.ToString();
	}

	/// <summary>
	/// Shows the ranking.
	/// </summary>
	/// <param name='array'>
	/// Array.
	/// </param>
	private void ShowRanking(ArrayList array)
	{
		// A failed request builds no rows, but the radio buttons are enabled again so the player
		// can change the selection and ask once more.
		if (array == null)
		{
			foreach (UIRadioBtn rd in this._rds)
			{
				rd.controlIsEnabled = true;
			}
			return;
		}

		// Mode and Type each yield one of three values, so the nine branches cover every case.
		// Each branch writes all six titles and empties unused columns, so no header from the
		// previous view is left.
		if (Mode == Player.Mode.cup && Type == Player.Type.user)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Player);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_Flag);
			this._lbl_Titles[2].Text = Strings.Get(StringsKeys.Text_OS);
			this._lbl_Titles[3].Text = Strings.Get(StringsKeys.Text_Gold);
			this._lbl_Titles[4].Text = Strings.Get(StringsKeys.Text_Silver);
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Bronze);
			
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Values are read with Convert, so a missing key gives 0 for numbers and an empty
				// string for text rather than an error.
				Hashtable ht = enumerator.Current as Hashtable;
				string name = Convert.ToString(ht["Name"]);
				int g = Convert.ToInt32(ht["Gold"]); 
				int s = Convert.ToInt32(ht["Silver"]); 
				int b = Convert.ToInt32(ht["Bronze"]);
				int fl = Convert.ToInt32(ht["Flag"]); 
				string dv = Convert.ToString(ht["Device"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_UserCupItem) as GameObject;
				UserCupItem item = go.GetComponent<UserCupItem>();
				// User cup rows show no position. The name comes first, and each row gets its own
				// new flag and device objects.
				item.Reset(name, g.ToString(), s.ToString(), b.ToString(), CreateFlag(fl), CreateDevice(dv));
				this._scroll.AddItem(go);
			}
		}
		else if (Mode == Player.Mode.cup && Type == Player.Type.flag)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_Flag);
			this._lbl_Titles[2].Text = string.Empty;
			this._lbl_Titles[3].Text = Strings.Get(StringsKeys.Text_Gold);
			this._lbl_Titles[4].Text = Strings.Get(StringsKeys.Text_Silver);
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Bronze);
			
			// Position starts at 1 and rises by one per row in the array's order, so that order is
			// the ranking shown.
			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string po = position.ToString();
				Hashtable ht = enumerator.Current as Hashtable;
				
				int g = Convert.ToInt32(ht["Gold"]); 
				int s = Convert.ToInt32(ht["Silver"]); 
				int b = Convert.ToInt32(ht["Bronze"]);
				int fl = Convert.ToInt32(ht["Flag"]); 
				
				GameObject go = GameObject.Instantiate(this._prefab_FlagCupItem) as GameObject;
				FlagCupItem item = go.GetComponent<FlagCupItem>();
				item.Reset(po, g.ToString(), s.ToString(), b.ToString(), CreateFlag(fl));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.cup && Type == Player.Type.device)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_OS);
			this._lbl_Titles[2].Text = string.Empty;
			this._lbl_Titles[3].Text = Strings.Get(StringsKeys.Text_Gold);
			this._lbl_Titles[4].Text = Strings.Get(StringsKeys.Text_Silver);
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Bronze);
			
			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string po = position.ToString();
				Hashtable ht = enumerator.Current as Hashtable;
				int g = Convert.ToInt32(ht["Gold"]); 
				int s = Convert.ToInt32(ht["Silver"]); 
				int b = Convert.ToInt32(ht["Bronze"]);
				string dv = Convert.ToString(ht["Device"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_DeviceCupItem) as GameObject;
				DeviceCupItem item = go.GetComponent<DeviceCupItem>();
				item.Reset(po, g.ToString(), s.ToString(), b.ToString(), CreateDevice(dv));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.ranked && Type ==Player.Type.user)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_Player);
			this._lbl_Titles[2].Text = Strings.Get(StringsKeys.Text_Flag);
			this._lbl_Titles[3].Text = Strings.Get(StringsKeys.Text_OS);
			this._lbl_Titles[4].Text = string.Empty;
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Score);
			
			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Hashtable ht = enumerator.Current as Hashtable;
				string name = Convert.ToString(ht["Name"]);
				int ranked = Convert.ToInt32(ht["Ranked"]);
				int fl = Convert.ToInt32(ht["Flag"]); 
				string dv = Convert.ToString(ht["Device"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_UserScoreItem) as GameObject;
				UserScoreItem item = go.GetComponent<UserScoreItem>();
				// Ranked scores are shown in full, while the skilled scores below pass through
				// FormatNumber.
				item.Reset(position.ToString(), name, ranked.ToString(), CreateFlag(fl), CreateDevice(dv));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.ranked && Type == Player.Type.flag)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_Flag);
			this._lbl_Titles[2].Text = string.Empty;
			this._lbl_Titles[3].Text = string.Empty;
			this._lbl_Titles[4].Text = string.Empty;
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Score);

			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string po = position.ToString();
				Hashtable ht = enumerator.Current as Hashtable;
				int ranked = Convert.ToInt32(ht["Ranked"]); 
				int fl = Convert.ToInt32(ht["Flag"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_FlagCupItem) as GameObject;
				FlagCupItem item = go.GetComponent<FlagCupItem>();
				// Ranked flag rows reuse the flag cup row. The two medal slots are left empty, and
				// the score goes in the third count slot under the Score title at index 5.
				item.Reset(po, string.Empty, string.Empty, ranked.ToString(), CreateFlag(fl));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.ranked && Type == Player.Type.device)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_OS);
			this._lbl_Titles[2].Text = string.Empty;
			this._lbl_Titles[3].Text = string.Empty;
			this._lbl_Titles[4].Text = string.Empty;
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Score);

			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string po = position.ToString();
				Hashtable ht = enumerator.Current as Hashtable;
				int ranked = Convert.ToInt32(ht["Ranked"]); 
				string dv = Convert.ToString(ht["Device"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_DeviceCupItem) as GameObject;
				DeviceCupItem item = go.GetComponent<DeviceCupItem>();
				// Device rows follow the same pattern with the device cup row.
				item.Reset(po, string.Empty, string.Empty, ranked.ToString(), CreateDevice(dv));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.skilled && Type == Player.Type.user)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_Player);
			this._lbl_Titles[2].Text = Strings.Get(StringsKeys.Text_Flag);
			this._lbl_Titles[3].Text = Strings.Get(StringsKeys.Text_OS);
			this._lbl_Titles[4].Text = string.Empty;
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Score);
			
			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Hashtable ht = enumerator.Current as Hashtable;
				string name = Convert.ToString(ht["Name"]);
				int skilled = Convert.ToInt32(ht["Skilled"]);
				int fl = Convert.ToInt32(ht["Flag"]); 
				string dv = Convert.ToString(ht["Device"]); 
				
				GameObject go = GameObject.Instantiate(this._prefab_UserScoreItem) as GameObject;
				UserScoreItem item = go.GetComponent<UserScoreItem>();
				// FormatNumber shortens skilled scores of 1000 or more, so 25400 shows as "25K".
				item.Reset(position.ToString(), name, FormatNumber(skilled), CreateFlag(fl), CreateDevice(dv));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.skilled && Type == Player.Type.flag)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_Flag);
			this._lbl_Titles[2].Text = string.Empty;
			this._lbl_Titles[3].Text = string.Empty;
			this._lbl_Titles[4].Text = string.Empty;
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Score);
			
			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string po = position.ToString();
				Hashtable ht = enumerator.Current as Hashtable;
				
				int skilled = Convert.ToInt32(ht["Skilled"]); 
				int fl = Convert.ToInt32(ht["Flag"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_FlagCupItem) as GameObject;
				FlagCupItem item = go.GetComponent<FlagCupItem>();
				item.Reset(po, string.Empty, string.Empty, FormatNumber(skilled), CreateFlag(fl));
				this._scroll.AddItem(go);
				position++;
			}
		}
		else if (Mode == Player.Mode.skilled && Type == Player.Type.device)
		{
			this._lbl_Titles[0].Text = Strings.Get(StringsKeys.Text_Position);
			this._lbl_Titles[1].Text = Strings.Get(StringsKeys.Text_OS);
			this._lbl_Titles[2].Text = string.Empty;
			this._lbl_Titles[3].Text = string.Empty;
			this._lbl_Titles[4].Text = string.Empty;
			this._lbl_Titles[5].Text = Strings.Get(StringsKeys.Text_Score);
			
			int position = 1;
			IEnumerator enumerator = array.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string po = position.ToString();
				Hashtable ht = enumerator.Current as Hashtable;
				int skilled = Convert.ToInt32(ht["Skilled"]); 
				string dv = Convert.ToString(ht["Device"]);
				
				GameObject go = GameObject.Instantiate(this._prefab_DeviceCupItem) as GameObject;
				DeviceCupItem item = go.GetComponent<DeviceCupItem>();
				item.Reset(po, string.Empty, string.Empty, FormatNumber(skilled), CreateDevice(dv));
				this._scroll.AddItem(go);
				position++;
			}
		}
		
		// Reached after any branch, including an empty array, so the buttons come back even when
		// no rows were built.
		foreach (UIRadioBtn rd in this._rds)
		{
			rd.controlIsEnabled = true;
		}
		
		// The scroll nudge is left to Update, so it runs on a later frame than the AddItem calls.
		this._refreshScrollNextUpdate = true;
	}

	/// <summary>
	/// Shows the user ranking.
	/// </summary>
	/// <param name='ht'>
	/// Ht.
	/// </param>
	private void ShowUserRanking(Hashtable ht)
	{
		// Position is shown only for the user type; for flag and device views it is blanked.
		this._lbl_UserDatas[0].Text = Convert.ToString(ht["Position"]);
		if (Type != Player.Type.user) {
			this._lbl_UserDatas[0].Text = string.Empty;
		}
		
		this._lbl_UserDatas[1].Text = Convert.ToString(ht["Gold"]);
		this._lbl_UserDatas[2].Text = Convert.ToString(ht["Silver"]);
		this._lbl_UserDatas[3].Text = Convert.ToString(ht["Bronze"]);
		// A cup reply fills Bronze. When Bronze is missing, the Ranked value is tried, then
		// Skilled. Because Convert turns a missing key into "" or 0, a reply with none of the
		// three shows "0". Gold and Silver stay empty if their keys are missing.
		if (string.IsNullOrEmpty(this._lbl_UserDatas[3].Text)) {
			this._lbl_UserDatas[3].Text = Convert.ToString(ht["Ranked"]);
		}
		if (string.IsNullOrEmpty(this._lbl_UserDatas[3].Text)) {
			this._lbl_UserDatas[3].Text = FormatNumber( Convert.ToInt32(ht["Skilled"]));
		}
	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	private void Clear()
	{
		// Called by Refresh before the new requests, so old rows are gone before new ones are
		// appended.
		this._scroll.ClearList(true);
	}

	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh()
	{
		// Disabled here and enabled again only by ShowRanking, whether it gets rows or a null
		// result.
		foreach (UIRadioBtn rd in this._rds)
		{
			rd.controlIsEnabled = false;
		}
		
		this.Clear();
		
		// The two requests are sent back to back with separate callbacks, and neither waits for
		// the other.
		PlayerManager.Instance.GetRanking(Type, Mode, Period, ShowRanking);
		PlayerManager.Instance.GetUserRanking(Mode, Period, ShowUserRanking);
	}
}
