using Bellenex.Contracts.Enums;
using System.Collections.Generic;

namespace Bellenex.Contracts.Models
{
	public interface INavigationParameter
	{
		Dictionary<ParameterKeys, object> Parameters { get; }

		/// <summary>
		/// Sauvegarde un paramètre de navigation
		/// </summary>
		/// <returns>false si la clé existe déjà</returns>
		bool SaveParameter(ParameterKeys parameterKey, object value);

		/// <summary>
		/// Permet de retourner l'objet directement sans conversion de type
		/// </summary>
		object GetParameter(ParameterKeys parameterKey);

		/// <summary>
		/// Retourne la valeur typé
		/// </summary>
		T GetParameter<T>(ParameterKeys parameterKey);
	}
}
