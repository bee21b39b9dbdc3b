/*
 * Taps application bar items by their Chinese text and checks what the stubs record. These are the
 * Store review line, the launcher URI, the About page's texts, the Back key's return or exit, and
 * the error box for a failed navigation.
 */
using System;
using System.Windows.Controls;
using Microsoft.Phone.Shell;
using Xunit;

namespace SpiritLevel.Tests
{
    public class MenuTest : AppTest
    {
        [Fact]
        public void ReviewShowsStoreReviewPage()
        {
            this.Page.ApplicationBar.Tap("应用评测");
            Assert.Contains("review page of SpiritLevel", this.Output.ToString());
        }

        [Fact]
        public void MoreAppsLaunchesPublisherSearch()
        {
            this.Page.ApplicationBar.Tap("更多应用");
            Assert.Contains("zune:search?publisher=ExamplePublisher&contenttype=app", this.Output.ToString());
        }

        [Fact]
        public void AboutShowsProductAndBackStartsLevelAgain()
        {
            MainPage main = (MainPage)this.Page;
            this.Page.ApplicationBar.Tap("关于");
            Assert.IsType<AboutPage>(this.Page);
            Assert.Equal("水平仪", this.Find<TextBlock>("textBlock_ProductName").Text);
            Assert.Equal("1.0.0.0", this.Find<TextBlock>("textBlock_ProductVersion").Text);
            Assert.Equal("ExamplePublisher", this.Find<TextBlock>("textBlock_CompanyName").Text);
            Assert.Equal(IdleDetectionMode.Enabled, PhoneApplicationService.Current.UserIdleDetectionMode);
            // While About is shown, a reading leaves the hidden main page's angle text null; after
            // Back the same page updates again.
            this.Tilt(0.1f, 0.2f, -0.97f);
            Assert.Null(((TextBlock)main.FindName("textBlock_Horizontal_Angle")).Text);

            Assert.True(this.App.RootFrame.PressBackKey());
            Assert.Same(main, this.Page);
            Assert.Equal(IdleDetectionMode.Disabled, PhoneApplicationService.Current.UserIdleDetectionMode);
            this.Tilt(0.1f, 0.2f, -0.97f);
            Assert.Equal("-5.9°  -11.7°", this.Find<TextBlock>("textBlock_Horizontal_Angle").Text);
        }

        [Fact]
        public void BackOnMainPageClosesAppWithoutMessage()
        {
            // An ExitException escaping PressBackKey means App's UnhandledException handler left
            // it unhandled, and no error box was written for it.
            Assert.Throws<ExitException>(() => this.App.RootFrame.PressBackKey());
            Assert.DoesNotContain("错误", this.Output.ToString());
        }

        [Fact]
        public void OtherExceptionShowsErrorBoxAndAppGoesOn()
        {
            // The missing resource fails before the back stack or Content change, so MainPage
            // stays shown after the error box.
            this.App.RootFrame.Navigate(new Uri("/Pages/Missing.xaml", UriKind.Relative));
            Assert.Contains("MessageBox [错误] No XAML was found", this.Output.ToString());
            Assert.IsType<MainPage>(this.Page);
        }
    }
}
