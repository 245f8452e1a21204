/*
 * One name/value pair for a form-encoded API call; SlackApiFormRequest sends only string values.
 */
using ZalreDex.Core;

namespace ZalreDex.Slack {
	public class SlackApiFormArgument {
		private string _Name;
		private object _Value;

		public string Name { get { return _Name; } set { _Name = value; } }
		public object Value { get { return _Value; } set { _Value = value; } }
	}
}
