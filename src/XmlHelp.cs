/*
 * Help entry whose text property turns content markers into line breaks: '#' becomes one newline
 * and '|' a blank line, so "a#b|c" gives "a\nb\n\nc".
 */
using System;

public class XmlHelp
{
	public int id;
	public int option_id;
	public string option_explain;
	public string subkey_explain;
	public string content;

	public string text {
		get {
			return content.Replace("#", "\n").Replace("|", "\n\n");
		}
	}
}
