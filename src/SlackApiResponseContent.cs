/*
 * Holds the part shared by every Slack reply body: the "ok" flag, the "error" string and the
 * "response_metadata" object, whose next_cursor drives paging through SlackApiFormRequest.Next.
 * Each specific reply type derives from SlackApiResponseContent and adds its own members.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ZalreDex.Core;

namespace ZalreDex.Slack {
	[DataContract]
	public class SlackApiResponseMetadata {
		[DataMember( Name = "next_cursor" )] private string _NextCursor;

		public string NextCursor { get { return _NextCursor; } }
	}


	[DataContract]
	public class SlackApiResponseContent {
		[DataMember( Name = "ok" )] private bool _IsSuccessed;
		[DataMember( Name = "error" )] private string _ErrorMessage;
		[DataMember( Name = "response_metadata" )] private SlackApiResponseMetadata _Metadata;

		public bool IsSuccessed { get { return _IsSuccessed; } }
		public string ErrorMessage { get { return _ErrorMessage; } }
		public virtual SlackApiResponseMetadata Metadata { get { return _Metadata; } }
	}
}
