using System;

namespace torverix.common
{
   /// <summary>
   /// Tool class to synchronize game timings between multiple players.
   /// </summary>
   public class Timing
   {
	      private static long serverTime;
        private static long localTickMS;
       

        /// <summary>
        /// The Unix epoch (1970-01-01 UTC).
        /// </summary>
        private static readonly DateTime UnixEpoch = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
		    /// The local Unix time in seconds when this class has been loaded.
		    /// </summary>
		    public static readonly long START_TIME = GetCurrentUnixTimestampSeconds();

   		/// <summary>
		/// Sets the offset in milliseconds between the system unix timer and the server unix timer.
		/// This offset will be used to determine the server time.
		/// </summary>
		/// <param name="time">Time in ms.</param>
		public static void SetServerTime(long time)
		{
			// Stores the server time with the local clock at that moment; later reads add elapsed
			// local time.
			serverTime = time;
			localTickMS = GetCurrentUnixTimestampMillis();
		}

		public static long CurrentMilliseconds()
		{		
			// Before any sync both fields are 0, so this returns local Unix milliseconds.
			return serverTime + GetCurrentUnixTimestampMillis() - localTickMS;
		}

		public static long GetCurrentMillisPrecision(int precision)
		{
			long milliseconds = CurrentMilliseconds();
			
			// Keeps the last precision+1 digits: precision 5 on 1234567890123 ms gives modulus
			// 1000000, returning 890123. Precision must stay at or below 8 for the modulus to fit
			// an int.
			int i = (int)Math.Pow(10,precision+1);
			return milliseconds - (milliseconds / i) * i;
		}

		public static long GetNetworkTiming()
		{
			// Wraps every 1,000,000 ms (about 16.7 minutes), so values compare only within that
			// window.
			return GetCurrentMillisPrecision(5);
		}
   
    /// <summary>
   		/// Gets the current unix timestamp in milliseconds.
   		/// </summary>
   		/// <returns>The current unix timestamp in milliseconds.</returns>
	    public static long GetCurrentUnixTimestampMillis ()
      {
	       // Fractional milliseconds are truncated toward zero.
	       return (long)(DateTime.UtcNow-UnixEpoch).TotalMilliseconds;
      }
   
      /// <summary>
      /// Converts a unix timestamp in milliseconds to a DateTime.
      /// </summary>
      /// <returns>The matching DateTime.</returns>
      public static DateTime DateTimeFromUnixTimestampMillis (long millis)
      {
    	   return UnixEpoch.AddMilliseconds (millis);
      }

      /// <summary>
      /// Gets the current unix timestamp in seconds.
      /// </summary>
      /// <returns>The current unix timestamp in seconds.</returns>
      public static long GetCurrentUnixTimestampSeconds ()
      {
    	   return (long)(DateTime.UtcNow-UnixEpoch).TotalSeconds;
      }
   
      /// <summary>
      /// Converts a unix timestamp in seconds to a DateTime.
      /// </summary>
      /// <returns>The matching DateTime.</returns>
      public static DateTime DateTimeFromUnixTimestampSeconds (long seconds)
      {
    	   return UnixEpoch.AddSeconds (seconds);
      }
   }
}
