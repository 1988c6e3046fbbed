/*
 * Holds one shared log4net logger for the whole application.
 */
using System.Reflection;
using log4net;


namespace CastomLauncher
{
	public static class AppLog
	{
		static public readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


	}
}
