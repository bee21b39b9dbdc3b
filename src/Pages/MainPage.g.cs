// 标记编译器由 Pages/MainPage.xaml 生成
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Phone.Controls;

namespace SpiritLevel
{
    public partial class MainPage : PhoneApplicationPage
    {
        internal Grid grid_Horizontal;
        internal Ellipse ellipse_Horizontal_Ball;
        internal TextBlock textBlock_Horizontal_Angle;
        internal Grid grid_Vertical;
        internal CompositeTransform compositeTransform_Vertical;
        internal Ellipse ellipse_Vertical_Ball;
        internal TextBlock textBlock_Vertical_Angle;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SpiritLevel;component/Pages/MainPage.xaml", UriKind.Relative));
            this.grid_Horizontal = ((Grid)(this.FindName("grid_Horizontal")));
            this.ellipse_Horizontal_Ball = ((Ellipse)(this.FindName("ellipse_Horizontal_Ball")));
            this.textBlock_Horizontal_Angle = ((TextBlock)(this.FindName("textBlock_Horizontal_Angle")));
            this.grid_Vertical = ((Grid)(this.FindName("grid_Vertical")));
            this.compositeTransform_Vertical = ((CompositeTransform)(this.FindName("compositeTransform_Vertical")));
            this.ellipse_Vertical_Ball = ((Ellipse)(this.FindName("ellipse_Vertical_Ball")));
            this.textBlock_Vertical_Angle = ((TextBlock)(this.FindName("textBlock_Vertical_Angle")));
        }
    }
}
