/*
 * Checks the SimpleJSON parser end to end: reading, editing and text output, exact binary
 * serialization, escape handling, and how missing keys or indexes behave before and after
 * assignment.
 */
using System.IO;
using SimpleJSON;
using Xunit;

namespace Tests
{
public class SimpleJsonTests
{
	[Fact]
	public void ParseEditAndWriteBack()
	{
		JSONNode root = JSON.Parse("{ \"a\": {\"b\": [1, \"x\"]} }");
		Assert.Equal("x", (string)root["a"]["b"][1]);
		// The value is assigned as a string, so output quotes it as "2".
		root["a"]["b"][0] = "2";
		root["c"]["d"] = "y";
		Assert.Equal("{\"a\":{\"b\":[ \"2\", \"x\" ]}, \"c\":{\"d\":\"y\"}}", root.ToString());

		MemoryStream got = new MemoryStream(), want = new MemoryStream();
		root.Serialize(new BinaryWriter(got));
		BinaryWriter w = new BinaryWriter(want);
		// Expected bytes: tag 2 for an object, then its count and key/child pairs; tag 1 for an
		// array, then its count; tag 3 for a string, then its value.
		foreach (object o in new object[] { (byte)2, 2, "a", (byte)2, 1, "b", (byte)1, 2, (byte)3, "2", (byte)3, "x", "c", (byte)2, 1, "d", (byte)3, "y" })
			if (o is byte b) w.Write(b); else if (o is int n) w.Write(n); else w.Write((string)o);
		Assert.Equal(want.ToArray(), got.ToArray());
	}

	[Fact]
	public void EscapesRoundTrip()
	{
		string text = "[ \"q\\\"s\\\\l\\/b\\bf\\fn\\nr\\rt\\tu\\u0041\" ]";
		JSONNode a = JSON.Parse(text);
		Assert.Equal("q\"s\\l/b\bf\fn\nr\rt\tuA", a[0].Value);
		// Output writes "/" and "A" unescaped, so only those two escapes differ from the input.
		Assert.Equal(text.Replace("\\/", "/").Replace("\\u0041", "A"), a.ToString());
	}

	[Fact]
	public void PlaceholdersJoinOnlyWhenAssigned()
	{
		JSONNode a = JSON.Parse("[1]");
		// Index 5 and index -1 are out of range and give placeholders that compare equal to null.
		Assert.True(a[5] == null && a[-1] == null);
		// Assigning through the placeholder appends it after the existing item, not at position 5.
		a[5]["k"] = "v";
		Assert.Equal("[ \"1\", {\"k\":\"v\"} ]", a.ToString());

		JSONNode o = JSON.Parse("{\"a\":[]}");
		JSONNode m = o["m"];
		// Reading o["m"] adds nothing, so the count stays 1 until the value is assigned.
		Assert.True(o["m"]["n"] == null && m.ToString() == "");
		Assert.Equal(1, o.Count);
		m.Value = "z";
		Assert.Equal("{ \n   \"a\" : [ \n   ], \n   \"m\" : \"z\"\n}", o.ToString(""));
	}
}
}
