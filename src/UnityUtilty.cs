/*
 * Static helpers for a Unity NGUI game. They format large numbers into labels with a localized
 * unit word and a raised exponent, clean up server JSON text and pull a value out of it by key,
 * and find named NGUI components. They also run delayed callbacks and status requests as
 * coroutines on the GameManager singleton, and convert loosely typed data with defaults. The array
 * FormatBigNum places each exponent label by measuring the text built so far with
 * CalculateLabelLength. getValueByKey resets the static val that the recursive getVal fills, then
 * reads it back.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Timers;

using UnityEngine;

using LitJson;

/// <summary>
/// Unity工具类，用于执行非DEMO相关的工作
/// </summary>
public class UnityUtilty
{
	static TimeOutEventDelegate onTimeOutDelayHandle = null;

    public UnityUtilty ()
	{
	}

    /// <summary>
    /// Returns 0.001 on every axis, a near-zero vector rather than Vector3.zero.
    /// </summary>
    public static Vector3 GetVector3Zero()
    {
        return Vector3.one * 0.001f;
    }

    //--------------------------long格式化
    public static float CalculateLabelLength(string s)
    {
        s = s.Replace("[FF0000]", string.Empty);
        s = s.Replace("[000000]", string.Empty);
        int otherChars = s.Length;
        float width = 0f;
        char[] chars = s.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            char c = chars[i];
            if (c == ' ' || c == '.')
            {
                width += 4.2f;
                otherChars--;
            }
            else
            {
                if (c == '1')
                {
                    width += 6.7f;
                    otherChars--;
                    continue;
                }
                if (c == '/')
                {
                    width += 6.3f;
                    otherChars--;
                    continue;
                }
                if (c == 'x')
                {
                    width += 8f;
                    otherChars--;
                    continue;
                }
            }
        }
        // A string holding the localized unit word gains 15.3 and loses one character of the
        // 8-per-character count, while the word's own characters still count in otherChars.
        if (s.Contains(GameManager.GetInstance().LanguageManager.GetLanguageByName("@rankWindow_title_009")))
        {
            width += 15.3f;
            otherChars--;
        }
        return width + otherChars * 8f;
    }

    /// <summary>
    /// Fills BaseNum with every entry of nums joined by separators, and puts each entry's exponent
    /// into the matching indexNum label. nums is rewritten in place, and indexNum must be at least
    /// as long as nums.
    /// </summary>
    public static void FormatBigNum(UILabel BaseNum, UILabel[] indexNum, string[] nums, float size)
    {
        if (indexNum.Length < nums.Length)
        {
            Debug.LogError("FormatBigNum:IndexNum.Length!=Nums.Length!");
            return;
        }
        // Scales the widths from CalculateLabelLength, so a size of 16 uses them unchanged.
        size /= 16f;
        string text = string.Empty;
        string unitWord = GameManager.GetInstance().LanguageManager.GetLanguageByName("@rankWindow_title_009");
        for (int i = 0; i < nums.Length; i++)
        {
            decimal value = PVZ_XML_manager.GetValue_Decimal(nums[i]);
            // Processing stops at the first empty entry, so entries after it are neither shown nor
            // given an exponent.
            if (nums[i] == string.Empty)
            {
                break;
            }
            // Below 10^8 the number is shown plainly. Between 10^8 and 10^13 it becomes value/10^8
            // with two decimals plus the unit word, so 250000000 becomes "2.50" followed by the
            // word.
            if (value < 100000000m)
            {
                nums[i] = value.ToString();
                indexNum[i].text = string.Empty;
            }
            else
            {
                decimal baseNum = value / System.Convert.ToDecimal(100000000);
                if (baseNum >= 100000m)
                {
                    // baseNum is at least 10^5 units of 10^8, so the value is at least 10^13 and
                    // the exponent starts at 5; e.g. 3.2e15 gives 3.2e7, then /1e5 is 320, two
                    // divisions by 10 leave 3.20 and index = 7, shown as "3.20x10" with 7 as the
                    // raised index.
                    int index = 5;
                    baseNum /= 100000m;
                    while (baseNum >= 10m)
                    {
                        baseNum /= 10m;
                        index++;
                    }
                    nums[i] = baseNum.ToString("f2") + "x10";
                    // The exponent label sits just after the measured text so far, 6 units up. It
                    // gets 8 more units only when the passed size is between about 14.9 and 15.0.
                    if (size > 0.93f && size < 0.94f)
                    {
                        indexNum[i].transform.localPosition = new Vector3(size * UnityUtilty.CalculateLabelLength(text + nums[i]) + 8f, 6f, 0f);
                        Debug.LogError("A-------");
                    }
                    else
                    {
                        indexNum[i].transform.localPosition = new Vector3(size * UnityUtilty.CalculateLabelLength(text + nums[i]), 6f, 0f);
                    }
                    // With three numbers, the first exponent is black and the later ones are red
                    // and shifted 5 right, matching the color tags added to text below.
                    if (nums.Length == 3)
                    {
                        if (i == 0)
                        {
                            indexNum[i].text = "[000000]" + index;
                        }
                        if (i >= 1)
                        {
                            indexNum[i].transform.localPosition = new Vector3(indexNum[i].transform.localPosition.x + 5f, indexNum[i].transform.localPosition.y, indexNum[i].transform.localPosition.z);
                            indexNum[i].text = "[FF0000]" + index;
                        }
                    }
                    else
                    {
                        indexNum[i].text = index.ToString();
                    }
                    // The spaces leave room in the base text for the exponent label's one or two
                    // digits.
                    if (index < 10)
                    {
                        nums[i] += "  ";
                    }
                    else
                    {
                        nums[i] += "   ";
                    }
                    nums[i] += unitWord;
                }
                else
                {
                    nums[i] = baseNum.ToString("f2") + unitWord;
                }
            }
            text += nums[i];
            // Two numbers read as "a/b". With three, the first is wrapped in a black tag and
            // followed by a red " - ", and "+" joins the second and third only when the third is
            // non-empty.
            if (nums.Length == 2 && i == 0)
            {
                text += "/";
            }
            if (nums.Length == 3)
            {
                if (i == 0)
                {
                    text = "[000000]" + text + "[FF0000] - ";
                }
                else if (i == 1 && nums[2] != string.Empty)
                {
                    text += "+";
                }
            }
        }
        BaseNum.text = text;
    }
    //----------------------long表达法--------------------

	//----------------------服务器数据处理----------------
	/// <summary>
	/// Jsons the char filter.替换可能产生BUG的而json字符串
	/// </summary>
	/// <returns>The char filter.</returns>
	/// <param name="sourceStr">Source string.</param>
	public static string JsonCharFilter(string sourceStr)
    {
        // Control characters become their two-character backslash escapes before the
        // printable-ASCII filter below, so they survive as text.
        string text = sourceStr.Replace("\b", "\\b");
        text = text.Replace("\t", "\\t");
        text = text.Replace("\n", "\\n");
        text = text.Replace("\n", "\\n");
        text = text.Replace("\f", "\\f");
        text = text.Replace("\r", "\\r");
        // The loop reads a snapshot while text changes. Each Replace swaps every occurrence of
        // that character at once, so lengths stay equal and repeats are no-ops.
        string escaped = text;
        for (int i = 0; i < escaped.Length; i++)
        {
            char c = escaped[i];
            // Every character outside printable ASCII left after the escapes above becomes a space;
            // this also affects non-ASCII text such as Chinese.
            if (c < '!' || c > '~')
            {
                text = text.Replace(c, ' ');
            }
        }
        // An empty array makes TrimStart remove leading white space, including spaces produced by
        // the loop.
        text = text.TrimStart(new char[0]);
        return text;
    }

	// A null after ':', ',' or '[' and before ',', '}' or ']': a JSON null value.
	private const string JsonNullValue = @"(?<=[:,\[]\s*)null(?=\s*[,}\]])";

	/// <summary>
	/// Formats the json data。用以替换服务器返回数据中的不规则字符
	/// </summary>
	/// <returns>The json data.</returns>
	/// <param name="sourceStr">Source string.</param>
	public static string FormatJsonData(string sourceStr, int Replace)
	{
        // Replace chooses the substitute: 1 gives an empty JSON string and any other value gives
        // 0. For example, {"a":null} becomes {"a":""} or {"a":0}.
        if (Replace != 1)
        {
            // Only a null that stands as a value is replaced; a word holding "null" keeps it.
            return Regex.Replace(sourceStr, JsonNullValue, "0");
        }
        return Regex.Replace(sourceStr, JsonNullValue, "\"\"");
    }

	//----------------------服务器数据处理----------------

	/// <summary>
	/// Changes the vector by. 根据向量的X，Y，Z改变Vector
	/// </summary>
	/// <returns>The vector.</returns>
	/// <param name="vector">Vector.</param>
	public static Vector3 ChangeVector3(Vector3 vector, VectorPart part, float value)
	{
		// Vector3 is a struct, so this edits a copy. The caller's vector is untouched, and an
		// unmatched part returns it unchanged.
		Vector3 v3 = vector;
		switch(part)
		{
		case VectorPart.X:
			v3.x = value;
			break;
		case VectorPart.Y:
			v3.y = value;
			break;
		case VectorPart.Z:
			v3.z = value;
			break;
		}
        return v3;
    }

	/// <summary>
	/// 根据名称得到NGUI部件
	/// </summary>
	/// <returns>The NG UIP.</returns>
	/// <param name="name">Root.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T GetNGUIPart<T>(Transform root, string name) where T:Component
	{
		// A null root falls back to the first UIRoot found in the scene.
		if(root == null)
		{
			UIRoot uiRoot = GameObject.FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if(uiRoot != null)
			{
				root = uiRoot.transform;
			}
		}

		// Unity searches root itself and its active descendants. The first component whose
		// GameObject name matches exactly is returned, or null if none matches.
		T[] parts = root.GetComponentsInChildren<T>();

		for(int i = 0; i < parts.Length; i++)
		{
			if(parts[i].name == name)
			{
				return parts[i];
			}
		}
		return null;
	}

	//获取Json的数据
	static string val;
	/// <summary>
	/// Searches the JSON text recursively for key and stores the match's JSON text in the shared
	/// val. When several places hold the key, the last one visited wins.
	/// </summary>
	static void getVal(string jsonString, string key)
	{
		// The quick text check needs the exact form "key": with no space before the colon. Without
		// it, the string is not parsed at all.
		bool hasKey = jsonString.Contains("\"" + key + "\":");
		if(!hasKey)
		{
			return;
		}
		JsonData jd;
		try
		{
			jd = JsonMapper.ToObject(jsonString);
		}
		catch
		{
			return;
		}

		if(jd.IsArray)
		{
			for(int i = 0; i < jd.Count; i++)
			{
				JsonData j2 = jd[i];
				string s = j2.ToJson();	
				getVal(s, key);
			}
		}
		else
		{
			// If reading the key at this level throws, each child value is searched in turn
			// instead.
			try
			{
				JsonData j2 = jd[key];
				val = j2.ToJson();	
			}
			catch
			{
				for(int i = 0; i < jd.Count; i++)
				{
					JsonData j2 = jd[i];
					string s = j2.ToJson();
					getVal(s, key);
				}
			}
		}
	}
	/// <summary>
	/// Gets the value by key.
	/// </summary>
	/// <returns>The json values.</returns>
	/// <param name="jsonString">Json string.</param>
	/// <param name="key">Key.</param>
	public static string getValueByKey(string jsonString, string key)
	{
		// val must be reset because getVal only writes it on a match. A missing key yields the
		// text "keyIsEmpty".
		val = null;
		getVal(jsonString, key);
		if(val == null)
		{
			val = "keyIsEmpty";
		}

		// This removes the quotes around a JSON string value; quotes and spaces inside it stay.
		val = val.Trim('"');
		// Wrapping val as a one-element JSON string array makes LitJson decode its escapes,
		// turning an escaped \n into a real newline. Text that cannot be wrapped, such as an
		// object like {"x":1} whose inner quotes break the array, is logged and returned raw.
		try
		{
			string jst = "[\"" + val + "\"]";
			JsonData j = JsonMapper.ToObject(jst);
			return (string)j[0];
		}
		catch(Exception e)
		{
			Debug.LogError("json to object ::"+ e.Message);
			return val;
		}
	}

	//等待指定时间的回调
	private static IEnumerator WaitToDoThing(float timeLength, TimeOutEventDelegate onfinishTimeDelayHandle)
	{
		// WaitForSeconds uses scaled game time, so pausing time scale delays the callback.
		yield return new WaitForSeconds(timeLength);

		if(onfinishTimeDelayHandle != null)
		{
			onfinishTimeDelayHandle();
		}
		GameManager.GetInstance().StopCoroutine("WaitToDoThing");		
	}

	/// <summary>
	/// Needs the GameManager instance to host the coroutine. The callback runs on the main thread
	/// after timeLength seconds, or not at all if it is null.
	/// </summary>
	public static void WaitToPlay(float timeLength, TimeOutEventDelegate onfinishTimeDelay)
	{
		GameManager.GetInstance().StartCoroutine(WaitToDoThing(timeLength, onfinishTimeDelay));
	}

	/// <summary>
	/// Convert the specified data.
	/// </summary>
	/// <param name="data">Data.</param>
	/// <typeparam name="T">The 1st type parameter.</typeparam>
	public static T ConvertData<T>(object data)
	{
		// Null data, an empty or "null" text for int, float, long or decimal, and the text "null"
		// for string all yield default(T), which is 0 or null.
		if(data == null)
		{
			return default(T);
		}

		if(typeof(T) == typeof(int) || typeof(T) == typeof(float)
			|| typeof(T) == typeof(long) || typeof(T) == typeof(decimal))
		{
			if(string.IsNullOrEmpty(data.ToString()))
			{
				return default(T);
			}
			else if(data.ToString() == "null")
			{
				return default(T);
			}
		}
		else if(typeof(T) == typeof(string))
		{
			if(data.ToString() == "null")
			{
				return default(T);
			}
		}

		// Any other failure, for example ConvertData<int>("1.5"), is logged and returns default(T)
		// rather than throwing.
		try
		{
			return (T)Convert.ChangeType(data, typeof(T));
		}
		catch(Exception e)
		{
			Debug.LogError(e.Message + "   data:"+ data.ToString());
			return default(T);
		}
	}

	/// <summary>
	/// Unix time in whole seconds; the integer division drops the fractional second.
	/// </summary>
	public static long GetTimeStap()
	{
		System.DateTime time = new System.DateTime (1970, 1, 1);
		return (System.DateTime.UtcNow.Ticks - time.Ticks) / System.TimeSpan.TicksPerSecond;
	}

	/// <summary>
	/// Throws the message.抛信息给服务器
	/// </summary>
	/// <param name="action">Action.</param>
	public static void throwMessage(string action)
	{
		// Fire-and-forget: the request runs as a coroutine on GameManager and its response is
		// never read.
		GameManager.GetInstance().StartCoroutine(_throwMessage(action));
	}

	/// <summary>
	/// Throws the message.抛信息给服务器
	/// </summary>
	/// <param name="action">Action.</param>
	private static IEnumerator _throwMessage(string action)
	{
		// Every platform other than iPhone and Android, including the editor, reports "win".
		string os = "win";
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			os = "IOS";
		}
		if(Application.platform == RuntimePlatform.Android)
		{
			os = "Android";
		}

		// The query carries the action as state, along with the timestamp, OS, last login server
		// id, platform, and device identifier.
		string url = GameManager.GetInstance().GameSettingManager.GmPath + "/index.php?r=api/loginStatus&state="+action+"&time="+ GetTimeStap()+ "&os=" + os +
			"&sid=" + GameManager.GetInstance().GameSettingManager.GetGameLastLoginServerId() +"&pf="+ GameManager.GetInstance().PlateForm+ "&mid="+ SystemInfo.deviceUniqueIdentifier;
		WWW www = new WWW(url);
		yield return www;
	}

	//-------------数值表达式---------------
	/// <summary>
	/// Only used for language
	/// </summary>
	/// <param name="BaseNum">Base number.</param>
	/// <param name="IndexNum">Index number.</param>
	/// <param name="unit">Unit.</param>
	/// <param name="num">Number.</param>
	/// <param name="IsNeedShowWord">If set to <c>true</c> is need show word.</param>
	public static void FormatBigNum(UILabel BaseNum, UILabel IndexNum,UILabel unit, string num, bool IsNeedShowWord)
	{
		int index = 0;
		Decimal number = ConvertData<Decimal>(num);
		unit.text = null;
		unit.pivot = UIWidget.Pivot.Left;
		unit.transform.localPosition = new Vector3(0, 0, unit.transform.localPosition.z);
		//数值大小小于一亿显示。
		if(number < 100000000)
		{
			BaseNum.text = null;
			BaseNum.pivot = UIWidget.Pivot.Center;
			BaseNum.text = number.ToString();
			BaseNum.transform.localPosition = new Vector3(-20, 0, BaseNum.transform.localPosition.z);
			IndexNum.text = string.Empty;
			unit.text = string.Empty;
			IsNeedShowWord = false;
		}
		else
		{
			BaseNum.text = null;
			// Base and unit meet at x = 0: the base is right-aligned to it and the unit
			// left-aligned from it.
			BaseNum.pivot = UIWidget.Pivot.Right;
			BaseNum.transform.localPosition = new Vector3(0, 0, BaseNum.transform.localPosition.z);
			Decimal baseNum =  number / Convert.ToDecimal(100000000);
			// Values of 10^13 and above take the mantissa-and-exponent form, with the same
			// exponent start of 5 as the array version. The unit shows the localized word when
			// requested, and "#" otherwise.
			if(baseNum >= 100000)
			{
				index = 5;
				baseNum = baseNum / 100000;
				while(baseNum >= 10)
				{
					baseNum = baseNum / 10;
					index ++;
				}
				BaseNum.text = baseNum.ToString("f2") + "x10";
				IsNeedShowWord = IsNeedShowWord && true;
				if(IsNeedShowWord)
					unit.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@rankWindow_title_009");
				else
					unit.text = "#";
			}
			else
			{
				BaseNum.text = baseNum.ToString("f2");
				if(IsNeedShowWord)
				{
					unit.text = GameManager.GetInstance().LanguageManager.GetLanguageByName("@rankWindow_title_009");
				}
				else
				{
					unit.text = "#";
				}
			}
		
			IndexNum.text = null;

			IndexNum.pivot = UIWidget.Pivot.Left;
			// Only the exponent form sets index, so smaller values leave the exponent label empty.
			if(index > 0)
			{
				IndexNum.text = index.ToString();
			}
			// The exponent is raised by half the sum of its own height and the taller of base and
			// unit, scaled by the screen's Y scale. For example, heights of 10 and 20 give 15 ×
			// ScreenScaleY.
			float maxY = Mathf.Max(BaseNum.labelSizePixel.y, unit.labelSizePixel.y);
			IndexNum.transform.localPosition = new Vector3(0, (IndexNum.labelSizePixel.y + maxY) /2  * GameManager.GetInstance().NGUIManager.ScreenScaleY, IndexNum.transform.localPosition.z);
		}
	}
}
