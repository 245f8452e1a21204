/*
 * Raised when a Slack reply has "ok" false. The message joins the method name and the API's error
 * string, for example "chat.postMessage: channel_not_found", and the whole response stays
 * reachable through Response.
 */
using System;
using System.Runtime.Serialization.Json;
using ZalreDex.Core;

namespace ZalreDex.Slack {
	public class SlackApiRequestException: Exception {
		private ISlackApiResponse _Response;

		public ISlackApiResponse Response { get { return _Response; } }


		public SlackApiRequestException( ISlackApiResponse response ): base( response.MethodName + ": " + response.ErrorMessage ) {
			_Response = response;
		}
	}
}
