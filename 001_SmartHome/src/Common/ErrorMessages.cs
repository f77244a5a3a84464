/*
 * Resolves translated ESB error texts through App.Translate under the "Error.Esb" group, keyed by
 * "General" or by a code's string form; each getter translates again on every read.
 */
namespace SmartHome.Common
{
	public static class ErrorMessages
	{
		public static string EsbGeneral
		{
			get { return App.Translate("Error.Esb", "General"); }
		}

		public static string Esb5000
		{
			get { return App.Translate("Error.Esb", ErrorConstants.ESB.ServerErrorCode.ToString()); }
		}

		public static string Esb5001
		{
			get { return App.Translate("Error.Esb", ErrorConstants.ESB.FpUnavailableCode.ToString()); }
		}

		public static string Esb5002
		{
			get { return App.Translate("Error.Esb", ErrorConstants.ESB.FpInMaintenanceCode.ToString()); }
		}

		/// <summary>
		/// Only the unavailable and maintenance codes get their own text; any other code, the
		/// server error code included, falls back to the general message.
		/// </summary>
		public static string EsbMessageFromCode(int code)
		{
			switch (code)
			{
				case ErrorConstants.ESB.FpUnavailableCode:
					return Esb5001;
				case ErrorConstants.ESB.FpInMaintenanceCode:
					return Esb5002;
				default:
					return EsbGeneral;
			}
		}
	}
}
