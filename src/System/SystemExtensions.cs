using System;

namespace System {
	internal static class SystemExtensions {
		/// <summary>
		/// Return true if me=null
		/// </summary>
		/// <param name="me"></param>
		/// <returns>True if me=null</returns>
		internal static bool IsNull(this Object me) {
			return (me == null);
		}

		/// <summary>
		/// Return true if me!=null
		/// </summary>
		/// <param name="me"></param>
		/// <returns>True if me!=null</returns>
		internal static bool IsNotNull(this Object me) {
			// Works on null receivers because extension methods are static calls.
			return (!me.IsNull());
		}
	}
}
