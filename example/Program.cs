// 扮演手机：创建 App，显示清单中的起始页面，然后逐行读取命令 tilt X Y Z、tap TEXT、back
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Devices.Sensors;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;

namespace SpiritLevel.Example
{
    public static class Program
    {
        public static void Main()
        {
            App app = new App();
            try
            {
                app.RootFrame.NavigateToStartPage();
                Show(app);
                // Commands are read until input ends, when ReadLine gives null.
                for (string line; (line = Console.ReadLine()) != null;)
                {
                    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // RemoveEmptyEntries plus a single-space join means "tap   About" still looks
                    // for "About".
                    string text = string.Join(" ", words.Skip(1));
                    // Each argument is parsed with the invariant culture, so "0.5" reads the same
                    // on any machine. A word that is not a number becomes NaN, which the tilt
                    // check rejects.
                    float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
                    // tilt needs exactly three numbers. "tilt 0 0" or "tilt 0 x 1" falls through
                    // to "Cannot read".
                    if (line.StartsWith("tilt ") && numbers.Length == 3 && !numbers.Any(float.IsNaN))
                    {
                        Accelerometer.Report(new Vector3(numbers[0], numbers[1], numbers[2]));
                    }
                    else if (line.StartsWith("tap ") && text != "")
                    {
                        // A page without an ApplicationBar gives null, which is not true, so it is
                        // reported as no button.
                        if (((PhoneApplicationPage)app.RootFrame.Content).ApplicationBar?.Tap(text) != true)
                        {
                            Console.WriteLine("No button or menu item: " + text);
                        }
                    }
                    else if (line.Trim() == "back")
                    {
                        // False means there was nothing left to go back to.
                        if (!app.RootFrame.PressBackKey())
                        {
                            Console.WriteLine("The app has closed.");
                            return;
                        }
                    }
                    else
                    {
                        Console.WriteLine("Cannot read: " + line);
                        // Skips Show, so an unreadable line prints no screen.
                        continue;
                    }

                    Show(app);
                }
            }
            catch (Exception exception)
            {
                // 应用没有处理的异常：应用已关闭
                Console.WriteLine("The app has closed: " + exception.GetType().Name);
            }
        }

        private static void Show(App app)
        {
            PhoneApplicationPage page = (PhoneApplicationPage)app.RootFrame.Content;
            Console.WriteLine("[" + page.GetType().Name + "]");
            Show(page.Content);
        }

        private static void Show(UIElement element)
        {
            // A collapsed element hides its children too, so only the grid in use is printed.
            if (element.Visibility == Visibility.Collapsed)
            {
                return;
            }

            if (element.RenderTransform is CompositeTransform transform)
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  Rotation: {0:0.0}", transform.Rotation));
            }

            switch (element)
            {
                case TextBlock textBlock:
                    Console.WriteLine("  " + textBlock.Text);
                    break;
                case Ellipse ellipse:
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  Bubble: {0:0.0}, {1:0.0}", ellipse.Margin.Left, ellipse.Margin.Top));
                    break;
                case Panel panel:
                    panel.Children.ForEach(Show);
                    break;
            }
        }
    }
}
