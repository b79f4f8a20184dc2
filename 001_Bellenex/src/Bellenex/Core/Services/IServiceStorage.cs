/*
 * Key-value storage of strings or typed values, with an existence check and clear-all.
 */
namespace Bellenex.Core.Services
{
	public interface IServiceStorage
	{
		void SaveData(string key, string data);

		void SaveData<T>(string key, T data);

		string LoadData(string key);

		T LoadData<T>(string key);

		bool Exist(string key);

		void ClearData();
	}
}
