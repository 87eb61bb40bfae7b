/*
 * Shows a property's current, target and max values, each as text and as a ProcessBar fill. Every
 * bar receives its value divided by fullValue. Every text shows headerStr, the formatted value and
 * trailStr. The three-value Fill calls the two-value one, which calls the one-value one, so a call
 * updates its own slots and all smaller ones. The static overloads apply the same call to each
 * displayer in a list or array.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PropertyDisplayer : MonoBehaviour {
    [SerializeField]
    string _trailStr;
    public string trailStr {
        get {
            // A {0} in the trail is replaced by fullValue in the same format: "/{0}" with
            // fullValue 200 and "D1" gives "/200".
            if (_trailStr.Contains("{0}"))
            {
                return string.Format(_trailStr, ValueToStringWithFormatCheck(fullValue, valueStringForamt));
            }
            return _trailStr;
        }
        set {
            _trailStr = value;
        }
    }
    public Text maxInfoText;
    public string headerStr= string.Empty;
	public float fullValue = 1;
	/// <summary>
	/// "D1" is an integer format with at least one digit, so values are shown as whole numbers
	/// unless this is changed.
	/// </summary>
	public string valueStringForamt = "D1";

    public ProcessBar max;

    public Text targetInfoText;
    public ProcessBar target;

    public Text currentInfoText;
    public ProcessBar current;

	

    public void Fill(float currentValue) {
        FillInfoValue(currentInfoText, currentValue);
        // fullValue is the 100% mark: currentValue 50 with fullValue 200 fills the bar to 0.25.
        Fill(current,  currentValue/ fullValue);
    }
    public void Fill(float currentValue , float targetValue) {
        this.Fill(currentValue);
        FillInfoValue(targetInfoText, targetValue);
        Fill(target, targetValue / fullValue);

    }
    public void Fill(float currentValue, float targetValue, float maxValue)
    {
        Fill(currentValue, targetValue);
        // The max bar is filled before the max text is written, and both come after the current
        // and target slots.
        Fill(max, maxValue/ fullValue);
        FillInfoValue(maxInfoText, maxValue);
    }

    public void FillInfoValue(Text text,float value) {
        if (text != null )
        {
            // Example: headerStr empty, value 85, trail "/{0}" with fullValue 200 and "D1" gives
            // the text "85/200".
            text.text = headerStr + ValueToStringWithFormatCheck(value, valueStringForamt) + trailStr;
        }
        
    }

    public static string ValueToStringWithFormatCheck(float value, string valueFormat) {
        string result = string.Empty;
        if (!string.IsNullOrEmpty(valueFormat))
        {
            // The .NET "D" format works only on integer types, so such formats are applied to the
            // truncated int; 3.9 with "D1" shows as 3.
            if (RequireIntFormat(valueFormat))
            {
                result = ((int)value).ToString(valueFormat);
            }
            else
            {
                result = value.ToString(valueFormat);
            }
        }
        else
        {
            // An empty or null format falls back to the default float ToString.
            result = value.ToString();
        }
        return result;
    }


    public static bool RequireIntFormat(string valueFormat) {
        // Any format containing D or d counts as an integer format.
        return valueFormat.Contains("D") || valueFormat.Contains("d"); ;
    }


    /// <summary>
    /// Bars left unassigned are skipped, so a displayer may use any subset of the current, target
    /// and max bars.
    /// </summary>
    void Fill(ProcessBar bar, float value) {
        if(bar != null)
        {
            bar.Fill(value);
        }
    }



    public static void SetFullValue(List<PropertyDisplayer> displayer, float fullValue) {
        if (displayer == null || displayer.Count == 0)
        {
            return;
        }
        SetFullValue(displayer.ToArray(), fullValue);
    }

    /// <summary>
    /// Sets the same 100% mark on every displayer; later Fill calls divide by it.
    /// </summary>
    public static void SetFullValue(PropertyDisplayer[] displayer, float fullValue) {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++)
        {
            displayer[i].fullValue = fullValue;
        }
    }


    public static void Fill(List<PropertyDisplayer> displayer,float currentValue ) {
        if(displayer == null || displayer.Count == 0)
        {
            return;
        }
        Fill(displayer.ToArray(), currentValue);

    }

    /// <summary>
    /// Each overload pair works the same way: the list version copies to an array, and the array
    /// version calls the matching instance Fill on each element.
    /// </summary>
    public static void Fill(PropertyDisplayer[] displayer, float currentValue) {
        if (displayer == null || displayer.Length == 0)
        {
            return;
        }
        for (int i = 0; i < displayer.Length; i++){
            displayer[i].Fill(currentValue);
        }
    }
    
	public static void Fill(List<PropertyDisplayer> displayer, float currentValue,float targetValue) {
		if(displayer == null || displayer.Count == 0)
		{
			return;
		}
		Fill(displayer.ToArray(), currentValue,targetValue);
		
	}
	
	public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue) {
		if (displayer == null || displayer.Length == 0)
		{
			return;
		}
		for (int i = 0; i < displayer.Length; i++){
			displayer[i].Fill(currentValue,targetValue);
		}
	}

	public static void Fill(List<PropertyDisplayer> displayer, float currentValue,float targetValue, float maxValue) {
		if(displayer == null || displayer.Count == 0)
		{
			return;
		}
		Fill(displayer.ToArray(), currentValue,targetValue,maxValue);
		
	}
	
	public static void Fill(PropertyDisplayer[] displayer, float currentValue, float targetValue, float maxValue) {
		if (displayer == null || displayer.Length == 0)
		{
			return;
		}
		for (int i = 0; i < displayer.Length; i++){
			displayer[i].Fill(currentValue,targetValue,maxValue);
		}
	}
}
