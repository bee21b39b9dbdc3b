/*
 * Feeds readings in g through Tilt and checks the main page after each: which grid shows, the
 * angle text and the bubble margin. In these cases a large Z drives the horizontal level, and a
 * large X or Y drives the vertical one, turned by a multiple of 90°.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Xunit;

namespace SpiritLevel.Tests
{
    public class LevelTest : AppTest
    {
        [Fact]
        public void HorizontalLevelShowsAnglesAndClampsBubble()
        {
            this.Tilt(0.1f, 0.2f, -0.97f);
            this.AssertHorizontal("-5.9°  -11.7°", -117.7, 233.0);

            // 226.3 on both axes puts the bubble 320 from the centre along the diagonal (226.3 ×
            // √2 ≈ 320.0), the clamped position this case checks.
            this.Tilt(0.5f, 0.5f, -0.7f);
            this.AssertHorizontal("-35.5°  -35.5°", -226.3, 226.3);

            // Z 为 0 的读数被跳过
            this.Tilt(0, 0, 0);
            this.AssertHorizontal("-35.5°  -35.5°", -226.3, 226.3);

            // 完全水平时气泡在中心
            this.Tilt(0, 0, -1);
            this.AssertBubble("ellipse_Horizontal_Ball", 0, 0);
        }

        [Fact]
        public void VerticalLevelRotatesForEachEdge()
        {
            // One axis is at ±0.95 and the other at 0.1, so the angle is atan(0.1 / 0.95) ≈ 6.0°;
            // its sign, the bubble's side and the rotation follow the large axis and its sign.
            this.Tilt(0.95f, 0.1f, 0.2f);
            this.AssertVertical(-90, "6.0°", -120.2);
            this.Tilt(-0.95f, 0.1f, 0.2f);
            this.AssertVertical(90, "-6.0°", 120.2);
            this.Tilt(0.1f, 0.95f, 0.2f);
            this.AssertVertical(180, "6.0°", 120.2);
            this.Tilt(0.1f, -0.95f, 0.2f);
            this.AssertVertical(0, "-6.0°", -120.2);
        }

        /// <summary>
        /// Calibrated angles are the angles shown after reset minus those at calibration: -11.65 -
        /// (-5.89) ≈ -5.8° and 5.89 - (-11.65) ≈ 17.5°.
        /// </summary>
        [Fact]
        public void CalibrateMakesAnglesRelativeAndResetDropsOffset()
        {
            this.Tilt(0.1f, 0.2f, -0.97f);
            this.Page.ApplicationBar.Tap("校准");
            this.Tilt(0.2f, -0.1f, -0.97f);
            this.AssertHorizontal("-5.8°  17.5°", -99.9, -304.0);

            this.Page.ApplicationBar.Tap("重置");
            this.Tilt(0.2f, -0.1f, -0.97f);
            this.AssertHorizontal("-11.7°  5.9°", -233.0, -117.7);
        }

        /// <summary>
        /// Calibrating on a flat reading does not carry into the vertical level: the upright
        /// reading gives -90°, 6.0° and -120.2, as without calibration.
        /// </summary>
        [Fact]
        public void ChangeOfOrientationDropsOffset()
        {
            this.Tilt(0.1f, 0.2f, -0.97f);
            this.Page.ApplicationBar.Tap("校准");
            this.Tilt(0.95f, 0.1f, 0.2f);
            this.AssertVertical(-90, "6.0°", -120.2);
        }

        private void AssertHorizontal(string angle, double left, double top)
        {
            Assert.Equal(Visibility.Visible, this.Find<Grid>("grid_Horizontal").Visibility);
            Assert.Equal(Visibility.Collapsed, this.Find<Grid>("grid_Vertical").Visibility);
            Assert.Equal(angle, this.Find<TextBlock>("textBlock_Horizontal_Angle").Text);
            this.AssertBubble("ellipse_Horizontal_Ball", left, top);
        }

        private void AssertVertical(double rotation, string angle, double left)
        {
            Assert.Equal(Visibility.Collapsed, this.Find<Grid>("grid_Horizontal").Visibility);
            Assert.Equal(Visibility.Visible, this.Find<Grid>("grid_Vertical").Visibility);
            Assert.Equal(rotation, this.Find<CompositeTransform>("compositeTransform_Vertical").Rotation);
            Assert.Equal(angle, this.Find<TextBlock>("textBlock_Vertical_Angle").Text);
            this.AssertBubble("ellipse_Vertical_Ball", left, 0);
        }

        private void AssertBubble(string name, double left, double top)
        {
            Thickness margin = this.Find<FrameworkElement>(name).Margin;
            Assert.Equal(left, margin.Left, 1);
            Assert.Equal(top, margin.Top, 1);
        }
    }
}
