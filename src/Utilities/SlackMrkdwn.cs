/*
 * Builds and strips Slack mrkdwn text with static string helpers. Each formatter wraps its input
 * in the markup for a channel reference, mentions, emoji, emphasis, code, links, quotes or bullet
 * lists. Input is inserted as-is, without escaping characters such as "<", ">" or "&". Overloads
 * taking IEnumerable or Uri convert their input and delegate to the string-array or string forms.
 * MentionRegex is shared with SlackMessage.GetMentions to read user IDs back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalreDex.Slack.Utilities {
	public class SlackMrkdwn {
		public const string	NewLine = "\n";

		public static readonly Regex	MentionRegex = new Regex( "<@([A-Z0-9]+)>", RegexOptions.Compiled );


		public static string Channel( string channelID ) {
			return "<#" + channelID + ">";
		}

		public static string Mention( params string[] userIDs ) {
			string result = "";
			foreach( var userID in userIDs ) {
				result += ( "<@" + userID + ">" );
			}
			return result;
		}

		public static string Mention( IEnumerable<string> userIDs ) {
			return Mention( userIDs.ToArray() );
		}

		public static string Emoji( string name ) {
			return ":" + name + ":";
		}

		public static string Bold( string text ) {
			return "*" + text + "*";
		}

		public static string Italic( string text ) {
			return "_" + text + "_";
		}

		public static string Strike( string text ) {
			return "~" + text + "~";
		}

		/// <summary>
		/// Each item gets its own "&gt;" prefix and a trailing newline: ("a", "b") gives
		/// "&gt;a\n&gt;b\n".
		/// </summary>
		public static string Quot( params string[] items ) {
			string value = "";
			foreach( var item in items ) {
				value += (">"+item+"\n");
			}
			return value;
		}

		public static string Quot( IEnumerable<string> items ) {
			return Quot(items.ToArray());
		}

		public static string Code( string text ) {
			return "`" + text + "`";
		}

		public static string MultiCode( string text ) {
			return "```" + text + "```";
		}

		public static string Link( string url ) {
			return "<" + url + ">";
		}

		/// <summary>
		/// SerializationInfoString with UriEscaped yields the whole URI as an escaped string, so
		/// non-ASCII characters arrive percent-encoded.
		/// </summary>
		public static string Link( Uri url ) {
			return Link( url.GetComponents( UriComponents.SerializationInfoString, UriFormat.UriEscaped ) );
		}

		/// <summary>
		/// Slack's labelled link form: Link(url, "docs") gives "&lt;url|docs&gt;".
		/// </summary>
		public static string Link( string url, string text ) {
			return "<" + url + "|" + text + ">";
		}

		public static string Link( Uri url, string text ) {
			return Link( url.GetComponents( UriComponents.SerializationInfoString, UriFormat.UriEscaped ), text );
		}

		/// <summary>
		/// Each item becomes "• item\n", so the result ends with a newline, and an empty input
		/// gives "".
		/// </summary>
		public static string List( params string[] items ) {
			string value = "";
			foreach( var item in items ) {
				value += ( "• " + item + "\n" );
			}
			return value;
		}

		public static string List( IEnumerable<string> items ) {
			return List( items.ToArray() );
		}

		public static string Line( params string[] items ) {
			return Line( (IEnumerable<string>) items );
		}

		/// <summary>
		/// Unlike List and Quot, adds no trailing newline: ("a", "b") gives "a\nb".
		/// </summary>
		public static string Line( IEnumerable<string> items ) {
			return string.Join( "\n", items );
		}

		/// <summary>
		/// Removes any ":name:" span whose name holds no white space, so "at 10:30 and 11:00"
		/// stays as it is.
		/// </summary>
		public static string RemoveEmoji( string text ) {
			// Any colon-bounded span is removed, even one that is not an emoji: "a:b:c" becomes
			// "ac", and ":x::y:" loses both parts.
			return Regex.Replace( text, @":([^:\s]+):", "" );
		}
	}
}
