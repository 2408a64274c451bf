/*
 * Offers one static PropertyChanged event shared by the whole application. FirePropertyChanged
 * checks for subscribers and invokes them while holding a lock, so concurrent calls run one at a
 * time on each caller's thread.
 */
using System.ComponentModel;


namespace be.cyladex.nbtfile
{
    public static class DoipEventBroadCast
    {
        public static event PropertyChangedEventHandler PropertyChanged;
        private static object propertyChangedLocker = new object();

        public static void FirePropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            lock (propertyChangedLocker)
            {
                if (PropertyChanged == null)
                {
                    return;
                }

                PropertyChanged(sender, eventArgs);
            }
        }
    }
}
