/*
 * Reply body whose "members" array is read into a SlackUserCollection, indexing each user by ID
 * and email.
 */
using System.Runtime.Serialization;
using ZalreDex.Slack.Datas;

namespace ZalreDex.Slack {
	[DataContract]
	public class SlackApiResponseUsersContent: SlackApiResponseContent {
		[DataMember( Name = "members" )]
		private SlackUserCollection _Users;
		public SlackUserCollection Users { get { return this._Users; } }
	}
}
