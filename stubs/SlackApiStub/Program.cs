// A stand-in of the Slack Web API, not the real service: it serves POST /api/{method} with a form
// body for the five methods whose replies the library reads, from a workspace file kept in memory.
// Start: dotnet run --project stubs/SlackApiStub -- --urls http://127.0.0.1:5080 --workspace FILE
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder( args );
var app = builder.Build();
string path = builder.Configuration["workspace"] ?? Path.Combine( AppContext.BaseDirectory, "workspace.json" );
var workspace = JsonNode.Parse( File.ReadAllText( path ) ).AsObject();
long lastTs = 0;

app.MapPost( "/api/{method}", async ( string method, HttpRequest request ) => {
	var form = request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
	JsonObject reply;
	lock( workspace ) {
		try {
			reply = Answer( method, request.Headers.Authorization.ToString(), form );
		} catch( FormatException ) {
			reply = Error( "invalid_cursor" );
		}
	}
	return Results.Text( reply.ToJsonString(), "application/json" );
} );
app.Run();


JsonObject Answer( string method, string authorization, IFormCollection form ) {
	// Only the Authorization header is read here, and a token sent in the form body is ignored,
	// although Slack accepts it there too.
	if( !authorization.StartsWith( "Bearer " ) ) {
		return Error( "not_authed" );
	}
	if( authorization.Substring( 7 ) != (string)workspace["token"] ) {
		return Error( "invalid_auth" );
	}
	if( method == "users.list" ) {
		return Page( "members", workspace["users"].AsArray(), form );
	}
	if( !new[] { "chat.postMessage", "conversations.history", "conversations.info", "conversations.members" }.Contains( method ) ) {
		return Error( "unknown_method" );
	}

	var channel = workspace["channels"].AsArray().FirstOrDefault( item => (string)item["id"] == form["channel"] )?.AsObject();
	if( channel == null ) {
		return Error( "channel_not_found" );
	}
	var messages = ( channel["messages"] ??= new JsonArray() ).AsArray();
	switch( method ) {
		case "conversations.history":
			return Page( "messages", messages.OrderByDescending( item => decimal.Parse( (string)item["ts"], CultureInfo.InvariantCulture ) ), form );
		case "conversations.members":
			return Page( "members", ( channel["members"] ??= new JsonArray() ).AsArray(), form );
		case "conversations.info":
			var info = channel.DeepClone().AsObject();
			info.Remove( "members" );
			info.Remove( "messages" );
			return new JsonObject { ["ok"] = true, ["channel"] = info };
		default: // chat.postMessage
			string text = form["text"];
			if( string.IsNullOrEmpty( text ) ) {
				return Error( "no_text" );
			}
			lastTs = Math.Max( lastTs + 1, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000 );
			string ts = ( lastTs / 1000000 ) + "." + ( lastTs % 1000000 ).ToString( "D6" );
			var message = new JsonObject { ["type"] = "message", ["user"] = (string)workspace["user"], ["text"] = text, ["ts"] = ts };
			if( !string.IsNullOrEmpty( form["thread_ts"] ) ) {
				message["thread_ts"] = (string)form["thread_ts"];
			}
			// Thread replies are added to the channel's own list, so conversations.history returns
			// them, whereas Slack leaves unbroadcast replies out of history.
			messages.Add( message );
			return new JsonObject { ["ok"] = true, ["channel"] = (string)channel["id"], ["ts"] = ts, ["message"] = message.DeepClone() };
	}
}

// The cursor is the Base64 of the next item's index.
JsonObject Page( string name, IEnumerable<JsonNode> items, IFormCollection form ) {
	var list = items.ToList();
	int limit = int.TryParse( form["limit"], out int value ) && value > 0 ? value : 100;
	string cursor = form["cursor"];
	int offset = string.IsNullOrEmpty( cursor ) ? 0 : int.Parse( Encoding.UTF8.GetString( Convert.FromBase64String( cursor ) ) );
	int end = Math.Min( list.Count, offset + limit );
	return new JsonObject {
		["ok"] = true,
		[name] = new JsonArray( list.Skip( offset ).Take( limit ).Select( item => item.DeepClone() ).ToArray() ),
		["response_metadata"] = new JsonObject { ["next_cursor"] = end < list.Count ? Convert.ToBase64String( Encoding.UTF8.GetBytes( end.ToString() ) ) : "" }
	};
}

JsonObject Error( string error ) {
	return new JsonObject { ["ok"] = false, ["error"] = error };
}
