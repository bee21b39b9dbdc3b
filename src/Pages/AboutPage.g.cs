// 标记编译器由 Pages/AboutPage.xaml 生成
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

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SpiritLevel;component/Pages/AboutPage.xaml", UriKind.Relative));
            this.textBlock_ProductName = ((TextBlock)(this.FindName("textBlock_ProductName")));
            this.textBlock_ProductVersion = ((TextBlock)(this.FindName("textBlock_ProductVersion")));
            this.textBlock_CompanyName = ((TextBlock)(this.FindName("textBlock_CompanyName")));
        }
    }
}
