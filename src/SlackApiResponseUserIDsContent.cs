/*
 * Reply body whose "members" array holds plain user ID strings rather than user objects.
 */
using System.Runtime.Serialization;

namespace ZalreDex.Slack {
	[DataContract]
	public class SlackApiResponseUserIDsContent: SlackApiResponseContent {
		[DataMember( Name = "members" )]
		private string[] _UserIDs;
		public string[] UserIDs { get { return this._UserIDs; } }
	}
}
