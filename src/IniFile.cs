/*
 * Reads and writes key=value settings in an ini text file with code page 932, loading the whole
 * file on every call. Section and key names match regardless of case and surrounding spaces. A
 * missing file reads as empty, and each write rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PdfXpsDocMaker
{
	/// <summary>
	/// ini ファイルの読み書き（シフトJIS）。Windows API を使わずに同じ動きをする。
	/// </summary>
	public class IniFile
	{
		private readonly string path;
		private static readonly Encoding sjis = Encoding.GetEncoding(932);

		public IniFile(string INIPath)
		{
			path = INIPath;
		}

		private List<string> ReadLines()
		{
			return File.Exists(path) ? new List<string>(File.ReadAllLines(path, sjis)) : new List<string>();
		}

		private static bool IsSection(string line, string section)
		{
			string t = line.Trim();
			// Surrounding spaces are ignored, so a line such as " [ Setup ] " matches section
			// "setup".
			return t.StartsWith("[") && t.EndsWith("]") && string.Equals(t.Substring(1, t.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
		}

		// キーの行なら値を返す
		private static bool IsKey(string line, string key, out string value)
		{
			value = null;
			int eq = line.IndexOf('=');
			// Only the first '=' splits the line, so "a=b=c" gives key a with value "b=c".
			if (eq < 0 || !string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase)) return false;
			value = line.Substring(eq + 1).Trim();
			return true;
		}

		//セクションかキーが無ければ空文字列
		public string IniReadValue(string Section, string Key)
		{
			bool inSection = false;
			string value;
			foreach (string line in ReadLines())
			{
				// Every header line resets inSection, so only keys under a matching header are
				// seen. The first match wins.
				if (line.Trim().StartsWith("[")) inSection = IsSection(line, Section);
				else if (inSection && IsKey(line, Key, out value)) return value;
			}
			return "";
		}

		//キーを置き換えるか、無ければ追加する
		public void IniWriteValue(string Section, string Key, string Value)
		{
			List<string> lines = ReadLines();
			int sectionAt = -1, end = lines.Count;
			string old;
			for (int i = 0; i < lines.Count; i++)
			{
				if (lines[i].Trim().StartsWith("["))
				{
					// The next header after the found section marks end, which is the slot where a
					// new key goes.
					if (sectionAt >= 0) { end = i; break; }
					if (IsSection(lines[i], Section)) sectionAt = i;
				}
				else if (sectionAt >= 0 && IsKey(lines[i], Key, out old))
				{
					lines[i] = Key + "=" + Value;
					File.WriteAllLines(path, lines.ToArray(), sjis);
					return;
				}
			}
			if (sectionAt < 0)
			{
				lines.Add("[" + Section + "]");
				end = lines.Count;
			}
			while (end > sectionAt + 1 && lines[end - 1].Trim() == "") end--;
			// Trailing blank lines are kept after the new key. For ["[A]","x=1",""], end drops
			// from 3 to 2, giving ["[A]","x=1","y=2",""]. The sectionAt + 1 bound keeps the key
			// below its header.
			lines.Insert(end, Key + "=" + Value);
			File.WriteAllLines(path, lines.ToArray(), sjis);
		}
	}
}
