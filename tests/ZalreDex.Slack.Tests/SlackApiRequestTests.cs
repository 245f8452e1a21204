/*
 * Runs the library's form requests against the stub server that StubFixture starts, with the
 * workspace data the fixture writes. Request builds a request from alternating name and value
 * strings, and AllPages resends one request until Next() reports no further page, collecting the
 * items of every page. All the tests share one stub and its in-memory state, so the messages
 * PostAndReadBack posts to C2 remain for the rest of the run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;
using ZalreDex.Slack.Datas;

namespace ZalreDex.Slack.Tests {
	public class SlackApiRequestTests: IClassFixture<StubFixture> {
		private static SlackApiFormRequest Request( string method, params string[] nameValues ) {
			var request = new SlackApiFormRequest( StubFixture.Token, method );
			// The strings must come in pairs, because an odd count leaves a last chunk of one
			// element and pair[1] then throws IndexOutOfRangeException.
			if( nameValues.Length > 0 ) {
				request.Arguments = nameValues.Chunk( 2 ).Select( pair => new SlackApiFormArgument { Name = pair[0], Value = pair[1] } ).ToArray();
			}
			return request;
		}

		private static async Task<List<TItem>> AllPages<T, TItem>( SlackApiFormRequest request, Func<T, IEnumerable<TItem>> items ) where T: SlackApiResponseContent {
			var list = new List<TItem>();
			// A do-while always fetches the first page, and the same request object is resent, so
			// Next() has to change that request's own arguments between sends.
			do {
				list.AddRange( items( ( await request.SendAsync<T>() ).Content ) );
			} while( request.Next() );
			return list;
		}

		[Fact]
		public async Task PostAndReadBack() {
			var posted = await Request( "chat.postMessage", "channel", "C2", "text", "hello" ).SendAsync();
			Assert.True( posted.IsSuccessed );

			var history = Request( "conversations.history", "channel", "C2" );
			// The stub sorts history by descending ts, so index 0 is the newest message, which is
			// the one just posted.
			var root = ( await history.SendAsync<SlackApiResponseMessagesContent>() ).Content.Messages[0];
			Assert.Equal( "hello", root.Text );
			Assert.Equal( "U1", root.UserID );
			// For a message that is not in a thread, DestinationTS is its own Timestamp.
			Assert.Equal( root.Timestamp, root.DestinationTS );
			Assert.InRange( root.PostedDate, DateTime.UtcNow.AddMinutes( -1 ), DateTime.UtcNow );

			await Request( "chat.postMessage", "channel", "C2", "text", "reply", "thread_ts", root.Timestamp ).SendAsync();
			// The stub raises each new ts by at least 1 microsecond, so the reply sorts above its
			// root even within the same millisecond.
			var reply = ( await history.SendAsync<SlackApiResponseMessagesContent>() ).Content.Messages[0];
			Assert.Equal( "reply", reply.Text );
			Assert.Equal( root.Timestamp, reply.DestinationTS );
		}

		[Fact]
		public async Task ReadsAStoredMessage() {
			// The stored text holds "&gt;", which is expected back as ">".
			var message = ( await Request( "conversations.history", "channel", "C1" ).SendAsync<SlackApiResponseMessagesContent>() ).Content.Messages.Single( item => item.Timestamp == "1600000000.123456" );
			Assert.Equal( "> quoted <@U1> <@U3> <@U1>", message.Text );
			// U1 is mentioned twice but is listed once, in order of first appearance.
			Assert.Equal( new[] { "U1", "U3" }, message.GetMentions() );
			// ts "1600000000.123456" gives 2020-09-13 12:26:40.123 UTC: the fraction is kept to
			// milliseconds and the last three digits are dropped.
			Assert.Equal( new DateTime( 2020, 9, 13, 12, 26, 40, 123, DateTimeKind.Utc ), message.PostedDate );
			Assert.Equal( DateTimeKind.Utc, message.PostedDate.Kind );
			Assert.Equal( "a.txt", message.Files[0].Name );
			Assert.Equal( new Uri( "https://files.example.com/a.txt" ), message.Files[0].DownloadUrl );
			Assert.Equal( new DateTime( 2020, 9, 13, 12, 26, 41, DateTimeKind.Utc ), message.Files[0].CreateDate );
		}

		[Fact]
		public async Task ErrorRepliesThrow() {
			var wrongToken = new SlackApiFormRequest( "xoxb-wrong", "chat.postMessage" ) {
				Arguments = new[] { new SlackApiFormArgument { Name = "channel", Value = "C1" }, new SlackApiFormArgument { Name = "text", Value = "x" } }
			};
			var error = await Assert.ThrowsAsync<SlackApiRequestException>( () => wrongToken.SendAsync() );
			Assert.Equal( "chat.postMessage: invalid_auth", error.Message );
			Assert.Equal( "invalid_auth", error.Response.ErrorMessage );

			error = await Assert.ThrowsAsync<SlackApiRequestException>( () => Request( "conversations.info", "channel", "C9" ).SendAsync<SlackApiResponseChannelContent>() );
			Assert.Equal( "channel_not_found", error.Response.ErrorMessage );

			var number = Request( "users.list" );
			// The value is an int, not a string, and sending it must throw NotSupportedException.
			number.Arguments = new[] { new SlackApiFormArgument { Name = "limit", Value = 1 } };
			await Assert.ThrowsAsync<NotSupportedException>( () => number.SendAsync() );
		}

		[Fact]
		public async Task PagesWithNext() {
			// With a limit of 1 and three users, this takes three pages.
			var request = Request( "users.list", "limit", "1" );
			var ids = await AllPages<SlackApiResponseUsersContent, string>( request, content => content.Users.Select( user => user.ID ) );
			Assert.Equal( new[] { "U1", "U2", "U3" }, ids );
			// After several pages the request still holds exactly one cursor argument, so Next
			// replaces the cursor rather than adding another.
			Assert.Single( request.Arguments, argument => argument.Name == "cursor" );

			var members = Request( "conversations.members", "channel", "C1", "limit", "2" );
			Assert.Equal( new[] { "U1", "U2", "U3" }, await AllPages<SlackApiResponseUserIDsContent, string>( members, content => content.UserIDs ) );
		}

		[Fact]
		public async Task ReadsUsers() {
			var users = ( await Request( "users.list" ).SendAsync<SlackApiResponseUsersContent>() ).Content.Users;
			Assert.Equal( 3, users.Count );
			// U2's display_name is empty, so RealDisplayName falls back to real_name, while for U1
			// the display name "ann" is used.
			Assert.Equal( "Bob Day", users.FindByID( "U2" ).RealDisplayName );
			var ann = users.FindByEmail( "ann@example.com" );
			Assert.Equal( "ann", ann.RealDisplayName );
			Assert.Equal( new Uri( "https://img.example.com/ann48.png" ), ann.Images[SlackUserImageSize.px48] );
			// The workspace gives U1 only image_48, so the 24-pixel slot stays null.
			Assert.Null( ann.Images[SlackUserImageSize.px24] );
			Assert.True( users.FindByID( "U3" ).IsBot );

			users.Remove( "U1" );
			Assert.Null( users.FindByID( "U1" ) );
			// Removing by ID also clears the email lookup.
			Assert.Null( users.FindByEmail( "ann@example.com" ) );
		}

		[Fact]
		public async Task ReadsChannels() {
			var general = ( await Request( "conversations.info", "channel", "C1" ).SendAsync<SlackApiResponseChannelContent>() ).Content.Channel;
			Assert.Equal( "general", general.Name );
			Assert.Equal( "U1", general.CreateUserID );
			Assert.Equal( new DateTime( 2020, 9, 13, 12, 26, 40, DateTimeKind.Utc ), general.CreateTime );
			Assert.Equal( "Talk", general.Topic );
			// C1 has no purpose field, so Purpose is null.
			Assert.Null( general.Purpose );

			var random = ( await Request( "conversations.info", "channel", "C2" ).SendAsync<SlackApiResponseChannelContent>() ).Content.Channel;
			var again = ( await Request( "conversations.info", "channel", "C1" ).SendAsync<SlackApiResponseChannelContent>() ).Content.Channel;
			var channels = new SlackChannelCollection();
			// again is a separate object with C1's ID, and the checks below show that the first
			// one added is kept and the duplicate is not counted.
			channels.Add( general, random, again );
			Assert.Equal( 2, channels.Count );
			Assert.Same( general, channels.FindByID( "C1" ) );
			Assert.Same( random, channels.FindByName( "random" ) );

			channels.Remove( "C1" );
			Assert.Null( channels.FindByID( "C1" ) );
			Assert.Null( channels.FindByName( "general" ) );
		}
	}
}
