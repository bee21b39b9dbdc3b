// Stand-in for Silverlight's System.Windows elements on Windows Phone 8: they hold their values and
// render nothing; MessageBox writes one line to standard output.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyObject
    {
        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public Transform RenderTransform { get; set; }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public event RoutedEventHandler Loaded;

        public string Name { get; set; }

        public Thickness Margin { get; set; }

        public object FindName(string name)
        {
            return this.Names.TryGetValue(name, out object value) ? value : null;
        }

        internal void RaiseLoaded()
        {
            this.Loaded?.Invoke(this, new RoutedEventArgs());
        }
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public struct Thickness
    {
        /// <summary>
        /// Right and bottom are dropped in this stub; Silverlight's Thickness keeps all four sides.
        /// </summary>
        public Thickness(double left, double top, double right, double bottom)
        {
            this.Left = left;
            this.Top = top;
        }

        public double Left { get; }

        public double Top { get; }
    }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("MessageBox [" + caption + "] " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        /// <summary>
        /// Runs the action now: the stand-in has one thread.
        /// </summary>
        public void BeginInvoke(Action a)
        {
            a();
        }
    }
}

namespace System.Windows.Controls
{
    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }
}

namespace System.Windows.Shapes
{
    public class Ellipse : FrameworkElement
    {
    }
}

namespace System.Windows.Media
{
    public class Transform : DependencyObject
    {
    }

    public class CompositeTransform : Transform
    {
        public double Rotation { get; set; }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame _frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame)
        {
            this._frame = frame;
        }

        public bool Navigate(Uri source)
        {
            return this._frame.Navigate(source);
        }
    }

    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        public NavigationFailedEventArgs(Exception exception)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
