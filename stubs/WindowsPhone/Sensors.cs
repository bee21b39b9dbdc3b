// Stand-in for the Windows Phone 8 accelerometer (Microsoft.Devices.Sensors) and the launcher
// (Windows.System): the phone's readings come from Accelerometer.Report, and the launcher writes the
// URI it would open to standard output.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Xna.Framework;

namespace Microsoft.Devices.Sensors
{
    public sealed class Accelerometer : IDisposable
    {
        private static readonly List<Accelerometer> Started = new List<Accelerometer>();

        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

        public static bool IsSupported
        {
            // Always true in this stub; on a phone it is false when the device has no
            // accelerometer.
            get { return true; }
        }

        /// <summary>
        /// Ignored in this stub, where readings come only when Report is called; on a phone it sets
        /// the interval between readings.
        /// </summary>
        public TimeSpan TimeBetweenUpdates { get; set; }

        public AccelerometerReading CurrentValue { get; private set; }

        /// <summary>
        /// Phone side: the accelerometer reports an acceleration (in g) to every started Accelerometer.
        /// </summary>
        public static void Report(Vector3 acceleration)
        {
            foreach (Accelerometer accelerometer in Started.ToArray())
            {
                accelerometer.CurrentValue = new AccelerometerReading(acceleration);
                Application.Run(() => accelerometer.CurrentValueChanged?.Invoke(
                    accelerometer, new SensorReadingEventArgs<AccelerometerReading>(accelerometer.CurrentValue)));
            }
        }

        public void Start()
        {
            Started.Add(this);
        }

        public void Stop()
        {
            Started.Remove(this);
        }

        public void Dispose()
        {
            this.Stop();
        }
    }

    public struct AccelerometerReading
    {
        public AccelerometerReading(Vector3 acceleration)
        {
            this.Acceleration = acceleration;
        }

        public Vector3 Acceleration { get; }
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public SensorReadingEventArgs(T sensorReading)
        {
            this.SensorReading = sensorReading;
        }

        public T SensorReading { get; }
    }
}

namespace Windows.System
{
    public static class Launcher
    {
        public static Task<bool> LaunchUriAsync(Uri uri)
        {
            Console.WriteLine("Launcher: " + uri.OriginalString);
            return Task.FromResult(true);
        }
    }
}
