using Bellenex.Contracts.Enums;
using Bellenex.Core.Models;
using Xunit;

namespace Bellenex.Tests.Shared
{
    public class NavigationParameterTests
    {
        [Fact]
        public void SaveParameter_RejectsNullAndOverwritesAnExistingKey()
        {
            var parameter = new NavigationParameter(ParameterKeys.IdModelToLoad, 1);

            Assert.False(parameter.SaveParameter(ParameterKeys.Data, null));
            Assert.True(parameter.SaveParameter(ParameterKeys.IdModelToLoad, 2));

            Assert.Equal(2, parameter.GetParameter<int>(ParameterKeys.IdModelToLoad));
            Assert.Null(parameter.GetParameter(ParameterKeys.Data));
            Assert.Equal(0, parameter.GetParameter<int>(ParameterKeys.PreviousPage));
        }
    }
}
