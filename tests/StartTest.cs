/*
 * Checks the app right after start: the root frame is the RootVisual and shows MainPage with the
 * horizontal level, and idle detection is off. One reading then already updates the angle text, so
 * the accelerometer runs from start.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Xunit;

namespace SpiritLevel.Tests
{
    public class StartTest : AppTest
    {
        [Fact]
        public void StartShowsMainPageWithHorizontalLevelAndReadsAccelerometer()
        {
            Assert.Same(this.App.RootFrame, this.App.RootVisual);
            Assert.IsType<MainPage>(this.Page);
            Assert.Equal(Visibility.Visible, this.Find<Grid>("grid_Horizontal").Visibility);
            Assert.Equal(Visibility.Collapsed, this.Find<Grid>("grid_Vertical").Visibility);
            Assert.Equal(IdleDetectionMode.Disabled, PhoneApplicationService.Current.UserIdleDetectionMode);

            this.Tilt(0.1f, 0.2f, -0.97f);

            Assert.Equal("-5.9°  -11.7°", this.Find<TextBlock>("textBlock_Horizontal_Angle").Text);
        }
    }
}
