/*
 * Represents a Slack message read from or written to JSON. On read, the text goes through a
 * private serialized property that unescapes "&gt;" and turns non-breaking spaces into plain
 * spaces, while the public Text property stores values untouched. Setting Timestamp also derives
 * PostedDate. DestinationTS picks the thread timestamp when one is present, and GetMentions pulls
 * user IDs out of the text with the shared mrkdwn mention pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ZalreDex.Core.Converters;
using ZalreDex.Slack.Utilities;

namespace ZalreDex.Slack.Datas {
	[DataContract]
	public class SlackMessage {
		[DataMember( Name = "channel" )]
		private string _ChannelID;

		[DataMember( Name = "user" )]
		private string _UserID;

		private string _Text;

		[DataMember( Name = "files", EmitDefaultValue = false )]
		private SlackFile[] _Files;

		private string	_Timestamp;
		[DataMember( Name = "thread_ts" )]
		private string	_ThreadTS;


		public string	ChannelID {
			get { return this._ChannelID; }
			set { this._ChannelID = value; }
		}

		public string	UserID {
			get { return this._UserID; }
			set { this._UserID = value; }
		}

		public string	Text {
			get { return this._Text; }
			set { this._Text = value; }
		}

		/// <summary>
		/// Only the serializer uses this property, so text assigned through Text keeps any
		/// "&amp;gt;" exactly as written.
		/// </summary>
		[DataMember( Name = "text" )]
		private string TextSerialize {
			get { return this._Text; }
			set {
				this._Text = value.Replace( "&gt;", ">" );

				//NBSPが混ざる
				this._Text = this._Text.Replace( '\u00A0', ' ' );
			}
		}


		public SlackFile[]	Files {
			get { return this._Files; }
			set { this._Files = value; }
		}

		[DataMember( Name = "ts" )]
		public string	Timestamp {
			get { return this._Timestamp; }
			set {
				// Reassigning the same value skips the parse, so PostedDate is computed once per
				// distinct timestamp.
				if( this._Timestamp != value ) {
					// Removing the dot and dividing by 1000 turns the microsecond digits into
					// milliseconds: "1700000000.123456" becomes 1700000000123456, then
					// 1700000000123 ms.
					long epoch = long.Parse( value.Replace( ".", "" ) ) / 1000;
					this._Timestamp = value;
					this._PostedDate = UnixTimeConverter.FromMilliseconds( epoch );
				}
			}
		}

		private DateTime _PostedDate = new DateTime( 0 );
		public DateTime	PostedDate { get { return this._PostedDate; } }

		public string	ThreadTS {
			get { return this._ThreadTS; }
			set { this._ThreadTS = value; }
		}

		/// <summary>
		/// Returns the thread timestamp when the message belongs to a thread, otherwise the
		/// message's own timestamp.
		/// </summary>
		public string	DestinationTS { get { return this._ThreadTS != null ? this._ThreadTS : this._Timestamp; } }

		public string[] GetMentions() {
			HashSet<string> list = new HashSet<string>();
			if( !string.IsNullOrEmpty( this._Text ) ) {
				foreach( System.Text.RegularExpressions.Match match in SlackMrkdwn.MentionRegex.Matches( this._Text ) ) {
					list.Add( match.Groups[1].Value );
				}
			}
			return list.ToArray();
		}

		public override string ToString() {
			return this._Text;
		}
	}
}
