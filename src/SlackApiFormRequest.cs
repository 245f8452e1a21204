/*
 * Sends a Slack Web API call as a URL-encoded form built from Arguments and supports cursor
 * paging. A caller sends first, then calls Next, which reads the cursor from the last response and
 * rewrites Arguments with it. A true result means sending again fetches the following page. Only
 * string values are encoded, and any other type raises NotSupportedException before anything is
 * posted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using ZalreDex.Core;

namespace ZalreDex.Slack {
	public class SlackApiFormRequest: SlackApiRequest  {
		private SlackApiFormArgument[] _Arguments;

		public SlackApiFormArgument[] Arguments { get { return _Arguments; } set { _Arguments = value; } }

		public SlackApiFormRequest( string token, string methodName ): base( token, methodName ) {}


		/// <summary>
		/// Uses the base content type, which carries only the ok flag, the error string and paging
		/// metadata.
		/// </summary>
		public async Task<SlackApiResponse<SlackApiResponseContent>> SendAsync() {
			return await this.SendAsync<SlackApiResponseContent>();
		}


		public async Task<SlackApiResponse<T>> SendAsync<T>() where T: SlackApiResponseContent {
			List<KeyValuePair<string, string>> form = new List<KeyValuePair<string, string>>();
			// A null Arguments array sends an empty form.
			foreach( SlackApiFormArgument arg in _Arguments ?? new SlackApiFormArgument[0] ) {
				if( arg.Value is string ) {
					form.Add( new KeyValuePair<string, string>( arg.Name, (string)arg.Value ) );
				} else {
					throw new NotSupportedException( "'" + arg.Value.GetType().FullName + "' は未対応タイプです。" );
				}
			}

			var content = new FormUrlEncodedContent( form );

			return await this.SendAsync<T>( content );
		}


		/// <summary>
		/// Puts the new cursor first and copies every other argument, dropping any older cursor so
		/// the form never holds two. It returns false and leaves Arguments untouched when nothing
		/// has been sent yet or the last reply had no cursor.
		/// </summary>
		public bool Next() {
			string cursor = this.Response?.NextCursor;
			if( !string.IsNullOrEmpty( cursor ) ) {
				List<SlackApiFormArgument> list = new List<SlackApiFormArgument>();
				list.Add( 
					new SlackApiFormArgument {
						Name = "cursor",
						Value = cursor
					}
				);
				if( _Arguments != null ) {
					foreach( var item in _Arguments ) {
						if( item.Name != "cursor" ) {
							list.Add( item );
						}
					}
				}
				_Arguments = list.ToArray();

				return true;
			}

			return false;
		}
	}
}
