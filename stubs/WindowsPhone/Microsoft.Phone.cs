// Stand-in for the Windows Phone 8 SDK's Microsoft.Phone assemblies and for the phone that drives
// them: frame navigation by URI, the app bar, the Back key and the Store's review task.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : UIElement
    {
        private readonly Stack<PhoneApplicationPage> _backStack = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public object Content { get; private set; }

        /// <summary>
        /// Creates the x:Class of the XAML at the URI and shows it; a failure goes to NavigationFailed.
        /// </summary>
        public bool Navigate(Uri source)
        {
            Application.Run(() =>
            {
                PhoneApplicationPage page;
                try
                {
                    Assembly assembly = Application.Current.GetType().Assembly;
                    XElement root = Application.ReadResource(assembly, source.OriginalString.TrimStart('/'));
                    page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType(root.Attribute(Application.X + "Class").Value));
                }
                catch (Exception exception)
                {
                    NavigationFailedEventArgs e = new NavigationFailedEventArgs(exception);
                    this.NavigationFailed?.Invoke(this, e);
                    if (e.Handled)
                    {
                        return;
                    }

                    throw;
                }

                if (this.Content != null)
                {
                    this._backStack.Push((PhoneApplicationPage)this.Content);
                }

                this.Show(page);
            });
            // Always true here, and the new page is already shown when it returns; on a phone
            // Navigate only starts a navigation that completes asynchronously.
            return true;
        }

        public void GoBack()
        {
            Application.Run(() => this.Show(this._backStack.Pop()));
        }

        /// <summary>
        /// Phone side: navigates to the start page that the app's manifest names.
        /// </summary>
        public void NavigateToStartPage()
        {
            XElement manifest = Application.ReadResource(Application.Current.GetType().Assembly, "Properties/WMAppManifest.xml");
            this.Navigate(new Uri("/" + manifest.Descendants("DefaultTask").First().Attribute("NavigationPage").Value, UriKind.Relative));
        }

        /// <summary>
        /// Phone side: the hardware Back key. False when there is nothing to go back to: the app has closed.
        /// </summary>
        public bool PressBackKey()
        {
            CancelEventArgs e = new CancelEventArgs();
            Application.Run(() => ((PhoneApplicationPage)this.Content).OnBackKeyPress(e));
            if (e.Cancel)
            {
                return true;
            }

            if (this._backStack.Count == 0)
            {
                return false;
            }

            this.GoBack();
            return true;
        }

        private void Show(PhoneApplicationPage page)
        {
            NavigationEventArgs e = new NavigationEventArgs();
            (this.Content as PhoneApplicationPage)?.OnNavigatedFrom(e);
            this.Content = page;
            page.NavigationService = new NavigationService(this);
            this.Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
            page.RaiseLoaded();
        }
    }

    public class TransitionFrame : PhoneApplicationFrame
    {
    }

    public class PhoneApplicationPage : FrameworkElement
    {
        public UIElement Content { get; set; }

        public NavigationService NavigationService { get; internal set; }

        public ApplicationBar ApplicationBar { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }

        /// <summary>
        /// Nothing in this stub raises Launching, Activated, Deactivated or Closing; on a phone the
        /// system raises them as the app starts, resumes, leaves the foreground and closes.
        /// </summary>
        public event EventHandler<LaunchingEventArgs> Launching;

        public event EventHandler<ActivatedEventArgs> Activated;

        public event EventHandler<DeactivatedEventArgs> Deactivated;

        public event EventHandler<ClosingEventArgs> Closing;

        public IdleDetectionMode UserIdleDetectionMode { get; set; }
    }

    public enum IdleDetectionMode
    {
        Enabled,
        Disabled
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ApplicationBar
    {
        public List<ApplicationBarMenuItem> Buttons { get; } = new List<ApplicationBarMenuItem>();

        public List<ApplicationBarMenuItem> MenuItems { get; } = new List<ApplicationBarMenuItem>();

        /// <summary>
        /// Phone side: taps the button or menu item with that text. False when there is none.
        /// </summary>
        public bool Tap(string text)
        {
            ApplicationBarMenuItem item = this.Buttons.Concat(this.MenuItems).FirstOrDefault(i => i.Text == text);
            if (item != null)
            {
                Application.Run(item.RaiseClick);
            }

            return item != null;
        }
    }

    public class ApplicationBarMenuItem
    {
        public event EventHandler Click;

        public string Text { get; set; }

        internal void RaiseClick()
        {
            this.Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ApplicationBarIconButton : ApplicationBarMenuItem
    {
        public Uri IconUri { get; set; }
    }
}

namespace Microsoft.Phone.Tasks
{
    public class MarketplaceReviewTask
    {
        public void Show()
        {
            // Only writes a line in this stub; on a phone Show opens the Store's review page for
            // the app.
            Console.WriteLine("Store: the review page of " + Application.Current.GetType().Assembly.GetName().Name + " opens");
        }
    }
}
