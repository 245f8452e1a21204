using System;

namespace ZalreDex.Core.Converters {
	/// <summary>
	/// Converts between Unix time and UTC DateTime values.
	/// </summary>
	public static class UnixTimeConverter {
		public static long ToSeconds( DateTime dateTime ) {
			return (long)( dateTime - DateTime.UnixEpoch ).TotalSeconds;
		}

		public static DateTime FromSeconds( long seconds ) {
			return DateTime.UnixEpoch.AddSeconds( seconds );
		}

		public static DateTime FromMilliseconds( long milliseconds ) {
			return DateTime.UnixEpoch.AddMilliseconds( milliseconds );
		}
	}
}
