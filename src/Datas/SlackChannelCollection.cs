/*
 * Keeps channels in two dictionaries, one keyed by ID and one by name, so each lookup is one hash
 * probe. Add fills both, Remove clears both, and enumeration and Count use only the ID dictionary.
 * A duplicate key is ignored rather than replacing the stored channel, so the first channel added
 * under a given ID or name stays. The collection data contract relies on the Add method to fill it
 * from a JSON array.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalreDex.Slack.Datas {
	[CollectionDataContract]
	public class SlackChannelCollection: IEnumerable<SlackChannel> {
		private Dictionary<string, SlackChannel>	_DictByID = new Dictionary<string, SlackChannel>();
		private Dictionary<string, SlackChannel>	_DictByName = new Dictionary<string, SlackChannel>();

		public int Count { get { return this._DictByID.Keys.Count; } }


		public IEnumerator<SlackChannel> GetEnumerator() {
			foreach( SlackChannel value in this._DictByID.Values ) {
				yield return value;
			}
		}

		IEnumerator IEnumerable.GetEnumerator() {
			foreach( SlackChannel value in this._DictByID.Values ) {
				yield return value;
			}
		}

		/// <summary>
		/// The two dictionaries are checked separately: a second channel with a new ID but a known
		/// name is stored by ID, while FindByName keeps returning the earlier one.
		/// </summary>
		public void Add( SlackChannel channel ) {
			string id = channel.ID;
			if(!this._DictByID.ContainsKey( id )) {
				this._DictByID.Add( id, channel );
			}

			string name = channel.Name;
			if( !this._DictByName.ContainsKey( name ) ) {
				this._DictByName.Add( name, channel );
			}
		}

		public void Add( params SlackChannel[] channels ) {
			foreach( SlackChannel channel in channels ) {
				this.Add( channel );
			}
		}

		/// <summary>
		/// For an unknown ID, channel stays null and neither dictionary changes; otherwise the name
		/// entry is removed by name alone.
		/// </summary>
		public void Remove( string channelID ) {
			if( this._DictByID.TryGetValue(channelID, out var channel) ) {
				this._DictByID.Remove( channelID );
			}

			if( channel != null ) {
				string name = channel.Name;
				if( this._DictByName.ContainsKey( name ) ) {
					this._DictByName.Remove( name );
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown ID instead of throwing.
		/// </summary>
		public SlackChannel FindByID( string channelID ) {
			if( !this._DictByID.TryGetValue( channelID, out var channel ) ) {
				return null;
			}

			return channel;
		}

		public SlackChannel FindByName( string name ) {
			if( !this._DictByName.TryGetValue( name, out var channel ) ) {
				return null;
			}

			return channel;
		}

	}
}
