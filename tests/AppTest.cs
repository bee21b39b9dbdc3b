/*
 * Gives each test a freshly started App and helpers that act on the page the root frame shows at
 * that moment: Find reads a named element there, and Tilt sends one reading to every started
 * accelerometer.
 */
using System;
using System.IO;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpiritLevel.Tests
{
    /// <summary>
    /// 像手机一样启动 App：创建 App，导航到清单中的起始页面，并记录标准输出
    /// </summary>
    public abstract class AppTest
    {
        protected AppTest()
        {
            // Redirected before new App so start-up output is caught; being process-wide, it is
            // why tests don't run in parallel.
            Console.SetOut(this.Output);
            this.App = new App();
            this.App.RootFrame.NavigateToStartPage();
        }

        protected StringWriter Output { get; } = new StringWriter();

        protected App App { get; }

        protected PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)this.App.RootFrame.Content; }
        }

        protected T Find<T>(string name)
        {
            return (T)this.Page.FindName(name);
        }

        protected void Tilt(float x, float y, float z)
        {
            Accelerometer.Report(new Vector3(x, y, z));
        }
    }
}
