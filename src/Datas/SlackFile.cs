/*
 * Maps a Slack file JSON object by DataContract serialization and exposes its ID, name, download
 * URL and creation time through getters. As in the channel type, the "created" seconds value goes
 * through a private long property that fills a DateTime field, which stays at tick zero when the
 * key is absent.
 */
using System;
using System.Runtime.Serialization;
using ZalreDex.Core.Converters;

namespace ZalreDex.Slack.Datas {
	[DataContract]
	public class SlackFile {
		[DataMember( Name = "id" )]
		private string _ID;
		[DataMember( Name = "created" )]
		private long UnixTime {
			get { return UnixTimeConverter.ToSeconds( this._CreateDate ); }
			set { this._CreateDate = UnixTimeConverter.FromSeconds( value ); }
		}
		private DateTime _CreateDate = new DateTime( 0 );


		[DataMember( Name = "name" )]
		private string _Name;
		[DataMember( Name = "title" )]
		public string _Title;
		[DataMember( Name = "filetype" )]
		public string _FileType;
		/// <summary>
		/// The serializer builds this Uri from the JSON string value.
		/// </summary>
		[DataMember( Name = "url_private_download" )]
		private Uri _DownloadUrl;


		public string	ID { get { return this._ID; } }
		public DateTime	CreateDate { get { return this._CreateDate; } }
		public string	Name { get { return this._Name; } }
		public Uri		DownloadUrl { get { return this._DownloadUrl; } }

		/// <summary>
		/// Returns only the file name.
		/// </summary>
		public override string ToString() {
			return this._Name;
		}
	}
}
