/*
 * Base for Slack Web API requests: it keeps the token and method name and builds the endpoint URL
 * from a shared root. It posts content with a bearer authorization header. The raw JSON reply is
 * parsed into a typed response, which is stored as Response for paging and then returned.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace ZalreDex.Slack {
	public abstract class SlackApiRequest {
		private string _Token;
		private string _MethodName;

		private ISlackApiResponse _Response;

		/// <summary>
		/// Static, so a change applies to every request; EntoryPoint appends the method name, so
		/// "chat.postMessage" is posted to the root followed by "chat.postMessage".
		/// </summary>
		private static string _EntoryPointRoot = "https://slack.com/api/";

		public static string EntoryPointRoot { get { return _EntoryPointRoot; } set { _EntoryPointRoot = value; } }

		public string Token { get { return _Token; } }
		public string MethodName { get { return _MethodName; } }
		public string EntoryPoint { get { return _MethodName != null ? _EntoryPointRoot + _MethodName : null ; } }

		public ISlackApiResponse Response { get { return _Response; } }

		protected SlackApiRequest( string token, string methodName ) {
			_Token = token;
			_MethodName = methodName;
		}


		/// <summary>
		/// The HTTP status is not checked: the body is read anyway, and success is judged from the
		/// JSON "ok" flag in the response constructor. If that constructor throws, _Response keeps
		/// the previous reply.
		/// </summary>
		protected async Task<SlackApiResponse<T>> SendAsync<T>( HttpContent content ) where T: SlackApiResponseContent {
			string json;
			using( HttpClient client = new HttpClient() ) {
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue( "Bearer", this.Token );

				var result = await client.PostAsync( this.EntoryPoint, content );

				json = await result.Content.ReadAsStringAsync();
			}

			var response = new SlackApiResponse<T>( _MethodName, json );
			_Response = response;

			return response;
		}
	}
}
