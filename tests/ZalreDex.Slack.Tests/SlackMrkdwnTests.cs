/*
 * Checks the markup that the SlackMrkdwn builders produce, and that RemoveEmoji strips :name:
 * codes but leaves colon-separated times alone.
 */
using Xunit;
using ZalreDex.Slack.Utilities;

namespace ZalreDex.Slack.Tests {
	public class SlackMrkdwnTests {
		[Fact]
		public void BuildersGiveTheMarkup() {
			Assert.Equal( "*hi*", SlackMrkdwn.Bold( "hi" ) );
			Assert.Equal( "<@U1><@U2>", SlackMrkdwn.Mention( "U1", "U2" ) );
			Assert.Equal( ">a\n>b\n", SlackMrkdwn.Quot( "a", "b" ) );
			Assert.Equal( "• a\n• b\n", SlackMrkdwn.List( "a", "b" ) );
			Assert.Equal( "a\nb", SlackMrkdwn.Line( "a", "b" ) );
			Assert.Equal( "<http://x/|x>", SlackMrkdwn.Link( "http://x/", "x" ) );
			Assert.Equal( "<#C1>", SlackMrkdwn.Channel( "C1" ) );
			Assert.Equal( "U123", SlackMrkdwn.MentionRegex.Match( "<@U123>" ).Groups[1].Value );
		}

		[Fact]
		public void RemoveEmojiKeepsTimes() {
			Assert.Equal( "at 10:30 and 11:00", SlackMrkdwn.RemoveEmoji( "at 10:30 and 11:00" ) );
			// Only the codes are removed, so the spaces around them stay: two between "Hi" and
			// "there", and one at the end.
			Assert.Equal( "Hi  there ", SlackMrkdwn.RemoveEmoji( "Hi :smile: there :+1:" ) );
		}
	}
}
