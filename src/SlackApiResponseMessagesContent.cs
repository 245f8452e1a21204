/*
 * Reply body carrying a "messages" array, each element read as a SlackMessage with its text
 * cleanup and timestamp parsing.
 */
using System.Runtime.Serialization;
using ZalreDex.Slack.Datas;

namespace ZalreDex.Slack {
	[DataContract]
	public class SlackApiResponseMessagesContent: SlackApiResponseContent {
		[DataMember( Name = "messages" )]
		private SlackMessage[] _Messages;
		public SlackMessage[] Messages { get { return this._Messages; } }
	}
}
