/*
 * Reports whether the network is usable by calling the callback once per TestConnection call with
 * a success flag and a message. It first checks device reachability, then asks Unity's legacy
 * Network.TestConnection for a NAT status and maps that status to a message.
 */
using UnityEngine;

namespace torverix.common
{
	public class ConnectionTester
	{

		private static bool TestInternet()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		public static void TestConnection(System.Action<bool, string> callback)
		{
			string msg = "Success";
			bool status = true;
			// When the device is unreachable, the NAT probe is skipped entirely.
			if(!TestInternet()) callback(false, "Internet not reachable");
			else
			{
				try{
						ConnectionTesterStatus connectionTestResult = Network.TestConnection();
		
						// Any status without a case keeps the initial "Success" message and true.
						switch(connectionTestResult)
						{
							case ConnectionTesterStatus.PublicIPIsConnectable:
								msg = "Directly connectable public IP address.";
								status = true;
								break;
								
							case ConnectionTesterStatus.PublicIPNoServerStarted:
								msg = "Public IP address but server not initialized, it must be started to check server accessibility. Restart connection test when ready.";
								status = false;
								break;
								
							case ConnectionTesterStatus.Error:
								msg = "Problem determining NAT capabilities";
								status = false;
								break;

						}
		
				}catch{
					// An exception from the probe is reported as a failure instead of propagating.
					msg = "Connection unavailable";
					status = false;
				}
				callback(status, msg);
			}
		}
	}
}
