/*
 * Reply body for calls that return one channel under "channel", on top of the ok, error and
 * metadata members of the base.
 */
using System.Runtime.Serialization;
using ZalreDex.Slack.Datas;

namespace ZalreDex.Slack {
	[DataContract]
	public class SlackApiResponseChannelContent: SlackApiResponseContent {
		[DataMember( Name = "channel" )]
		private SlackChannel	_Channel;
		public SlackChannel Channel { get { return this._Channel; } }
	}
}
