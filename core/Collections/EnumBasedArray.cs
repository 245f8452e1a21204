using System;

namespace ZalreDex.Core.Collections {
	/// <summary>
	/// Fixed array with one slot per value of TEnum, indexed by that value.
	/// </summary>
	public class EnumBasedArray<TEnum, TValue> where TEnum: struct, Enum {
		private static readonly TEnum[] _Keys = Enum.GetValues<TEnum>();

		private TValue[] _Values = new TValue[_Keys.Length];

		public TValue this[TEnum key] {
			get { return this._Values[Array.IndexOf( _Keys, key )]; }
			set { this._Values[Array.IndexOf( _Keys, key )] = value; }
		}
	}
}
