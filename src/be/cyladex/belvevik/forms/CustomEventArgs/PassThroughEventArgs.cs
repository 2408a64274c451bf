/*
 * Event arguments that carry one arbitrary object, fixed at construction, from the raiser to its
 * handlers.
 */
using System;

namespace be.cyladex.belvevik.forms.CustomEventArgs
{
    public class PassThroughEventArgs : EventArgs
    {
        public object DataObject { get; private set; }

        public PassThroughEventArgs(object dataObject)
        {
            DataObject = dataObject;
        }
    }
}
