/*
 * Holds mDirName, a static string on FormMain. Being static, one value is shared by every FormMain
 * instance and by static code. It starts empty until some other code assigns it.
 */
using System.Timers;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using System.Net.NetworkInformation;

using NBTTABLE;
using be.cyladex.communication;
using be.cyladex.communication.socket;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.communication.events;
using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.forms;
using Color = System.Drawing.Color;


namespace be.cyladex.belvevik.forms
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        public static string mDirName = "";
    }
}
