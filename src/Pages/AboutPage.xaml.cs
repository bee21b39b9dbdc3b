/*
 * Fills the about page's three text blocks with the product name, version and company, read from
 * the running assembly through ProductUtility once the page has loaded.
 */
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Controls;

namespace SpiritLevel
{
    /// <summary>
    /// AboutPage.xaml 的交互逻辑
    /// </summary>
    public partial class AboutPage : PhoneApplicationPage
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AboutPage()
        {
            InitializeComponent();
            this.Loaded += AboutPage_Loaded;
        }

        /// <summary>
        /// 页面Loaded时
        /// </summary>
        private void AboutPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.InitData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Each value comes from the assembly's metadata, so changing the assembly attributes
            // changes what this page shows.
            this.textBlock_ProductName.Text = ProductUtility.GetProductName();
            this.textBlock_ProductVersion.Text = ProductUtility.GetProductVersion();
            this.textBlock_CompanyName.Text = ProductUtility.GetCompanyName();
        }
    }
}
