// Stand-in for the Kuando Busylight SDK (USB presence light with sound). It reports one
// attached Busylight (light and sound) and records each colour and sound it is told to show,
// as a line in device-standins.log in the temp folder.
using System;
using System.Collections.Generic;

namespace Busylight
{
    public enum BusylightSoundClip
    {
        Annoying_Conventional = 0,
        Grooves = 1,
        Funky = 2,
        Fairy_Tale = 3,
        Kuando_Train = 4,
        Telephone_Nordic = 5,
        Telephone_Original = 6,
        Telephone_Pick_Me_Up = 7,
        Buzz = 8,
        Loud_Ringing_1 = 9,
        Loud_Ringing_2 = 10,
        Loud_Ringing_3 = 11,
        Loud_Ringing_4 = 12
    }

    public enum BusylightVolume
    {
        Mute = 0,
        Low = 25,
        Middle = 50,
        High = 75,
        Max = 100
    }

    public class BusylightColor
    {
        public int RedRgbValue { get; set; }
        public int GreenRgbValue { get; set; }
        public int BlueRgbValue { get; set; }

        public static BusylightColor Off => new BusylightColor();
        public static BusylightColor Red => new BusylightColor { RedRgbValue = 255 };
        public static BusylightColor Green => new BusylightColor { GreenRgbValue = 255 };
        public static BusylightColor Blue => new BusylightColor { BlueRgbValue = 255 };
    }

    public class PulseSequence
    {
        public BusylightColor Color { get; set; }
        public int Step1 { get; set; }
        public int Step2 { get; set; }
        public int Step3 { get; set; }
        public int Step4 { get; set; }
        public int Step5 { get; set; }
        public int Step6 { get; set; }
        public int Step7 { get; set; }
    }

    public class BusylightDevice
    {
        public bool IsLightSupported { get; set; }
        public bool IsSoundSupported { get; set; }
    }

    public delegate void BusylightChangedHandler();

    public class SDK
    {
        public event BusylightChangedHandler OnBusylightChanged;

        public BusylightColor CurrentColor { get; private set; } = BusylightColor.Off;
        public BusylightSoundClip? CurrentSound { get; private set; }

        public bool IsSoundSupported => true;

        /// <summary>
        /// Builds a new list on every call, always with one light-and-sound device, whether or not
        /// a Busylight is plugged in.
        /// </summary>
        public List<BusylightDevice> GetAttachedBusylightDeviceList() =>
            new List<BusylightDevice> { new BusylightDevice { IsLightSupported = true, IsSoundSupported = true } };

        public void Light(BusylightColor color)
        {
            CurrentColor = color;
            CurrentSound = null;
            Record("light " + Describe(color));
        }

        public void Alert(BusylightColor color, BusylightSoundClip sound, BusylightVolume volume)
        {
            CurrentColor = color;
            CurrentSound = volume == BusylightVolume.Mute ? (BusylightSoundClip?)null : sound;
            Record("alert " + Describe(color) + " sound " + (CurrentSound?.ToString() ?? "none") + " volume " + volume);
        }

        private static string Describe(BusylightColor c) => c.RedRgbValue + "," + c.GreenRgbValue + "," + c.BlueRgbValue;

        internal static void Record(string line) => DeviceStandIns.DeviceLog.Record("Busylight " + line);

        public void Terminate()
        {
            Light(BusylightColor.Off);
        }
    }
}
