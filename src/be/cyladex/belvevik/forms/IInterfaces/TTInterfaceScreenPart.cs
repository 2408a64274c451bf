using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms.IInterfaces
{
    /// <summary>
    /// An option screen for one output of an output interface (OutputOptionsFactory finds the
    /// implementations by reflection): the interface the output is on, and the output it edits.
    /// </summary>
    public interface TTInterfaceScreenPart
    {
        Interface TTinterface { get; set; }

        object DataModel { get; set; }
    }
}
