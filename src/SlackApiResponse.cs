/*
 * Wraps one Slack Web API reply: the raw JSON, the method name and the body deserialized into
 * content type T. The constructor parses eagerly and throws SlackApiRequestException when "ok" is
 * false, so a failed reply reaches callers only through that exception. ISlackApiResponse lets
 * requests and exceptions hold replies without knowing T.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using ZalreDex.Core;

namespace ZalreDex.Slack {
	public interface ISlackApiResponse {
		string MethodName { get; }
		bool IsSuccessed { get; }
		string ErrorMessage { get; }
		string NextCursor { get; }
	}

	public class SlackApiResponse<T>: ISlackApiResponse where T: SlackApiResponseContent {
		private string _MethodName;
		private string _Json;
		private T _Content;

		public string MethodName { get { return _MethodName; } }
		public string Json { get { return _Json; } }
		public bool IsSuccessed { get { return _Content.IsSuccessed; } }
		public string ErrorMessage { get { return _Content.ErrorMessage; } }
		public T Content { get { return _Content; } }

		/// <summary>
		/// Null when the reply has no response_metadata object or no cursor in it.
		/// </summary>
		public string NextCursor { get { return _Content.Metadata?.NextCursor; } }


		internal SlackApiResponse( string methodName, string json ) {
			_MethodName = methodName;
			_Json = json;

			using( var stream = new MemoryStream( Encoding.UTF8.GetBytes( json ) ) ) {
				var serializer = new DataContractJsonSerializer( typeof( T ) );
				_Content = serializer.ReadObject( stream ) as T;
			}

			if( !_Content.IsSuccessed ) {
				throw new SlackApiRequestException( this );
			}
		}
	}
}
