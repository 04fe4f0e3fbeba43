/*
 * Starts the application against a fresh UIControlledApplication and checks its ribbon: nine push
 * buttons across all panels. Each button must name a class in the add-in assembly that implements
 * IExternalCommand and must carry a large image. A successful shutdown follows.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using Xunit;

namespace QuavoRia.Tests
{
    public class StartupTests
    {
        [Fact]
        public void OnStartupPutsOneButtonPerCommand()
        {
            var ribbon = new UIControlledApplication(new Autodesk.Revit.ApplicationServices.Application());
            var application = new CALDEZAApplication();

            Assert.Equal(Result.Succeeded, application.OnStartup(ribbon));

            var buttons = ribbon.Panels.SelectMany(p => p.Items).OfType<PushButton>().ToList();
            Assert.Equal(9, buttons.Count);
            foreach (PushButton button in buttons)
            {
                // GetType gives null for an unknown class name and IsAssignableFrom then returns
                // false, so the failure message shows the button's class name.
                Type command = typeof(CALDEZAApplication).Assembly.GetType(button.ClassName);
                Assert.True(typeof(IExternalCommand).IsAssignableFrom(command), button.ClassName);
                Assert.NotNull(button.LargeImage.Image);
            }
            Assert.Equal(Result.Succeeded, application.OnShutdown(ribbon));
        }
    }
}
