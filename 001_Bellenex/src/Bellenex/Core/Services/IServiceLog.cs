namespace Bellenex.Core.Services
{
	public interface IServiceLog
	{
		/// <summary>
		/// Creation d'un log
		/// </summary>
		/// <param name="text"></param>
		void Log(string text);

		/// <summary>
		/// Enregistrement d'un log
		/// </summary>
		void LogInsight(string text, object parameters = null);

		/// <summary>
		/// Logs description
		/// </summary>
		/// <param name="text">Log descrition</param>
		void LogRemote(string text);
	}
}
