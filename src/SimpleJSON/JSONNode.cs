#pragma warning disable 660, 661

using System.Collections.Generic;
using System.IO;
using System.Text;
using System;

namespace SimpleJSON
{
/// <summary>
/// Base of all nodes. A lazy placeholder compares equal to null.
/// </summary>
public class JSONNode
{
public virtual JSONNode this[int aIndex] { get { return null; } set { } }

public virtual JSONNode this[string aKey] { get { return null; } set { } }

public virtual string Value { get { return ""; } set { } }

public virtual int Count { get { return 0; } }

public virtual void Add(string aKey, JSONNode aItem) { }

public virtual JSONNode Remove(string aKey) { return null; }

public virtual JSONNode Remove(int aIndex) { return null; }

public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

public virtual string ToString(string aPrefix)
{
	return ToString();
}

public virtual void Serialize(BinaryWriter aWriter) { }

public static implicit operator JSONNode(string s)
{
	return new JSONData(s);
}

/// <summary>
/// Because the == below treats a placeholder as null, a missing item converts to null, not to "".
/// </summary>
public static implicit operator string(JSONNode d)
{
	return d == null ? null : d.Value;
}

static bool IsNull(JSONNode n)
{
	// The is pattern skips the overloaded ==, which would otherwise call back into this method.
	return n is null || n is JSONLazyCreator;
}

public static bool operator ==(JSONNode a, JSONNode b)
{
	// Two separate placeholders compare equal, but two JSONData holding the same text do not.
	return ReferenceEquals(a, b) || IsNull(a) && IsNull(b);
}

public static bool operator !=(JSONNode a, JSONNode b)
{
	return !(a == b);
}

public static string Escape(string aText)
{
	StringBuilder sb = new StringBuilder();
	foreach (char c in aText)
	{
		switch (c)
		{
			case '\\': sb.Append("\\\\"); break;
			case '\"': sb.Append("\\\""); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			case '\b': sb.Append("\\b"); break;
			case '\f': sb.Append("\\f"); break;
			default: sb.Append(c); break;
		}
	}
	return sb.ToString();
}

/// <summary>
/// Returns the outermost container, because closing it finds the stack empty; text with no
/// brackets, such as 5, returns null. Example: {"a":[1,2]} gives an object whose "a" holds an array
/// of "1" and "2".
/// </summary>
public static JSONNode Parse(string aJSON)
{
	Stack<JSONNode> stack = new Stack<JSONNode>();
	JSONNode ctx = null;
	StringBuilder token = new StringBuilder();
	string key = null;
	bool quoted = false, hadQuote = false;
	for (int i = 0; i < aJSON.Length; i++)
	{
		char c = aJSON[i];
		if (quoted && c != '"')
		{
			// A quoted token is read straight through, decoding escapes.
			if (c == '\\')
			{
				c = aJSON[++i];
				switch (c)
				{
					case 'b': c = '\b'; break;
					case 'f': c = '\f'; break;
					case 'n': c = '\n'; break;
					case 'r': c = '\r'; break;
					case 't': c = '\t'; break;
					// Any other escaped character, such as a quote or a slash, is kept as it is.
					case 'u': c = (char)Convert.ToInt32(aJSON.Substring(i + 1, 4), 16); i += 4; break;
				}
			}
			token.Append(c);
			continue;
		}
		switch (c)
		{
			case '"':
				// hadQuote lets an empty quoted string still count as a value.
				quoted = !quoted;
				hadQuote = true;
				break;
			case '{':
			case '[':
				JSONNode n = c == '{' ? (JSONNode)new JSONClass() : new JSONArray();
				if (ctx != null)
				{
					ctx.Add(key, n);
					stack.Push(ctx);
				}
				ctx = n;
				key = null;
				break;
			case ':':
				key = token.ToString();
				token.Length = 0;
				hadQuote = false;
				break;
			case ',':
			case '}':
			case ']':
				// A quoted empty string still yields a value, while [] yields no child; unquoted
				// words and numbers are stored as their text.
				if (token.Length > 0 || hadQuote)
					ctx.Add(key, new JSONData(token.ToString()));
				token.Length = 0;
				hadQuote = false;
				key = null;
				if (c != ',' && stack.Count > 0)
					ctx = stack.Pop();
				break;
			// Whitespace outside quotes is dropped, so unquoted tokens lose their spaces.
			case ' ':
			case '\t':
			case '\n':
			case '\r':
				break;
			default:
				token.Append(c);
				break;
		}
	}
	return ctx;
}
}

/// <summary>
/// A plain value (string, number, true, false, null) kept as its text.
/// </summary>
public class JSONData : JSONNode
{
private string m_Data;

public JSONData(string aData)
{
	m_Data = aData;
}

public override string Value
{
	get { return m_Data; }
	set { m_Data = value; }
}

public override string ToString()
{
	// Numbers and booleans are written quoted too: a value 5 prints as "5".
	return "\"" + Escape(m_Data) + "\"";
}

public override void Serialize(BinaryWriter aWriter)
{
	aWriter.Write((byte)JSONBinaryTag.Value);
	aWriter.Write(m_Data);
}
}

/// <summary>
/// Placeholder for a missing item. It joins its parent (by key, or appended when there is no key)
/// only when something is assigned to it.
/// </summary>
public class JSONLazyCreator : JSONNode
{
private JSONNode m_Node;
private string m_Key;
private JSONNode m_Made;

public JSONLazyCreator(JSONNode aNode)
{
	m_Node = aNode;
}

public JSONLazyCreator(JSONNode aNode, string aKey)
{
	m_Node = aNode;
	m_Key = aKey;
}

public override JSONNode this[int aIndex]
{
	get { return new JSONLazyCreator(this); }
	set { Add(null, value); }
}

public override JSONNode this[string aKey]
{
	get { return new JSONLazyCreator(this, aKey); }
	set { Add(aKey, value); }
}

public override string Value
{
	get { return ""; }
	// Writes straight into the parent under m_Key, skipping m_Made, so each set adds another item.
	set { m_Node.Add(m_Key, new JSONData(value)); }
}

public override void Add(string aKey, JSONNode aItem)
{
	// The first write makes the real container and puts it in the parent; later writes go into it.
	if (m_Made == null)
	{
		// Example: for a placeholder p, p["a"]["b"] = "x" makes an object in p's parent under p's
		// key, holding under "a" an object with b set to x.
		m_Made = aKey == null ? (JSONNode)new JSONArray() : new JSONClass();
		m_Node.Add(m_Key, m_Made);
	}
	m_Made.Add(aKey, aItem);
}

public override string ToString()
{
	return "";
}
}
}
