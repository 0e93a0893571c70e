using System.Runtime.CompilerServices;
using com.dranelio.oxygen.viewmodel;
using Xunit;

namespace Enterprise.Tests.Part018
{
    public class ViewModelLocatorTests
    {
        // App.xaml builds the locator first; its static constructor registers every view model
        // with the container, and a view model the container cannot build a plan for stops the start.
        [Fact]
        public void Registers_the_view_models_of_the_program()
        {
            RuntimeHelpers.RunClassConstructor(typeof(ViewModelLocator).TypeHandle);
        }
    }
}
