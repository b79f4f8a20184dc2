/*
 * Carries keyed values between pages in a dictionary that is created on first use. Each key is
 * added once, and values are read back either raw or cast to a type.
 */
using System.Collections.Generic;
using Bellenex.Contracts.Enums;
using Bellenex.Contracts.Models;

namespace Bellenex.Core.Models
{
    public class NavigationParameter : INavigationParameter
    {
        private Dictionary<ParameterKeys, object> _parameters;

        public Dictionary<ParameterKeys, object> Parameters =>
            _parameters ?? (_parameters = new Dictionary<ParameterKeys, object>());

        public NavigationParameter()
        {
        }

        public NavigationParameter(ParameterKeys parameterKey, object value)
        {
            SaveParameter(parameterKey, value);
        }

        /// <summary>
        /// The dictionary is kept by reference, so later changes the caller makes to it show here.
        /// A null argument leads to a new empty dictionary on first access.
        /// </summary>
        public NavigationParameter(Dictionary<ParameterKeys, object> parameters)
        {
            _parameters = parameters;
        }

        /// <summary>
        /// Null values are rejected with false, and an existing entry for the key is left
        /// unchanged, also with false.
        /// </summary>
        public bool SaveParameter(ParameterKeys parameterKey, object value)
        {
            if (value == null)
            {
                return false;
            }

            if (Parameters.ContainsKey(parameterKey))
            {
                return false;
            }
            else
            {
                Parameters.Add(parameterKey, value);
            }

            return true;
        }

        public object GetParameter(ParameterKeys parameterKey)
        {
            if (Parameters.ContainsKey(parameterKey))
            {
                return Parameters[parameterKey];
            }

            return null;
        }

        /// <summary>
        /// A missing key gives default(T), so a stored 0 read as int can't be told apart from an
        /// absent key. A stored value of another type throws InvalidCastException, e.g. a boxed int
        /// read as long.
        /// </summary>
        public T GetParameter<T>(ParameterKeys parameterKey)
        {
            if (Parameters.ContainsKey(parameterKey))
            {
                return (T)Parameters[parameterKey];
            }

            return default(T);
        }
    }
}
