/*
 * Maps a Slack channel JSON object onto a read-only object by DataContract serialization. The
 * serializer fills private fields by JSON key, and public getters expose them. The "created" value
 * passes through a private long property that converts Unix seconds to and from the stored
 * DateTime. Topic and purpose arrive as nested objects, and only their "value" string is surfaced.
 */
using System;
using System.Runtime.Serialization;
using ZalreDex.Core.Converters;

namespace ZalreDex.Slack.Datas {
	[DataContract]
	public class SlackChannel {
		[DataMember( Name = "id" )]
		private string _ID;
		[DataMember( Name = "name" )]
		private string _Name;
		[DataMember( Name = "creator" )]
		private string _CreateUserID;
		[DataMember( Name = "is_archived" )]
		private bool _IsArchived;
		/// <summary>
		/// The serializer reads and writes this property, not _CreateTime, so the setter turns
		/// incoming seconds into a DateTime and the getter turns it back on write.
		/// </summary>
		[DataMember( Name = "created" )]
		private long UnixTime {
			get { return UnixTimeConverter.ToSeconds( this._CreateTime ); }
			set { this._CreateTime = UnixTimeConverter.FromSeconds( value ); }
		}
		/// <summary>
		/// Starts at tick zero so CreateTime still has a defined value when the JSON lacks a
		/// "created" key.
		/// </summary>
		private DateTime _CreateTime = new DateTime( 0 );

		[DataMember( Name = "topic", EmitDefaultValue = false )]
		private InfoData _Topic;
		[DataMember( Name = "purpose", EmitDefaultValue = false )]
		private InfoData _Purpose;


		public string	ID { get { return this._ID; } }
		public string	Name { get { return this._Name; } }
		public DateTime	CreateTime { get { return this._CreateTime; } }
		public string	CreateUserID { get { return this._CreateUserID; } }
		public bool	IsArchived {
			get { return this._IsArchived; }
			internal set { this._IsArchived = value; }
		}
		/// <summary>
		/// Null when the JSON had no "topic" object, because of the null-conditional access.
		/// </summary>
		public string	Topic { get { return this._Topic?.Value; } }
		public string	Purpose { get { return this._Purpose?.Value; } }



		/// <summary>
		/// Produces "id:name", for example "C1:general".
		/// </summary>
		public override string ToString() {
			return this._ID + ":" + this.Name;
		}

		[DataContract]
		private class InfoData {
			[DataMember( Name = "value" )]
			public string	Value;
		}
	}
}
