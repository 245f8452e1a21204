/*
 * Describes a Slack user read from JSON, along with an enum of avatar sizes and a collection
 * indexed by that enum. The nested Profile type receives the "profile" object. Each of its seven
 * image_N keys maps to a private Uri property that reads or writes one slot of the shared Images
 * collection, which is created on the first image set. The outer user exposes the ID, the flags
 * and the profile fields. RealDisplayName falls back to the real name when the display name is
 * empty.
 */
using System;
using System.Runtime.Serialization;
using ZalreDex.Core.Collections;

namespace ZalreDex.Slack.Datas {
	/// <summary>
	/// Each member names one avatar width in pixels and is used as the index into
	/// SlackUserImageCollection; for example, image_48 lands in px48.
	/// </summary>
	public enum SlackUserImageSize {
		px24 = 0,
		px32,
		px48,
		px72,
		px192,
		px512,
		px1024,
	}

	/// <summary>
	/// Indexed by SlackUserImageSize, so Images[SlackUserImageSize.px48] holds the Uri read from
	/// "image_48".
	/// </summary>
	public class SlackUserImageCollection: EnumBasedArray<SlackUserImageSize,Uri> {}


	[DataContract]
	public class SlackUser {
		[DataContract]
		private class Profile {
			[DataMember( Name = "title" )]
			public string	Title;
			[DataMember( Name = "real_name" )]
			public string	ReadlName;
			[DataMember( Name = "display_name" )]
			public string	DisplayName;
			[DataMember( Name = "email" )]
			public string	Email;
			[DataMember( Name = "image_24" )]
			private Uri	Image24 {
				get { return this.GetImage( SlackUserImageSize.px24 ); }
				set { this.SetImage( SlackUserImageSize.px24, value ); }
			}
			[DataMember( Name = "image_32" )]
			private Uri	Image32 {
				get { return this.GetImage( SlackUserImageSize.px32 ); }
				set { this.SetImage( SlackUserImageSize.px32, value ); }
			}
			[DataMember( Name = "image_48" )]
			private Uri	Image48 {
				get { return this.GetImage( SlackUserImageSize.px48 ); }
				set { this.SetImage( SlackUserImageSize.px48, value ); }
			}
			[DataMember( Name = "image_72" )]
			private Uri	Image72 {
				get { return this.GetImage( SlackUserImageSize.px72 ); }
				set { this.SetImage( SlackUserImageSize.px72, value ); }
			}
			[DataMember( Name = "image_192" )]
			private Uri	Image192 {
				get { return this.GetImage( SlackUserImageSize.px192 ); }
				set { this.SetImage( SlackUserImageSize.px192, value ); }
			}
			[DataMember( Name = "image_512" )]
			private Uri	Image512 {
				get { return this.GetImage( SlackUserImageSize.px512 ); }
				set { this.SetImage( SlackUserImageSize.px512, value ); }
			}
			[DataMember( Name = "image_1024" )]
			private Uri	Image1024 {
				get { return this.GetImage( SlackUserImageSize.px1024 ); }
				set { this.SetImage( SlackUserImageSize.px1024, value ); }
			}
			/// <summary>
			/// Stays null until the serializer sets an image key, so a profile without images
			/// exposes a null collection.
			/// </summary>
			public SlackUserImageCollection	Images;

			/// <summary>
			/// A null collection means no image key was read, so every size reads as null.
			/// </summary>
			private Uri GetImage( SlackUserImageSize size ) {
				if( this.Images == null ) {
					return null;
				}
				return this.Images[size];
			}

			/// <summary>
			/// Creates the collection on the first image written, so all later sizes land in the
			/// same instance.
			/// </summary>
			private void SetImage( SlackUserImageSize size, Uri uri ) {
				if( this.Images == null ) {
					this.Images = new SlackUserImageCollection();
				}
				this.Images[size] = uri;
			}
		}

		[DataMember( Name = "id" )]
		private string		_ID;
		[DataMember( Name = "deleted" )]
		private bool		_IsDeleted;
		[DataMember( Name = "is_bot" )]
		private bool		_IsBot;
		[DataMember( Name = "profile" )]
		private Profile		_Profile;


		public string	ID { get { return this._ID; } }
		public bool		IsDeleted { get { return this._IsDeleted; } }
		public bool		IsBot { get { return this._IsBot; } }
		/// <summary>
		/// These getters dereference _Profile directly, so they throw when the JSON had no
		/// "profile" object.
		/// </summary>
		public string	Title { get { return this._Profile.Title; } }
		public string	RealName { get { return this._Profile.ReadlName; } }
		public string	DisplayName { get { return this._Profile.DisplayName; } }

		/// <summary>
		/// Treats both null and "" as missing; for example, an empty display name returns RealName.
		/// </summary>
		public string	RealDisplayName { get { return string.IsNullOrEmpty(this.DisplayName) ? this.RealName : this.DisplayName; } }

		public string	Email { get { return this._Profile.Email; } }
		public SlackUserImageCollection	Images { get { return this._Profile.Images; } }


		/// <summary>
		/// Produces "id:name", using the display-or-real name chosen above.
		/// </summary>
		public override string ToString() {
			return this._ID + ":" + this.RealDisplayName;
		}
	}
}
