/*
 * Drives a bubble level from the accelerometer. Each reading is moved to the UI thread, where it
 * first selects which face of the phone points down and which of two grids is shown. It is then
 * turned into tilt angles that are printed and that move an ellipse by 20 pixels per degree,
 * capped at 320. The sensor is created when the page is navigated to and stopped and disposed when
 * it is left. The calibration buttons store or clear an offset reading whose angle is subtracted
 * from later angles, and that offset is cleared whenever the detected orientation changes.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Devices.Sensors;
using Microsoft.Xna.Framework;
using Microsoft.Phone.Tasks;

namespace SpiritLevel
{
    /// <summary>
    /// 重力传感器方向
    /// </summary>
    public enum AccelerometerOrientation
    {
        /// <summary>
        /// 水平方向
        /// </summary>
        Horizontal,

        /// <summary>
        /// X轴负方向朝下
        /// </summary>
        XNegativeDirection,

        /// <summary>
        /// X轴朝正方向下
        /// </summary>
        XPositiveDirection,

        /// <summary>
        /// Y轴负方向朝下
        /// </summary>
        YNegativeDirection,

        /// <summary>
        /// Y轴正方向朝下
        /// </summary>
        YPositiveDirection
    }

    public partial class MainPage : PhoneApplicationPage
    {
        //重力传感器
        private Accelerometer _accelerometer;
        //变化角度
        private readonly double _changeAngle = 0.9;
        //偏移量,作为校准数据
        private Vector3 _offset = Vector3.Zero;
        //重力传感器方向
        private AccelerometerOrientation _accelerometerOrientation;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 页面被指定为导航的目标框架的当前内容的事件处理程序
        /// </summary>
        /// <param name="e">导航上报文</param>
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            //禁用空闲检测
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;

            // Starts in the flat layout with the vertical grid hidden; ChangeOrientation replaces
            // this as soon as a reading has a component beyond the threshold.
            this._accelerometerOrientation = AccelerometerOrientation.Horizontal;
            this.grid_Vertical.Visibility = Visibility.Collapsed;

            // On a device without an accelerometer this returns early and _accelerometer stays
            // unset, so the bubble never moves.
            this.InitAccelerometer();

            base.OnNavigatedTo(e);
        }
        /// <summary>
        /// 初始化重力传感器
        /// </summary>
        private void InitAccelerometer()
        {
            if (!Accelerometer.IsSupported)
            {
                return;
            }

            this._accelerometer = new Accelerometer();
            // About ten readings per second, each triggering a full orientation check and bubble
            // redraw.
            this._accelerometer.TimeBetweenUpdates = TimeSpan.FromMilliseconds(100);
            this._accelerometer.CurrentValueChanged += _accelerometer_CurrentValueChanged;
            this._accelerometer.Start();
        }

        /// <summary>
        /// 当前值更改时事件
        /// </summary>
        private void _accelerometer_CurrentValueChanged(object sender, SensorReadingEventArgs<AccelerometerReading> e)
        {
            // Readings are raised off the UI thread, so the work is queued to the dispatcher
            // before any element is touched; orientation is updated before the bubble so SetBall
            // uses the layout chosen for this same reading.
            this.Dispatcher.BeginInvoke(() =>
            {
                this.ChangeOrientation(e.SensorReading.Acceleration);
                this.SetBall(e.SensorReading.Acceleration);
            });
        }

        /// <summary>
        /// 改变坐标系
        /// </summary>
        /// <param name="value"></param>
        private void ChangeOrientation(Vector3 value)
        {
            // Kept so that a change of orientation can clear the calibration offset at the end.
            var old = this._accelerometerOrientation;

            // Components are compared with _changeAngle (0.9) in the reading's units. Z is tested
            // first, so lying flat wins over any edge, then X before Y. If no component reaches
            // 0.9 in magnitude, e.g. (0.6, 0.6, 0.5), nothing matches and the previous orientation
            // and layout are kept.
            if (Math.Abs(value.Z) >= this._changeAngle)
            {
                this._accelerometerOrientation = AccelerometerOrientation.Horizontal;
                this.grid_Horizontal.Visibility = Visibility.Visible;
                this.grid_Vertical.Visibility = Visibility.Collapsed;
            }
            else if (value.X >= this._changeAngle)
            {
                this._accelerometerOrientation = AccelerometerOrientation.XPositiveDirection;
                this.grid_Horizontal.Visibility = Visibility.Collapsed;
                this.grid_Vertical.Visibility = Visibility.Visible;
                // The rotation turns the vertical grid for the edge facing down: -90, 90, 180 and
                // 0 for X positive, X negative, Y positive and Y negative.
                this.compositeTransform_Vertical.Rotation = -90;
            }
            else if (value.X <= -this._changeAngle)
            {
                this._accelerometerOrientation = AccelerometerOrientation.XNegativeDirection;
                this.grid_Horizontal.Visibility = Visibility.Collapsed;
                this.grid_Vertical.Visibility = Visibility.Visible;
                this.compositeTransform_Vertical.Rotation = 90;
            }
            else if (value.Y >= this._changeAngle)
            {
                this._accelerometerOrientation = AccelerometerOrientation.YPositiveDirection;
                this.grid_Horizontal.Visibility = Visibility.Collapsed;
                this.grid_Vertical.Visibility = Visibility.Visible;
                this.compositeTransform_Vertical.Rotation = 180;
            }
            else if (value.Y <= -this._changeAngle)
            {
                this._accelerometerOrientation = AccelerometerOrientation.YNegativeDirection;
                this.grid_Horizontal.Visibility = Visibility.Collapsed;
                this.grid_Vertical.Visibility = Visibility.Visible;
                this.compositeTransform_Vertical.Rotation = 0;
            }

            // The offset is a raw reading whose angle is computed from the axes of the current
            // orientation, so after a switch it no longer applies and is cleared.
            if (old != this._accelerometerOrientation)
            {
                this._offset = Vector3.Zero;
            }
        }

        /// <summary>
        /// 设置气泡
        /// </summary>
        /// <param name="value"></param>
        private void SetBall(Vector3 value)
        {
            // Each handler reads different axes of the same reading, chosen by the orientation
            // ChangeOrientation just set.
            switch (this._accelerometerOrientation)
            {
                case AccelerometerOrientation.Horizontal:
                    this.SetHorizontalDirectionBall(value);
                    break;
                case AccelerometerOrientation.XNegativeDirection:
                    this.SetXNegativeDirectionBall(value);
                    break;
                case AccelerometerOrientation.XPositiveDirection:
                    this.SetXPositiveDirectionBall(value);
                    break;
                case AccelerometerOrientation.YNegativeDirection:
                    this.SetYNegativeDirectionBall(value);
                    break;
                case AccelerometerOrientation.YPositiveDirection:
                    this.SetYPositiveDirectionBall(value);
                    break;
            }
        }

        /// <summary>
        /// 设置横向的气泡
        /// </summary>
        /// <param name="value"></param>
        private void SetHorizontalDirectionBall(Vector3 value)
        {
            // Z is the divisor below, so a zero Z reading is skipped and the bubble stays where it
            // was.
            if (value.Z == 0)
            {
                return;
            }

            double offsetAngleX = 0;
            double offsetAngleY = 0;

            // Without calibration (offset zero) both offset angles stay 0; otherwise the stored
            // reading's tilt is subtracted so the calibrated pose reads 0.0°.
            if (this._offset.Z != 0)
            {
                offsetAngleX = Math.Atan(this._offset.X / this._offset.Z) * 180 / Math.PI;
                offsetAngleY = Math.Atan(this._offset.Y / this._offset.Z) * 180 / Math.PI;
            }

            // Tilt per axis in degrees. Example: (0.1, 0, -1) gives atan(-0.1), about -5.7°, for X
            // and 0.0° for Y.
            double angleX = (Math.Atan(value.X / value.Z) * 180 / Math.PI) - offsetAngleX;
            double angleY = (Math.Atan(value.Y / value.Z) * 180 / Math.PI) - offsetAngleY;
            this.textBlock_Horizontal_Angle.Text = string.Format("{0:0.0}°  {1:0.0}°", angleX, angleY);
            // 20 pixels per degree: -5.7° becomes about -114 pixels.
            double a = angleX * 20;
            double b = angleY * 20;

            Vector2 v = new Vector2((float)(a), (float)(b));
            float len = v.Length();
            // A zero vector is left as it is, so a level phone keeps the bubble at (0, 0).
            if (len > 0)
            {
                v.Normalize();
            }

            //320是像素最大差值
            if (len > 320)
            {
                len = 320;
            }

            // Capping the length rather than each component keeps the direction: angles 20° and
            // 15° give (400, 300), length 500, scaled to (256, 192).
            v = v * len;

            // The top margin takes -Y because screen coordinates grow downward, so a positive Y
            // tilt moves the bubble up.
            this.ellipse_Horizontal_Ball.Margin = new Thickness(v.X, -v.Y, 0, 0);
        }

        /// <summary>
        /// X轴负方向朝下的竖直气泡
        /// </summary>
        /// <param name="value"></param>
        private void SetXNegativeDirectionBall(Vector3 value)
        {
            // X points down in this orientation and is the divisor below, so a zero X reading is
            // skipped.
            if (value.X == 0)
            {
                return;
            }

            double offsetAngle = 0;

            if (this._offset.X != 0)
            {
                offsetAngle = Math.Atan(this._offset.Y / this._offset.X) * 180 / Math.PI;
            }
            // Angle of Y against X in degrees, minus the calibrated angle; e.g. (-1, 0.1, 0) gives
            // atan(-0.1), about -5.7°.
            double angle = (Math.Atan(value.Y / value.X) * 180 / Math.PI) - offsetAngle;
            this.textBlock_Vertical_Angle.Text = string.Format("{0:0.0}°", angle);
            double a = angle * 20;

            // At 20 pixels per degree the ±320 clamp is reached at ±16°.
            if (a > 320)
            {
                a = 320;
            }
            else if (a < -320)
            {
                a = -320;
            }

            // The margin is -a in both X orientations and +a in both Y orientations; together with
            // the grid rotation this sets which way the bubble moves.
            this.ellipse_Vertical_Ball.Margin = new Thickness(-a, 0, 0, 0);
        }

        /// <summary>
        /// X轴正方向朝下的竖直气泡
        /// </summary>
        /// <param name="value"></param>
        private void SetXPositiveDirectionBall(Vector3 value)
        {
            // Same computation as the X negative case; only the grid rotation set in
            // ChangeOrientation differs.
            if (value.X == 0)
            {
                return;
            }
            double offsetAngle = 0;

            if (this._offset.X != 0)
            {
                offsetAngle = Math.Atan(this._offset.Y / this._offset.X) * 180 / Math.PI;
            }

            double angle = (Math.Atan(value.Y / value.X) * 180 / Math.PI) - offsetAngle;
            this.textBlock_Vertical_Angle.Text = string.Format("{0:0.0}°", angle);
            double a = angle * 20;

            if (a > 320)
            {
                a = 320;
            }
            else if (a < -320)
            {
                a = -320;
            }

            this.ellipse_Vertical_Ball.Margin = new Thickness(-a, 0, 0, 0);
        }

        /// <summary>
        /// Y轴负方向朝下的竖直气泡
        /// </summary>
        /// <param name="value"></param>
        private void SetYNegativeDirectionBall(Vector3 value)
        {
            // Y points down here, so the angle is X over Y, the reverse of the X cases, and a zero
            // Y reading is skipped.
            if (value.Y == 0)
            {
                return;
            }

            double offsetAngle = 0;

            if (this._offset.Y != 0)
            {
                offsetAngle = Math.Atan(this._offset.X / this._offset.Y) * 180 / Math.PI;
            }
            double angle = (Math.Atan(value.X / value.Y) * 180 / Math.PI) - offsetAngle;
            this.textBlock_Vertical_Angle.Text = string.Format("{0:0.0}°", angle);
            double a = angle * 20;

            if (a > 320)
            {
                a = 320;
            }
            else if (a < -320)
            {
                a = -320;
            }

            this.ellipse_Vertical_Ball.Margin = new Thickness(a, 0, 0, 0);
        }

        /// <summary>
        /// Y轴正方向朝下的竖直气泡
        /// </summary>
        /// <param name="value"></param>
        private void SetYPositiveDirectionBall(Vector3 value)
        {
            // Same computation as the Y negative case; only the grid rotation differs.
            if (value.Y == 0)
            {
                return;
            }

            double offsetAngle = 0;

            if (this._offset.Y != 0)
            {
                offsetAngle = Math.Atan(this._offset.X / this._offset.Y) * 180 / Math.PI;
            }
            double angle = (Math.Atan(value.X / value.Y) * 180 / Math.PI) - offsetAngle;
            this.textBlock_Vertical_Angle.Text = string.Format("{0:0.0}°", angle);
            double a = angle * 20;

            if (a > 320)
            {
                a = 320;
            }
            else if (a < -320)
            {
                a = -320;
            }

            this.ellipse_Vertical_Ball.Margin = new Thickness(a, 0, 0, 0);
        }

        /// <summary>
        /// 当导航超出此页面时发生的事件处理程序。
        /// </summary>
        /// <param name="e">导航上报文</param>
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            //开启空闲检测
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;

            // Stops readings while the page is not shown; a new sensor instance is created on the
            // next navigation to the page.
            this.DeinitAccelerometer();

            base.OnNavigatedFrom(e);
        }

        /// <summary>
        /// 销毁重力传感器
        /// </summary>
        private void DeinitAccelerometer()
        {
            if (!Accelerometer.IsSupported)
            {
                return;
            }

            if (this._accelerometer != null)
            {
                // The handler is removed before Stop and Dispose so no further readings reach the
                // page.
                this._accelerometer.CurrentValueChanged -= _accelerometer_CurrentValueChanged;
                this._accelerometer.Stop();
                this._accelerometer.Dispose();
            }
        }

        /// <summary>
        /// 校准
        /// </summary>
        private void applicationBarIconButton_Calibrate_Click(object sender, EventArgs e)
        {
            if (!Accelerometer.IsSupported)
            {
                return;
            }

            if (this._accelerometer != null)
            {
                // Stores the raw current reading; the bubble handlers turn it into offset angles
                // for whichever axes the current orientation uses.
                this._offset = this._accelerometer.CurrentValue.Acceleration;
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void applicationBarIconButton_Reset_Click(object sender, EventArgs e)
        {
            // With a zero offset every offset angle is 0 again.
            this._offset = Vector3.Zero;
        }

        /// <summary>
        /// 应用评测
        /// </summary>
        private void applicationBarMenuItem_Review_Click(object sender, EventArgs e)
        {
            MarketplaceReviewTask task = new MarketplaceReviewTask();
            task.Show();
        }

        /// <summary>
        /// 更多应用
        /// </summary>
        private async void applicationBarMenuItem_MoreApp_Click(object sender, EventArgs e)
        {
            await Windows.System.Launcher.LaunchUriAsync(new Uri("zune:search?publisher=ExamplePublisher&contenttype=app"));
        }

        /// <summary>
        /// 关于
        /// </summary>
        private void applicationBarMenuItem_About_Click(object sender, EventArgs e)
        {
            // AboutPage fills in its texts when it loads.
            this.NavigationService.Navigate(new Uri("/Pages/AboutPage.xaml", UriKind.Relative));
        }

        /// <summary>
        /// 返回键
        /// </summary>
        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling stops the default back navigation. The ExitException is then not marked
            // handled by App's handler, which shows a message box for every other exception type,
            // so the application ends.
            e.Cancel = true;
            throw new ExitException();
        }
    }
}
