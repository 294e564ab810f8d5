/*
 * Checks small helpers directly, with no game running: listener lists and their call order,
 * text-to-value conversion with its default, the JSON text helpers, replacing one part of a vector
 * and clamped pixel reads. Each test builds its own inputs, so the tests share no state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Helpers that need no manager and no server.
/// </summary>
public class HelperTests
{
	/// <summary>
	/// Records each call's name in a shared list; the value overload appends the value, so "a"
	/// called with 2.5 records "a2.5" and a test can tell which overload the list used.
	/// </summary>
	private class Recorder : DChangeAdapter
	{
		private readonly List<string> calls;
		private readonly string name;

		public Recorder(List<string> calls, string name)
		{
			this.calls = calls;
			this.name = name;
		}

		public override void change(object source, int type)
		{
			calls.Add(name);
		}

		public override void change(object source, int type, double value)
		{
			calls.Add(name + value);
		}
	}

	[Fact]
	public void ListenersAreCalledNewestFirstOncePerListener()
	{
		List<string> calls = new List<string>();
		ChangeListenerList list = new ChangeListenerList();
		Recorder a = new Recorder(calls, "a");
		list.addListener(a);
		list.addListener(new Recorder(calls, "b"));
		list.addListener(a);
		list.addListener(null);
		// The null and the second add of a are expected to be ignored, and the newest listener
		// runs first, so b comes before a.
		list.change(this, 1);
		Assert.Equal(new[] { "b", "a" }, calls);

		// Removing a leaves only b, so the size is 1.
		list.removeListener(a);
		Assert.Equal(1, list.size());
		list.removeListeners();
		Assert.Empty(list.getListeners());
	}

	[Fact]
	public void DoubleListenersAreCalledOnceAndRejectPlainListeners()
	{
		List<string> calls = new List<string>();
		DChangeListenerList list = new DChangeListenerList();
		Recorder a = new Recorder(calls, "a");
		list.addListener(a);
		list.addListener(a);
		// The double add still gives a single call with the value.
		list.change(this, 1, 2.5);
		Assert.Equal(new[] { "a2.5" }, calls);

		// The plain adapter is accepted on add; the InvalidCastException is expected only when the
		// value change is dispatched.
		list.addListener(new ChangeAdapter());
		Assert.Throws<InvalidCastException>(() => list.change(this, 1, 3.0));
	}

	[Fact]
	public void ConvertDataFallsBackToTheDefault()
	{
		Assert.Equal(12, UnityUtilty.ConvertData<int>("12"));
		// Empty text, the literal "null", a null reference and unparsable text all give the type's
		// default: 0 for int, null for string.
		Assert.Equal(0, UnityUtilty.ConvertData<int>(""));
		Assert.Equal(0, UnityUtilty.ConvertData<int>("null"));
		Assert.Equal(0, UnityUtilty.ConvertData<int>(null));
		Assert.Null(UnityUtilty.ConvertData<string>("null"));
		Assert.Equal(0, UnityUtilty.ConvertData<int>("x1"));
		Assert.Equal(2.5m, UnityUtilty.ConvertData<decimal>("2.5"));
	}

	[Fact]
	public void JsonTextHelpers()
	{
		// The second argument picks the replacement for null values: 1 gives an empty string, 0
		// gives 0.
		Assert.Equal("{\"a\":\"\"}", UnityUtilty.FormatJsonData("{\"a\":null}", 1));
		Assert.Equal("{\"a\":0}", UnityUtilty.FormatJsonData("{\"a\":null}", 0));
		// The leading space is dropped, the tab is escaped as \t and the accented letter becomes a
		// space.
		Assert.Equal("a\\tb c", UnityUtilty.JsonCharFilter(" a\tb\u00e9c"));

		string json = "{\"list\":[{\"x\":1},{\"inner\":{\"name\":\"snow pea\"}}]}";
		// The key is found at any depth, through arrays and nested objects; numbers come back as
		// text and a missing key gives "keyIsEmpty".
		Assert.Equal("snow pea", UnityUtilty.getValueByKey(json, "name"));
		Assert.Equal("1", UnityUtilty.getValueByKey(json, "x"));
		Assert.Equal("keyIsEmpty", UnityUtilty.getValueByKey(json, "missing"));
	}

	[Fact]
	public void ChangeVector3SetsOnePart()
	{
		Vector3 v = new Vector3(1, 2, 3);
		// Only the named part changes, and v itself is not altered, since the second call still
		// sees y = 2.
		Assert.Equal(new Vector3(1, 9, 3), UnityUtilty.ChangeVector3(v, VectorPart.Y, 9));
		Assert.Equal(new Vector3(1, 2, 7), UnityUtilty.ChangeVector3(v, VectorPart.Z, 7));
	}

	[Fact]
	public void BitmapDataClampsToTheEdges()
	{
		// Pixel i has red i/10, so every pixel differs and a wrong index would show.
		Texture2D texture = new Texture2D(3, 2);
		Color[] pixels = new Color[6];
		for (int i = 0; i < pixels.Length; i++)
		{
			pixels[i] = new Color(i / 10f, 0, 0);
		}
		texture.SetPixels(pixels);
		BitmapData bitmap = new BitmapData(texture);
		// Pixel (x, y) is at index y*3+x, so (2,1) is index 5; (9,5) clamps to the top-right (2,1)
		// and (-4,-1) to (0,0).
		Assert.Equal(pixels[1 * 3 + 2], bitmap.getPixelColor(2, 1));
		Assert.Equal(pixels[1 * 3 + 2], bitmap.getPixelColor(9, 5));
		Assert.Equal(pixels[0], bitmap.getPixelColor(-4, -1));
	}
}
