// Example: the library against the Web API stand-in (see README).
// dotnet run --project example -- http://127.0.0.1:5080/api/ <token> <channel ID>
using System;
using System.Linq;
using ZalreDex.Slack;
using ZalreDex.Slack.Datas;
using ZalreDex.Slack.Utilities;

SlackApiRequest.EntoryPointRoot = args[0];
string token = args[1];
string channelID = args[2];

SlackApiFormRequest Request( string method, params string[] nameValues ) {
	return new SlackApiFormRequest( token, method ) {
		Arguments = nameValues.Chunk( 2 ).Select( pair => new SlackApiFormArgument { Name = pair[0], Value = pair[1] } ).ToArray()
	};
}

try {
	// The post is the first call, so a wrong token fails there; it mentions the channel, as its
	// members are read only after it.
	string text = SlackMrkdwn.Bold( "Hello from the example" ) + " " + SlackMrkdwn.Channel( channelID );
	await Request( "chat.postMessage", "channel", channelID, "text", text ).SendAsync();

	var channel = ( await Request( "conversations.info", "channel", channelID ).SendAsync<SlackApiResponseChannelContent>() ).Content.Channel;
	Console.WriteLine( "Channel " + channel + ", topic: " + channel.Topic );

	var memberIDs = ( await Request( "conversations.members", "channel", channelID ).SendAsync<SlackApiResponseUserIDsContent>() ).Content.UserIDs;
	var users = new SlackUserCollection();
	var usersRequest = Request( "users.list", "limit", "2" );
	do {
		users.Add( ( await usersRequest.SendAsync<SlackApiResponseUsersContent>() ).Content.Users.ToArray() );
	} while( usersRequest.Next() );
	foreach( string userID in memberIDs ) {
		Console.WriteLine( "Member " + userID + ": " + users.FindByID( userID )?.RealDisplayName );
	}

	var history = Request( "conversations.history", "channel", channelID, "limit", "2" );
	do {
		foreach( SlackMessage message in ( await history.SendAsync<SlackApiResponseMessagesContent>() ).Content.Messages ) {
			Console.WriteLine( message.PostedDate.ToString( "u" ) + " " + message.UserID + ": " + message.Text + " (mentions: " + string.Join( ", ", message.GetMentions() ) + ")" );
		}
	} while( history.Next() );
	return 0;
} catch( SlackApiRequestException e ) {
	Console.WriteLine( e.Message );
	return 1;
}
