// 标记编译器由 App.xaml 生成
using System;
using System.Windows;

namespace SpiritLevel
{
    public partial class App : Application
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SpiritLevel;component/App.xaml", UriKind.Relative));
        }
    }
}
