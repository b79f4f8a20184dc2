/*
 * Pins the NavigationParameter rules: SaveParameter returns false and stores nothing for a null
 * value or for a key already present. Reading a missing key gives null, or the type's default,
 * such as 0 for int.
 */
using Bellenex.Contracts.Enums;
using Bellenex.Core.Models;
using Xunit;

namespace Bellenex.Tests.Shared
{
    public class NavigationParameterTests
    {
        [Fact]
        public void SaveParameter_RejectsNullAndKeepsAnExistingKey()
        {
            var parameter = new NavigationParameter(ParameterKeys.IdModelToLoad, 1);

            Assert.False(parameter.SaveParameter(ParameterKeys.Data, null));
            Assert.False(parameter.SaveParameter(ParameterKeys.IdModelToLoad, 2));

            Assert.Equal(1, parameter.GetParameter<int>(ParameterKeys.IdModelToLoad));
            Assert.Null(parameter.GetParameter(ParameterKeys.Data));
            Assert.Equal(0, parameter.GetParameter<int>(ParameterKeys.PreviousPage));
        }
    }
}
