using System;
using System.Linq;
using System.ComponentModel;
using be.cyladex.nbtfile.doip;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace be.cyladex.nbtfile.classes
{
    /// <summary>
    /// A description for a device in a selectable list of devices.
    /// </summary>
    public class DeviceSelectedDescription : INotifyPropertyChanged
    {
        /// <summary>
        /// Names passed in PropertyChanged events; they must match the property names, or bound
        /// screens will not refresh.
        /// </summary>
        public static string SELECTEDPROPERTY = "Selected";
        public static string DEVICENAMEPROPERTY = "DeviceName";

        private TTDevice mDevice;
        /// <summary>
        /// Starts false, so constructing with selected false raises no event.
        /// </summary>
        private bool bSelected;

        /// <summary>
        /// Construct a new DeviceSelectedDescription instance to wrap a device and a "selection" value.
        /// </summary>
        /// <param name="dev">Device to wrap</param>
        /// <param name="selected">"Selection" value of the device</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DeviceSelectedDescription(TTDevice dev, bool selected)
        {
            mDevice = dev;
            // Goes through the setter, but no handler can be attached yet inside the constructor,
            // so no event reaches anyone.
            Selected = selected;
        }

        /// <summary>
        /// Get the name of the device.
        /// The DeviceName property is an "expression" - there is no class field of the same name holding its value. Its value is retrieved from (takes its value from) other class fields.
        /// </summary>
        public string DeviceName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mDevice.Name; }
        }

        /// <summary>
        /// Get or set whether the device is "selected".
        /// </summary>
        public bool Selected 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bSelected; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set 
            {
                // Only a real change raises the event, which keeps bound controls from looping on
                // repeated sets of the same value.
                if (!bSelected.Equals(value))
                {
                    bSelected = value;

                    NotifyPropertyChanged(SELECTEDPROPERTY);
                }
            }
        }

        /// <summary>
        /// Get the device which is wrapped by this DeviceSelectedDescription instance.
        /// </summary>
        /// <returns>The device wrapped by this instance</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TTDevice getDevice()
        {
            return mDevice;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Must be called whenever the status of a property has been modified. 
        /// A call to this method will cause a screen update.
        /// </summary>
        /// <param name="propertyName">The name of the modified property</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NotifyPropertyChanged(String propertyName)
        {
            // No subscribers means the event is null; invoking it then would throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
