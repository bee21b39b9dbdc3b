// Stand-in for Silverlight's System.Windows.Application on Windows Phone 8: it loads XAML from the
// app's embedded resources and hands exceptions that leave the app's code to UnhandledException.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    /// <summary>
    /// Application.cs stub
    /// </summary>
    public class Application
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        private static readonly string[] PresentationNamespaces =
        {
            "System.Windows", "System.Windows.Controls", "System.Windows.Shapes", "System.Windows.Media"
        };

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; } = new SilverlightHost();

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            XElement root = ReadResource(component.GetType().Assembly, path.Substring(path.IndexOf(";component/") + 11));
            Apply(component, component, root);
        }

        /// <summary>
        /// Phone side: runs the app's code; an exception that leaves it goes to UnhandledException, and
        /// when the handler leaves it unhandled it goes on to the caller: the app has closed.
        /// </summary>
        internal static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception exception) when (!exception.Data.Contains(nameof(UnhandledException)))
            {
                exception.Data[nameof(UnhandledException)] = true;
                ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception);
                Current.UnhandledException?.Invoke(Current, e);
                if (!e.Handled)
                {
                    throw;
                }
            }
        }

        internal static XElement ReadResource(Assembly assembly, string path)
        {
            using (Stream stream = assembly.GetManifestResourceStream(path))
            {
                if (stream == null)
                {
                    throw new InvalidOperationException("No XAML was found at the location '" + path + "'.");
                }

                return XDocument.Load(stream).Root;
            }
        }

        private static void Apply(object component, object target, XElement element)
        {
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name != X + "Class"))
            {
                if (attribute.Name.LocalName == "Name")
                {
                    ((FrameworkElement)component).Names[attribute.Value] = target;
                }

                SetMember(component, target, attribute.Name.LocalName, attribute.Value);
            }

            foreach (XElement child in element.Elements())
            {
                Type type = target.GetType();
                string[] parts = child.Name.LocalName.Split('.');
                PropertyInfo property = parts.Length > 1 ? type.GetProperty(parts[1]) : type.GetProperty("Children") ?? type.GetProperty("Content");
                foreach (XElement item in parts.Length > 1 ? child.Elements() : new[] { child })
                {
                    object value = Create(component, item);
                    if (property.GetValue(target) is IList list)
                    {
                        list.Add(value);
                    }
                    else
                    {
                        property.SetValue(target, value);
                    }
                }
            }
        }

        private static object Create(object component, XElement element)
        {
            string xmlns = element.Name.NamespaceName;
            IEnumerable<string> namespaces = xmlns.StartsWith("clr-namespace:")
                ? new[] { xmlns.Substring(14).Split(';')[0] }
                : PresentationNamespaces;
            // An element type that matches no type makes First throw InvalidOperationException in
            // this stub, where Silverlight's XAML parser throws a XamlParseException.
            Type type = namespaces.Select(n => typeof(Application).Assembly.GetType(n + "." + element.Name.LocalName)).First(t => t != null);
            object value = Activator.CreateInstance(type);
            Apply(component, value, element);
            return value;
        }

        private static void SetMember(object component, object target, string name, string value)
        {
            EventInfo eventInfo = target.GetType().GetEvent(name);
            if (eventInfo != null)
            {
                eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, value));
                return;
            }

            PropertyInfo property = target.GetType().GetProperty(name);
            // An attribute naming no writable property is skipped in this stub, while
            // Silverlight's XAML parser throws a XamlParseException for it.
            if (property == null || !property.CanWrite)
            {
                return;
            }

            Type type = property.PropertyType;
            property.SetValue(target, type.IsEnum ? Enum.Parse(type, value)
                : type == typeof(Uri) ? new Uri(value, UriKind.RelativeOrAbsolute)
                : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            this.ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; }

        public bool Handled { get; set; }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}
