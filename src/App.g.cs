// 由 App.xaml 生成（Windows Phone SDK 的标记编译器生成的部分）
using System;
using System.Windows;

namespace SpiritLevel
{
    public partial class App : Application
    {
        private bool _contentLoaded;

        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            Application.LoadComponent(this, new Uri("/SpiritLevel;component/App.xaml", UriKind.Relative));
        }
    }
}
