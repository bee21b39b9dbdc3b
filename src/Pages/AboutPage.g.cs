// 由 Pages/AboutPage.xaml 生成（Windows Phone SDK 的标记编译器生成的部分）
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace SpiritLevel
{
    public partial class AboutPage : PhoneApplicationPage
    {
        internal TextBlock textBlock_ProductName;
        internal TextBlock textBlock_ProductVersion;
        internal TextBlock textBlock_CompanyName;
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/SpiritLevel;component/Pages/AboutPage.xaml", UriKind.Relative));
            this.textBlock_ProductName = ((TextBlock)(this.FindName("textBlock_ProductName")));
            this.textBlock_ProductVersion = ((TextBlock)(this.FindName("textBlock_ProductVersion")));
            this.textBlock_CompanyName = ((TextBlock)(this.FindName("textBlock_CompanyName")));
        }
    }
}
