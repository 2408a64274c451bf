using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;
using System.Windows.Forms.Design;
using System.Collections;
using be.cyladex.nbtfile.usercontrols;

namespace Designers
{
    /// <summary>
    /// The designer used for the usercontrol
    /// </summary>
    class InfoTextBoxDesigner : ControlDesigner
    {
        /// <summary>
        /// Gets the collection of snaplines used to position controls. 
        /// This changes a weird behavior that did not allow the childs of the 
        /// infotextbox to be in line with anded with the snaplines of the usercontrol itself.
        /// </summary>
        public override IList SnapLines
        {
            get
            {
                // Only one baseline snapline is taken from the inner box and added, so text in
                // other controls can line up with the inner text.
                IList snapLines = base.SnapLines;
                InfoTextBox ic = Control as InfoTextBox;

                if (ic != null)
                {
                    // The temporary child designer is disposed after use, so it does not stay
                    // attached to the inner component.
                    using (IDesigner childDesigner = TypeDescriptor.CreateDesigner(ic.GetInnerComponent(), typeof(IDesigner)))
                    {
                        if (childDesigner != null)
                        {
                            // A designer has to be initialized before its SnapLines can be read.
                            childDesigner.Initialize(ic.GetInnerComponent());

                            ControlDesigner cDesigner = childDesigner as ControlDesigner;
                            if (cDesigner != null)
                            {
                                foreach(SnapLine sl in cDesigner.SnapLines)
                                {
                                    if (sl.SnapLineType == SnapLineType.Baseline)
                                    {
                                        snapLines.Add(new SnapLine(
                                            SnapLineType.Baseline, 
                                            sl.Offset, 
                                            sl.Filter, 
                                            sl.Priority));
                                        // Only the first baseline is used, so exactly one is
                                        // added.
                                        break;
                                    }
                                }
                                
                            }
                        }
                    }
                }
                return snapLines;
            }
        }
    }
}
