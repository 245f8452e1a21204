/*
 * Indexes users by ID and by email in two dictionaries. Add fills both, Remove clears both, and
 * enumeration and Count follow the ID dictionary. A user with a null or empty email is stored by
 * ID only, so FindByEmail cannot reach it, and a duplicate key keeps the first user added. The
 * collection data contract lets the "members" array in the users response be read straight into
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalreDex.Slack.Datas {
	[CollectionDataContract]
	public class SlackUserCollection: IEnumerable<SlackUser> {
		private Dictionary<string, SlackUser>	_DictByID = new Dictionary<string, SlackUser>();
		private Dictionary<string, SlackUser>	_DictByEmail = new Dictionary<string, SlackUser>();

		public int Count { get { return this._DictByID.Keys.Count; } }


		public IEnumerator<SlackUser> GetEnumerator() {
			foreach( SlackUser value in this._DictByID.Values ) {
				yield return value;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			foreach( SlackUser value in this._DictByID.Values ) {
				yield return value;
			}
		}

		public void Add( SlackUser user ) {
			string id = user.ID;
			if(!this._DictByID.ContainsKey( id )) {
				this._DictByID.Add( id, user );
			}

			// The emptiness check keeps null out of the email dictionary, which would throw on a
			// null key.
			string email = user.Email;
			if( !string.IsNullOrEmpty( email ) ) {
				if( !this._DictByEmail.ContainsKey( email ) ) {
					this._DictByEmail.Add( email, user );
				}
			}
		}

		public void Add( params SlackUser[] users ) {
			foreach( SlackUser user in users ) {
				this.Add( user );
			}
		}

		/// <summary>
		/// For an unknown ID, user stays null and nothing is removed; the email entry is removed by
		/// address alone.
		/// </summary>
		public void Remove( string userID ) {
			if( this._DictByID.TryGetValue( userID, out var user ) ) {
				this._DictByID.Remove( userID );
			}

			if( user != null ) {
				string email = user.Email;
				if( !string.IsNullOrEmpty( email ) && this._DictByEmail.ContainsKey( email ) ) {
					this._DictByEmail.Remove( email );
				}
			}
		}

		public SlackUser FindByID( string userID ) {
			if( !this._DictByID.TryGetValue( userID, out var user ) ) {
				return null;
			}

			return user;
		}

		/// <summary>
		/// Returns null for an unknown email; the default string comparer is ordinal, so addresses
		/// that differ only in case do not match.
		/// </summary>
		public SlackUser FindByEmail( string email ) {
			if( !this._DictByEmail.TryGetValue( email, out var user ) ) {
				return null;
			}

			return user;
		}

	}
}
