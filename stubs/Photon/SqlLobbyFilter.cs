// Stand-in for the Photon server's SQL lobby matching: evaluates the filter the game builds (comparisons joined by AND/OR, brackets) against a room's lobby-visible properties.
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Parse splits the text into tokens and walks them once without a room, only checking their shape.
/// Matches walks the same tokens again against one room, with AND binding tighter than OR, and
/// reads every comparison even once the result is settled. A property compares as a number when the
/// literal is an unquoted number and the value is neither null nor a string; otherwise both compare
/// as ordinal text.
/// </summary>
internal class SqlLobbyFilter
{
	readonly List<string> tokens;
	int position;
	Room room;

	SqlLobbyFilter(List<string> tokens)
	{
		this.tokens = tokens;
	}

	// Throws FormatException for a filter it cannot read, as the server refuses one.
	internal static SqlLobbyFilter Parse(string text)
	{
		SqlLobbyFilter filter = new SqlLobbyFilter(Tokenize(text));
		filter.position = 0;
		filter.Or(false);
		if (filter.position != filter.tokens.Count)
		{
			throw new FormatException("unexpected '" + filter.tokens[filter.position] + "'");
		}
		return filter;
	}

	internal bool Matches(Room candidate)
	{
		room = candidate;
		position = 0;
		return Or(true);
	}

	bool Or(bool evaluate)
	{
		bool result = And(evaluate);
		while (Accept("OR"))
		{
			result |= And(evaluate);
		}
		return result;
	}

	bool And(bool evaluate)
	{
		bool result = Comparison(evaluate);
		while (Accept("AND"))
		{
			result &= Comparison(evaluate);
		}
		return result;
	}

	bool Comparison(bool evaluate)
	{
		if (Accept("("))
		{
			bool inner = Or(evaluate);
			Expect(")");
			return inner;
		}
		string key = Next();
		if (!char.IsLetter(key[0]) && key[0] != '_')
		{
			throw new FormatException("expected a property name, found '" + key + "'");
		}
		string op = Next();
		string literal = Next();
		if (!evaluate)
		{
			if (literal == "(" || literal == ")" || "=<>!".IndexOf(literal[0]) >= 0)
			{
				throw new FormatException("expected a value, found '" + literal + "'");
			}
			if (Array.IndexOf(new[] { "=", "==", "!=", "<>", "<", "<=", ">", ">=" }, op) < 0)
			{
				throw new FormatException("unknown operator '" + op + "'");
			}
			return false;
		}
		// Only the keys the room exposes to the lobby can be matched; column names ignore case.
		string column = Array.Find(room.lobbyKeys, k => string.Equals(k, key, StringComparison.OrdinalIgnoreCase));
		if (column == null || !room.customProperties.ContainsKey(column))
		{
			return false;
		}
		int order = Compare(room.customProperties[column], literal);
		switch (op)
		{
			case "=":
			case "==":
				return order == 0;
			case "!=":
			case "<>":
				return order != 0;
			case "<":
				return order < 0;
			case "<=":
				return order <= 0;
			case ">":
				return order > 0;
			default:
				return order >= 0;
		}
	}

	static int Compare(object value, string literal)
	{
		bool quoted = literal[0] == '"' || literal[0] == '\'';
		double number;
		if (!quoted && !(value is string) && value != null
			&& double.TryParse(literal, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
		{
			return Convert.ToDouble(value, CultureInfo.InvariantCulture).CompareTo(number);
		}
		string text = quoted ? literal.Substring(1, literal.Length - 2) : literal;
		return string.CompareOrdinal(Convert.ToString(value, CultureInfo.InvariantCulture), text);
	}

	bool Accept(string token)
	{
		if (position < tokens.Count && string.Equals(tokens[position], token, StringComparison.OrdinalIgnoreCase))
		{
			position++;
			return true;
		}
		return false;
	}

	void Expect(string token)
	{
		if (!Accept(token))
		{
			throw new FormatException("expected '" + token + "'");
		}
	}

	string Next()
	{
		if (position >= tokens.Count)
		{
			throw new FormatException("filter ends too early");
		}
		return tokens[position++];
	}

	static List<string> Tokenize(string text)
	{
		List<string> result = new List<string>();
		int i = 0;
		while (i < text.Length)
		{
			char c = text[i];
			if (char.IsWhiteSpace(c))
			{
				i++;
			}
			else if (c == '"' || c == '\'')
			{
				int end = text.IndexOf(c, i + 1);
				if (end < 0)
				{
					throw new FormatException("unclosed string");
				}
				result.Add(text.Substring(i, end - i + 1));
				i = end + 1;
			}
			else if (c == '(' || c == ')')
			{
				result.Add(c.ToString());
				i++;
			}
			else if ("=<>!".IndexOf(c) >= 0)
			{
				int start = i;
				while (i < text.Length && "=<>!".IndexOf(text[i]) >= 0)
				{
					i++;
				}
				result.Add(text.Substring(start, i - start));
			}
			else
			{
				int start = i;
				while (i < text.Length && !char.IsWhiteSpace(text[i]) && "()=<>!\"'".IndexOf(text[i]) < 0)
				{
					i++;
				}
				result.Add(text.Substring(start, i - start));
			}
		}
		return result;
	}
}
