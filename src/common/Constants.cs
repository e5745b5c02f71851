using System.Collections.Generic;

namespace torverix.common
{
	/// <summary>
	/// Build-wide flags and state shared by every context.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// TV builds only; false on this build.
		/// </summary>
		public const bool IS_TV = false;
		public const bool IS_ANDROID_TV = false;

		/// <summary>
		/// Names of the scenes being loaded right now.
		/// </summary>
		public static List<string> CURRENTLY_IN_LOADING = new List<string>();
	}
}
