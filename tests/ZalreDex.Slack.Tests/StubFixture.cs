/*
 * Starts the stub server in this test process on a free loopback port, gives it the Workspace JSON
 * through a temporary file, waits until the port accepts connections and then points
 * SlackApiRequest at it. Token matches the workspace's "token", so requests built with it pass the
 * stub's auth check.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace ZalreDex.Slack.Tests {
	/// <summary>
	/// Starts the Web API stand-in in this process on a free loopback port, over Workspace, and
	/// points the library at it.
	/// </summary>
	public class StubFixture {
		public const string Token = "xoxb-test";

		private const string Workspace = """
			{ "token": "xoxb-test", "user": "U1",
			  "users": [
				{ "id": "U1", "profile": { "real_name": "Ann Lee", "display_name": "ann", "email": "ann@example.com", "image_48": "https://img.example.com/ann48.png" } },
				{ "id": "U2", "profile": { "real_name": "Bob Day", "display_name": "", "email": "bob@example.com" } },
				{ "id": "U3", "is_bot": true, "profile": { "real_name": "Bot", "display_name": "bot" } } ],
			  "channels": [
				{ "id": "C1", "name": "general", "created": 1600000000, "creator": "U1", "topic": { "value": "Talk" }, "members": [ "U1", "U2", "U3" ],
				  "messages": [ { "user": "U2", "text": "&gt; quoted\u00a0<@U1> <@U3> <@U1>", "ts": "1600000000.123456",
					"files": [ { "id": "F1", "name": "a.txt", "created": 1600000001, "url_private_download": "https://files.example.com/a.txt" } ] } ] },
				{ "id": "C2", "name": "random", "created": 1600000100, "creator": "U2" } ] }
			""";

		public StubFixture() {
			// Port 0 lets the OS choose a free port, and the listener is then stopped so that the
			// stub can bind that port.
			var listener = new TcpListener( IPAddress.Loopback, 0 );
			listener.Start();
			int port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
			listener.Stop();

			string path = Path.GetTempFileName();
			File.WriteAllText( path, Workspace );
			string[] args = { "--urls", "http://127.0.0.1:" + port, "--workspace", path };
			// The entry point does not return while the server runs, so it is started on a pool
			// thread.
			Task.Run( () => typeof( Program ).Assembly.EntryPoint.Invoke( null, new object[] { args } ) );

			// The loop retries every 100 ms; after 300 failed tries (about 30 seconds) the filter
			// no longer matches, and the SocketException escapes the constructor.
			for( int tries = 0; ; tries++ ) {
				try {
					using( new TcpClient( "127.0.0.1", port ) ) {}
					break;
				} catch( SocketException ) when( tries < 300 ) {
					Thread.Sleep( 100 );
				}
			}
			// The root is static, so it applies to every request that the tests create after this.
			SlackApiRequest.EntoryPointRoot = "http://127.0.0.1:" + port + "/api/";
		}
	}
}
