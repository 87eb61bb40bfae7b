/*
 * Keeps one vehicle's record of flags, counts, speed, handle and tank values, nested unlock and
 * item records, and three item lists, each field behind a property. A setter stores a changed
 * value and passes it to GDEDataManager under _key + "_" + the field's key. LoadFromDict takes the
 * record's dictionary, fills the backing fields from it, then calls LoadFromSavedData, which reads
 * each field back through GDEDataManager. Each Reset_ method calls ResetToDefault for one field,
 * rereads it from the record dictionary and, for nested items, cascades into their ResetAll.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameDataEditor 
{
	/// <summary>
	/// The [SerializeField] backing fields let Unity serialize the values. Only the property
	/// setters reach GDEDataManager; direct writes to the fields, such as those the loaders and
	/// Reset_ methods make, do not.
	/// </summary>
	[System.Serializable]
	public class GDECarData : IGDEData
		, IGDEPropertyIsunlcok
		, IGDEPropertyToshow
		, IGDEPropertyNowLevel
		, IGDEPropertyUpDateMoney
		, IGDEPropertySpeed
		, IGDEPropertyAddspeed
		, IGDEPropertyHandle
		, IGDEPropertyAddhandle
		, IGDEPropertyTankStart
		, IGDEPropertyAddTank
		, IGDEPropertyUnLockItem
		, IGDEPropertyTemppaint
		, IGDEPropertyTempwheel
		, IGDEPropertyTempimage
		, IGDEPropertyNowpaint
		, IGDEPropertyNowwheel
		, IGDEPropertyNowimage
		, IGDEPropertyPaint_list
		, IGDEPropertyWheel_list
		, IGDEPropertyImage_list
	{
		/// <summary>
		/// _key starts empty and is set by LoadFromDict or LoadFromSavedData. Every setter and
		/// Reset_ method builds on it, so an object should be loaded before its properties are set
		/// or reset.
		/// </summary>
		public GDECarData()
		{
			_key = string.Empty;
		}
		/// <summary>
		/// Each static key names the field inside the record dictionary and, prefixed with _key and
		/// an underscore, its saved entry: with _key "Truck" this one becomes "Truck_isunlcok".
		/// </summary>
		static string isunlcokKey = "isunlcok";
		[SerializeField]
		bool _isunlcok;
		public bool isunlcok
		{
			get
			{
				return _isunlcok;
			}
			set
			{
				// The write happens only on a change: assigning the value already held makes no
				// GDEDataManager call.
				if (_isunlcok != value)
				{
					_isunlcok = value;
					GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
				}
			}
		}
		static string toshowKey = "toshow";
		[SerializeField]
		string _toshow;
		public string toshow
		{
			get
			{
				return _toshow;
			}
			set
			{
				// Strings compare by content here, so an equal string makes no SetString call,
				// even when it is a different instance.
				if (_toshow != value)
				{
					_toshow = value;
					GDEDataManager.SetString(_key + "_" + toshowKey, _toshow);
				}
			}
		}
		static string nowLevelKey = "nowLevel";
		[SerializeField]
		int _nowLevel;
		public int nowLevel
		{
			get
			{
				return _nowLevel;
			}
			set
			{
				// Counts go through SetInt under the composed key, for example "Truck_nowLevel".
				if (_nowLevel != value)
				{
					_nowLevel = value;
					GDEDataManager.SetInt(_key + "_" + nowLevelKey, _nowLevel);
				}
			}
		}
		/// <summary>
		/// upDateMoney, like nowLevel, is an int passed to SetInt only when it changes.
		/// </summary>
		static string upDateMoneyKey = "upDateMoney";
		[SerializeField]
		int _upDateMoney;
		public int upDateMoney
		{
			get
			{
				return _upDateMoney;
			}
			set
			{
				if (_upDateMoney != value)
				{
					_upDateMoney = value;
					GDEDataManager.SetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
				}
			}
		}
		static string speedKey = "speed";
		[SerializeField]
		float _speed;
		public float speed
		{
			get
			{
				return _speed;
			}
			set
			{
				// Floats compare exactly, so even a tiny difference triggers SetFloat. NaN never
				// equals itself, so a NaN is passed on every assignment.
				if (_speed != value)
				{
					_speed = value;
					GDEDataManager.SetFloat(_key + "_" + speedKey, _speed);
				}
			}
		}
		static string addspeedKey = "addspeed";
		[SerializeField]
		float _addspeed;
		public float addspeed
		{
			get
			{
				return _addspeed;
			}
			set
			{
				if (_addspeed != value)
				{
					_addspeed = value;
					GDEDataManager.SetFloat(_key + "_" + addspeedKey, _addspeed);
				}
			}
		}
		static string handleKey = "handle";
		[SerializeField]
		float _handle;
		public float handle
		{
			get
			{
				return _handle;
			}
			set
			{
				if (_handle != value)
				{
					_handle = value;
					GDEDataManager.SetFloat(_key + "_" + handleKey, _handle);
				}
			}
		}
		static string addhandleKey = "addhandle";
		[SerializeField]
		float _addhandle;
		public float addhandle
		{
			get
			{
				return _addhandle;
			}
			set
			{
				if (_addhandle != value)
				{
					_addhandle = value;
					GDEDataManager.SetFloat(_key + "_" + addhandleKey, _addhandle);
				}
			}
		}
		static string tankStartKey = "tankStart";
		[SerializeField]
		float _tankStart;
		public float tankStart
		{
			get
			{
				return _tankStart;
			}
			set
			{
				if (_tankStart != value)
				{
					_tankStart = value;
					GDEDataManager.SetFloat(_key + "_" + tankStartKey, _tankStart);
				}
			}
		}
		static string addTankKey = "addTank";
		[SerializeField]
		float _addTank;
		public float addTank
		{
			get
			{
				return _addTank;
			}
			set
			{
				if (_addTank != value)
				{
					_addTank = value;
					GDEDataManager.SetFloat(_key + "_" + addTankKey, _addTank);
				}
			}
		}
		/// <summary>
		/// This is a nested record. The setter saves it with SetCustom under the composed key,
		/// while LoadFromDict finds it another way, through a key string held in the record
		/// dictionary.
		/// </summary>
		static string unLockItemKey = "unLockItem";
		[SerializeField]
		GDEUnLockItemData _unLockItem;
		public GDEUnLockItemData unLockItem
		{
			get
			{
				return _unLockItem;
			}
			set
			{
				if (_unLockItem != value)
				{
					_unLockItem = value;
					GDEDataManager.SetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
				}
			}
		}
		/// <summary>
		/// Six single-item slots follow: temp and now for each of paint, wheel and image. Each is
		/// saved with SetCustom&lt;GDEItemData&gt; when it changes.
		/// </summary>
		static string temppaintKey = "temppaint";
		[SerializeField]
		GDEItemData _temppaint;
		public GDEItemData temppaint
		{
			get
			{
				return _temppaint;
			}
			set
			{
				if (_temppaint != value)
				{
					_temppaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
				}
			}
		}
		static string tempwheelKey = "tempwheel";
		[SerializeField]
		GDEItemData _tempwheel;
		public GDEItemData tempwheel
		{
			get
			{
				return _tempwheel;
			}
			set
			{
				if (_tempwheel != value)
				{
					_tempwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
				}
			}
		}
		static string tempimageKey = "tempimage";
		[SerializeField]
		GDEItemData _tempimage;
		public GDEItemData tempimage
		{
			get
			{
				return _tempimage;
			}
			set
			{
				if (_tempimage != value)
				{
					_tempimage = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + tempimageKey, _tempimage);
				}
			}
		}
		static string nowpaintKey = "nowpaint";
		[SerializeField]
		GDEItemData _nowpaint;
		public GDEItemData nowpaint
		{
			get
			{
				return _nowpaint;
			}
			set
			{
				if (_nowpaint != value)
				{
					_nowpaint = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
				}
			}
		}
		static string nowwheelKey = "nowwheel";
		[SerializeField]
		GDEItemData _nowwheel;
		public GDEItemData nowwheel
		{
			get
			{
				return _nowwheel;
			}
			set
			{
				if (_nowwheel != value)
				{
					_nowwheel = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
				}
			}
		}
		static string nowimageKey = "nowimage";
		[SerializeField]
		GDEItemData _nowimage;
		public GDEItemData nowimage
		{
			get
			{
				return _nowimage;
			}
			set
			{
				if (_nowimage != value)
				{
					_nowimage = value;
					GDEDataManager.SetCustom<GDEItemData>(_key + "_" + nowimageKey, _nowimage);
				}
			}
		}
		/// <summary>
		/// List&lt;T&gt; has no == overload, so this check compares references. Adding, removing or
		/// editing entries of the held list makes no SetCustomList call; only assigning a different
		/// list object does.
		/// </summary>
		static string paint_listKey = "paint_list";
		[SerializeField]
		List<GDEItemData> _paint_list;
		public List<GDEItemData> paint_list
		{
			get
			{
				return _paint_list;
			}
			set
			{
				if (_paint_list != value)
				{
					_paint_list = value;
					GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + paint_listKey, _paint_list);
				}
			}
		}
		static string wheel_listKey = "wheel_list";
		[SerializeField]
		List<GDEItemData> _wheel_list;
		public List<GDEItemData> wheel_list
		{
			get
			{
				return _wheel_list;
			}
			set
			{
				if (_wheel_list != value)
				{
					_wheel_list = value;
					GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + wheel_listKey, _wheel_list);
				}
			}
		}
		static string image_listKey = "image_list";
		[SerializeField]
		List<GDEItemData> _image_list;
		public List<GDEItemData> image_list
		{
			get
			{
				return _image_list;
			}
			set
			{
				if (_image_list != value)
				{
					_image_list = value;
					GDEDataManager.SetCustomList<GDEItemData>(_key + "_" + image_listKey, _image_list);
				}
			}
		}
		/// <summary>
		/// _key is assigned before anything else, because LoadFromSavedData and all later setters
		/// compose their saved keys from it.
		/// </summary>
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
            _key = dataKey;
            // Without a dictionary the record values are skipped, and the saved-data reads receive
            // the fields' current values as their second argument.
            if(dict == null)
            {
                LoadFromSavedData(dataKey);
            }
            else
            {
				#region retreive value from dictionary
				// Values go straight into the backing fields rather than through the setters, so
				// loading makes no Set* call back into GDEDataManager.
				dict.TryGetBool(isunlcokKey, out _isunlcok);
				dict.TryGetString(toshowKey, out _toshow);
				dict.TryGetInt(nowLevelKey, out _nowLevel);
				dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
				dict.TryGetFloat(speedKey, out _speed);
				dict.TryGetFloat(addspeedKey, out _addspeed);
				dict.TryGetFloat(handleKey, out _handle);
				dict.TryGetFloat(addhandleKey, out _addhandle);
				dict.TryGetFloat(tankStartKey, out _tankStart);
				dict.TryGetFloat(addTankKey, out _addTank);
				// Single nested items take two steps: the record stores a key string, and
				// TryGetCustom looks that key up in GDEDataManager.DataDictionary to get the
				// object.
				string unLockItemKey1 = string.Empty;
				dict.TryGetString(unLockItemKey, out unLockItemKey1);
				dict.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, unLockItemKey1, out _unLockItem);
				string temppaintKey1 = string.Empty;
				dict.TryGetString(temppaintKey, out temppaintKey1);
				dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, temppaintKey1, out _temppaint);
				string tempwheelKey1 = string.Empty;
				dict.TryGetString(tempwheelKey, out tempwheelKey1);
				dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, tempwheelKey1, out _tempwheel);
				string tempimageKey1 = string.Empty;
				dict.TryGetString(tempimageKey, out tempimageKey1);
				dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, tempimageKey1, out _tempimage);
				string nowpaintKey1 = string.Empty;
				dict.TryGetString(nowpaintKey, out nowpaintKey1);
				dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, nowpaintKey1, out _nowpaint);
				string nowwheelKey1 = string.Empty;
				dict.TryGetString(nowwheelKey, out nowwheelKey1);
				dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, nowwheelKey1, out _nowwheel);
				string nowimageKey1 = string.Empty;
				dict.TryGetString(nowimageKey, out nowimageKey1);
				dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, nowimageKey1, out _nowimage);
				// The lists come from this dictionary alone; unlike the single items above, no
				// DataDictionary is passed.
				dict.TryGetCustomList(paint_listKey, out _paint_list);
				dict.TryGetCustomList(wheel_listKey, out _wheel_list);
				dict.TryGetCustomList(image_listKey, out _image_list);
				#endregion
                // This runs after the dictionary reads so that each GDEDataManager Get call
                // receives the value just read from dict as its second argument.
                LoadFromSavedData(dataKey);
            }
		}
		/// <summary>
		/// Reads every field through GDEDataManager under _key + "_" + its key, giving the field's
		/// present value as the second argument. When called from LoadFromDict, that value is the
		/// record's; when called alone, it is whatever the field held.
		/// </summary>
		public override void LoadFromSavedData(string dataKey)
		{
			_key = dataKey;
			
			#region load custom data from saved data
			// Primitive type
			_isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
			_toshow = GDEDataManager.GetString(_key + "_" + toshowKey, _toshow);
			_nowLevel = GDEDataManager.GetInt(_key + "_" + nowLevelKey, _nowLevel);
			_upDateMoney = GDEDataManager.GetInt(_key + "_" + upDateMoneyKey, _upDateMoney);
			_speed = GDEDataManager.GetFloat(_key + "_" + speedKey, _speed);
			_addspeed = GDEDataManager.GetFloat(_key + "_" + addspeedKey, _addspeed);
			_handle = GDEDataManager.GetFloat(_key + "_" + handleKey, _handle);
			_addhandle = GDEDataManager.GetFloat(_key + "_" + addhandleKey, _addhandle);
			_tankStart = GDEDataManager.GetFloat(_key + "_" + tankStartKey, _tankStart);
			_addTank = GDEDataManager.GetFloat(_key + "_" + addTankKey, _addTank);

			// Custom Class object
			_unLockItem = GDEDataManager.GetCustom<GDEUnLockItemData>(_key + "_" + unLockItemKey, _unLockItem);
			_temppaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + temppaintKey, _temppaint);
			_tempwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempwheelKey, _tempwheel);
			_tempimage = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + tempimageKey, _tempimage);
			_nowpaint = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowpaintKey, _nowpaint);
			_nowwheel = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowwheelKey, _nowwheel);
			_nowimage = GDEDataManager.GetCustom<GDEItemData>(_key + "_" + nowimageKey, _nowimage);

			// Custom Class list
			_paint_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + paint_listKey, _paint_list);
			_wheel_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + wheel_listKey, _wheel_list);
			_image_list = GDEDataManager.GetCustomList<GDEItemData>(_key + "_" + image_listKey, _image_list);
			#endregion
		}
		#region Reset to default methods
		/// <summary>
		/// Calls ResetToDefault for this field only, then fetches the record dictionary for _key
		/// and rereads the field from it. The backing field is written directly, so no SetBool call
		/// follows, and saved data is not read again.
		/// </summary>
		public void Reset_isunlcok()
		{
			GDEDataManager.ResetToDefault(_key, isunlcokKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(isunlcokKey, out _isunlcok);
		}
		public void Reset_toshow()
		{
			GDEDataManager.ResetToDefault(_key, toshowKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(toshowKey, out _toshow);
		}
		/// <summary>
		/// A count resets with the same steps: the value comes from the record dictionary after
		/// ResetToDefault, not from LoadFromSavedData.
		/// </summary>
		public void Reset_nowLevel()
		{
			GDEDataManager.ResetToDefault(_key, nowLevelKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowLevelKey, out _nowLevel);
		}
		public void Reset_upDateMoney()
		{
			GDEDataManager.ResetToDefault(_key, upDateMoneyKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(upDateMoneyKey, out _upDateMoney);
		}
		/// <summary>
		/// Each float field has its own Reset_ method with the same three steps, and resetting one
		/// leaves the others untouched.
		/// </summary>
		public void Reset_speed()
		{
			GDEDataManager.ResetToDefault(_key, speedKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(speedKey, out _speed);
		}
		public void Reset_addspeed()
		{
			GDEDataManager.ResetToDefault(_key, addspeedKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(addspeedKey, out _addspeed);
		}
		public void Reset_handle()
		{
			GDEDataManager.ResetToDefault(_key, handleKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(handleKey, out _handle);
		}
		public void Reset_addhandle()
		{
			GDEDataManager.ResetToDefault(_key, addhandleKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(addhandleKey, out _addhandle);
		}
		public void Reset_tankStart()
		{
			GDEDataManager.ResetToDefault(_key, tankStartKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(tankStartKey, out _tankStart);
		}
		public void Reset_addTank()
		{
			GDEDataManager.ResetToDefault(_key, addTankKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(addTankKey, out _addTank);
		}
		/// <summary>
		/// Resolves the item as LoadFromDict does, first the key string and then the object from
		/// DataDictionary, before any cascade.
		/// </summary>
		public void Reset_unLockItem()
		{
			GDEDataManager.ResetToDefault(_key, unLockItemKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string unLockItemKey1;
			dict.TryGetString(unLockItemKey, out unLockItemKey1);
			dict.TryGetCustom<GDEUnLockItemData>(GDEDataManager.DataDictionary, unLockItemKey1, out _unLockItem);
			// When an item comes back, its own fields are reset through its ResetAll as well; a
			// null result skips that step.
			if (_unLockItem != null)
			{
				_unLockItem.ResetAll();
			}
		}
		/// <summary>
		/// For item slots the cascade is GDEItemData.ResetAll, which resets the item's three fields
		/// and reloads it under its own key.
		/// </summary>
		public void Reset_temppaint()
		{
			GDEDataManager.ResetToDefault(_key, temppaintKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string temppaintKey1;
			dict.TryGetString(temppaintKey, out temppaintKey1);
			dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, temppaintKey1, out _temppaint);
			if (_temppaint != null)
			{
				_temppaint.ResetAll();
			}
		}
		public void Reset_tempwheel()
		{
			GDEDataManager.ResetToDefault(_key, tempwheelKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string tempwheelKey1;
			dict.TryGetString(tempwheelKey, out tempwheelKey1);
			dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, tempwheelKey1, out _tempwheel);
			if (_tempwheel != null)
			{
				_tempwheel.ResetAll();
			}
		}
		public void Reset_tempimage()
		{
			GDEDataManager.ResetToDefault(_key, tempimageKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string tempimageKey1;
			dict.TryGetString(tempimageKey, out tempimageKey1);
			dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, tempimageKey1, out _tempimage);
			if (_tempimage != null)
			{
				_tempimage.ResetAll();
			}
		}
		/// <summary>
		/// The now slots reset the same way as the temp slots. Each slot has its own method, so
		/// resetting one leaves the others as they were.
		/// </summary>
		public void Reset_nowpaint()
		{
			GDEDataManager.ResetToDefault(_key, nowpaintKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string nowpaintKey1;
			dict.TryGetString(nowpaintKey, out nowpaintKey1);
			dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, nowpaintKey1, out _nowpaint);
			if (_nowpaint != null)
			{
				_nowpaint.ResetAll();
			}
		}
		public void Reset_nowwheel()
		{
			GDEDataManager.ResetToDefault(_key, nowwheelKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string nowwheelKey1;
			dict.TryGetString(nowwheelKey, out nowwheelKey1);
			dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, nowwheelKey1, out _nowwheel);
			if (_nowwheel != null)
			{
				_nowwheel.ResetAll();
			}
		}
		public void Reset_nowimage()
		{
			GDEDataManager.ResetToDefault(_key, nowimageKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			string nowimageKey1;
			dict.TryGetString(nowimageKey, out nowimageKey1);
			dict.TryGetCustom<GDEItemData>(GDEDataManager.DataDictionary, nowimageKey1, out _nowimage);
			if (_nowimage != null)
			{
				_nowimage.ResetAll();
			}
		}
		/// <summary>
		/// Rereads the whole list from the record dictionary, then resets each entry with ResetAll;
		/// an empty list resets nothing beyond the list itself.
		/// </summary>
		public void Reset_paint_list()
		{
			GDEDataManager.ResetToDefault(_key, paint_listKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(paint_listKey, out _paint_list);
			if (_paint_list != null)
			{
				for (int i = 0; i < _paint_list.Count; i++)
				{
					_paint_list[i].ResetAll();
				}
			}
		}
		public void Reset_wheel_list()
		{
			GDEDataManager.ResetToDefault(_key, wheel_listKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(wheel_listKey, out _wheel_list);
			if (_wheel_list != null)
			{
				for (int i = 0; i < _wheel_list.Count; i++)
				{
					_wheel_list[i].ResetAll();
				}
			}
		}
		/// <summary>
		/// The image list is handled like the paint and wheel lists: it is reread, then every entry
		/// is reset in order.
		/// </summary>
		public void Reset_image_list()
		{
			GDEDataManager.ResetToDefault(_key, image_listKey);
			
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetCustomList(image_listKey, out _image_list);
			if (_image_list != null)
			{
				for (int i = 0; i < _image_list.Count; i++)
				{
					_image_list[i].ResetAll();
				}
			}
		}
		#endregion
	}
}
