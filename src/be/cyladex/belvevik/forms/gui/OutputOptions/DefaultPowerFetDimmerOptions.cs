/*
 * A WinForms panel that edits a TTPowerFetDimmer's lamp type, curve type, leading or trailing
 * edge, and minimum dim level. Assigning PowerFetDimmer, directly or through DataModel, copies the
 * model's values into the controls. Control events then write user changes back to the model. The
 * skip flags mute those write-back handlers while the code itself is setting controls.
 * SetLampTypeTranslationResource fills both combo lists from the DoipTableManager services, and a
 * model's lamp and curve can only be found in the lists if they were filled before the model is
 * assigned.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using be.cyladex.belvevik.forms.gui.Attributes;
using be.cyladex.belvevik.forms.IInterfaces;
using be.cyladex.belvevik.forms.gui;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.usercontrols;

namespace be.cyladex.belvevik.forms.gui.OutputOptions
{
    [OutputOptions(typeof(TTPowerFetDimmer), true)]
    public partial class DefaultPowerFetDimmerOptions : UserControl, TTInterfaceScreenPart
    {
        /// <summary>
        /// The model being edited; while it is null, AfterPowerFetDimmerChange returns at once.
        /// </summary>
        private TTPowerFetDimmer _powerFetDimmer;

        /// <summary>
        /// Each flag is raised while code sets the matching control, so that control's event
        /// handler returns instead of writing the value back into the model.
        /// </summary>
        private bool skipEdgeChange = false;
        private bool skipCurveChange = false;
        private bool skipLampChange = false;

        /// <summary>
        /// Tells nudMinDimLevel and the model's conversion methods how the minimum dim level is
        /// expressed.
        /// </summary>
        private MinDimLevelSupport _minimumDimLevelSupportType;

        #region public properties

        public TTPowerFetDimmer PowerFetDimmer
        {
            get
            {
                return _powerFetDimmer;
            }
            set
            {
                // Assigning the same instance again returns early, so the controls are not
                // refreshed from the model.
                if (value == _powerFetDimmer) { return; }
                BeforePowerFetDimmerChange();
                _powerFetDimmer = value;
                AfterPowerFetDimmerChange();
            }
        }

        /// <summary>
        /// A new value reconfigures nudMinDimLevel, but the displayed value is not recomputed until
        /// the next model assignment or lamp change.
        /// </summary>
        private MinDimLevelSupport MinimumDimLevelSupportType
        {
            get { return _minimumDimLevelSupportType; }
            set
            {
                if (value == _minimumDimLevelSupportType) { return; }
                _minimumDimLevelSupportType = value;
                OnMinimumDimLevelSupportTypeChanged();
            }
        }

        /// <summary>
        /// Supplies the curve images, looked up as "curvetype" plus the curve id when the curve
        /// list draws its items.
        /// </summary>
        private ResourceManager PictureResource { get; set; }

        /// <summary>
        /// Passed to every lamp and curve combo item and used for the text they display.
        /// </summary>
        private ResourceManager LampTypeTranslationResource { get; set; }

        #endregion

        #region constructor

        public DefaultPowerFetDimmerOptions()
        {
            InitializeComponent();
            // Applies the current support type to nudMinDimLevel before any model value is shown.
            OnMinimumDimLevelSupportTypeChanged();
        }

        #endregion

        #region private functions

        /// <summary>
        /// Selects the model's lamp and curve by matching Id in the filled lists, sets the edge
        /// radios, and applies the lamp's fixed-setting locks.
        /// </summary>
        private void AfterPowerFetDimmerChange()
        {
            if (PowerFetDimmer == null) { return; }

            try
            {
                skipLampChange = true;
                skipEdgeChange = true;
                skipCurveChange = true;
                // A LampTypeId of zero or less means the model has no lamp type, so nothing is
                // selected.
                if (PowerFetDimmer.LampTypeId > 0)
                {
                    cmbLampType.SelectedItem = cmbLampType.Items.OfType<ResourceCmbObjectT<LampType>>().FirstOrDefault(x => x.DataObject.Id == PowerFetDimmer.LampTypeId);
                }
                else
                {
                    cmbLampType.SelectedItem = null;
                }

                if (PowerFetDimmer.CurveType != null)
                {
                    cmbAdvCurveType.SelectedItem = cmbAdvCurveType.Items.OfType<ResourceCmbObjectT<CurveType>>().FirstOrDefault(x => x.DataObject.Id == PowerFetDimmer.CurveType.Id);
                }
                else
                {
                    cmbAdvCurveType.SelectedItem = null;
                }

                // NOT_SET clears both radios. Checking one radio unchecks the other, because both
                // sit in this control's Controls collection.
                if (PowerFetDimmer.EdgeType == EdgeType.NOT_SET)
                {
                    rbLeadingEdge.Checked = false;
                    rbTrailingEdge.Checked = false;
                }
                else if (PowerFetDimmer.EdgeType == EdgeType.LEADING_EDGE)
                {
                    rbLeadingEdge.Checked = true;
                }
                else if (PowerFetDimmer.EdgeType == EdgeType.TRAILING_EDGE)
                {
                    rbTrailingEdge.Checked = true;
                }

                // The enabled states only change when a lamp with settings is selected; otherwise
                // the previous states stay.
                if (cmbLampType.SelectedItem != null)
                {
                    ResourceCmbObjectT<LampType> resObj = cmbLampType.SelectedItem as ResourceCmbObjectT<LampType>;
                    if (resObj != null && resObj.DataObject != null && resObj.DataObject.LampTypeSettings != null)
                    {
                        //Set curve combo fixed if needed
                        cmbAdvCurveType.Enabled = (resObj.DataObject.LampTypeSettings.IsCurveTypeFixed == false);
                        //Set EdgeType if fixed
                        if (resObj.DataObject.LampTypeSettings.IsEdgeTypeFixed)
                        {
                            rbLeadingEdge.Enabled = false;
                            rbTrailingEdge.Enabled = false;
                        }
                        else
                        {
                            rbLeadingEdge.Enabled = true;
                            rbTrailingEdge.Enabled = true;
                        }
                    }
                }
            }
            finally
            {
                // Runs even if a lookup throws, so the handlers are never left muted.
                skipCurveChange = false;
                skipEdgeChange = false;
                skipLampChange = false;
            }

            // This runs after the flags are cleared. If no lamp matched, selecting the default
            // lamp fires cmbLampType_SelectedIndexChanged, which writes that lamp's id, curve,
            // edge and minimum level into the model.
            if (cmbLampType.SelectedItem == null)
            {
                cmbLampType.SelectedItem = cmbLampType.Items.OfType<ResourceCmbObjectT<LampType>>().FirstOrDefault(x => x.DataObject.IsDefault);
            }

            // Setting the value raises nudMinDimLevel_ValueChanged, which writes the same value
            // back through SetMinimumDimValueInVolt.
            nudMinDimLevel.Value = PowerFetDimmer.GetMinimumDimValue(MinimumDimLevelSupportType);
        }

        private void BeforePowerFetDimmerChange()
        {
        }

        /// <summary>
        /// Item keys are positions counted from 0 in the order the lamp type service returns them.
        /// </summary>
        private void FillCmbLampTypes()
        {
            cmbLampType.ClearItems();
            int i = 0;
            foreach (LampType lampType in DoipTableManager.Instance.LampTypeService.GetLampTypes())
            {
                cmbLampType.Items.Add(new ResourceCmbObjectT<LampType>(i, lampType.Description, lampType, LampTypeTranslationResource));
                i++;
            }
        }

        private void FillCmbCurveTypes()
        {
            cmbAdvCurveType.Items.Clear();
            int i = 0;
            // Curves are listed by their Order field, and keys are positions in that sorted order.
            foreach (CurveType curveType in DoipTableManager.Instance.CurveTypeService.GetCurveTypes().OrderBy(x => x.Order))
            {
                cmbAdvCurveType.Items.Add(new ResourceCmbObjectT<CurveType>(i, curveType.Description, curveType, LampTypeTranslationResource));
                i++;
            }
        }

        #endregion

        #region public functions

        public void SetMinDimLevelSupportType(MinDimLevelSupport minimumDimLevelSupportType)
        {
            MinimumDimLevelSupportType = minimumDimLevelSupportType;
        }

        public void SetPictureResource(ResourceManager pictureResourceManager)
        {
            PictureResource = pictureResourceManager;
        }

        /// <summary>
        /// Refills both lists on every call, so any current selection is lost.
        /// </summary>
        public void SetLampTypeTranslationResource(ResourceManager lampTypeTranslationResource)
        {
            LampTypeTranslationResource = lampTypeTranslationResource;
            FillCmbLampTypes();
            FillCmbCurveTypes();
        }

        #endregion

        #region events

        /// <summary>
        /// Draws the curve image as a square whose side equals the item height, with the text to
        /// its right. For example, with bounds (0,0,108,15) the image fills (0,0,15,15) and the
        /// text starts at x=15. An exception leaves only the background and focus rectangle.
        /// </summary>
        private void cmbAdvCurveType_DrawItem(object sender, DrawItemEventArgs ea)
        {
            ea.DrawBackground();
            ea.DrawFocusRectangle();
            try
            {
                if (ea.Index != -1)
                {
                    ResourceCmbObjectT<CurveType> cmb = cmbAdvCurveType.Items[ea.Index] as ResourceCmbObjectT<CurveType>;
                    if (cmb == null) { return; }
                    CurveType cur = cmb.DataObject;
                    if (cur == null) { return; }
                    ea.Graphics.DrawImage(((Image)PictureResource.GetObject("curvetype" + cur.Id)), new Rectangle(ea.Bounds.X, ea.Bounds.Y, ea.Bounds.Height, ea.Bounds.Height));
                    ea.Graphics.DrawString(cmb.ToString(), this.Font, Brushes.Black, new RectangleF(ea.Bounds.X + ea.Bounds.Height, ea.Bounds.Y, ea.Bounds.Width, ea.Bounds.Height));
                }
            }
            catch { }
        }

        /// <summary>
        /// Writes the curve to the model only for user-driven changes to a real curve item.
        /// </summary>
        private void cmbAdvCurveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (skipCurveChange) { return; }

            ResourceCmbObjectT<CurveType> cmbobj = cmbAdvCurveType.SelectedItem as ResourceCmbObjectT<CurveType>;
            if (cmbobj == null) { return; }
            CurveType curveType = cmbobj.DataObject;
            if (curveType == null) { return; }

            PowerFetDimmer.CurveType = curveType;
        }

        /// <summary>
        /// Choosing a lamp copies its preset curve, edge and minimum level into the model and then
        /// mirrors them on the controls.
        /// </summary>
        private void cmbLampType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (skipLampChange) { return; }

            ResourceCmbObjectT<LampType> cmbobj = cmbLampType.SelectedItem as ResourceCmbObjectT<LampType>;
            if (cmbobj == null) { return; }
            LampType lampType = cmbobj.DataObject;
            if (lampType == null) { return; }

            // Stops the curve combo and radio handlers from writing their values back over the
            // preset while the controls are updated.
            skipEdgeChange = true;
            skipCurveChange = true;

            try
            {
                PowerFetDimmer.LampTypeId = lampType.Id;
                PowerFetDimmer.CurveType = lampType.LampTypeSettings.CurveType;
                // EdgeTypeId is cast straight to EdgeType, so its numbers must match the enum's
                // values.
                PowerFetDimmer.EdgeType = (EdgeType)lampType.LampTypeSettings.EdgeTypeId;

                PowerFetDimmer.MinimumDimLevel = lampType.LampTypeSettings.MinimumDimLevel;
                // Shown after MinimumDimLevel is assigned, so the box reflects the lamp's level.
                // Its ValueChanged handler is not muted and stores the value again.
                nudMinDimLevel.Value = PowerFetDimmer.GetMinimumDimValue(MinimumDimLevelSupportType);

                cmbAdvCurveType.SelectedItem = cmbAdvCurveType.Items.OfType<ResourceCmbObjectT<CurveType>>().FirstOrDefault(x => x.DataObject.Id == PowerFetDimmer.CurveType.Id);

                // When the preset edge is NOT_SET, the radios keep their previous state here,
                // unlike in AfterPowerFetDimmerChange.
                if (PowerFetDimmer.EdgeType == EdgeType.LEADING_EDGE)
                {
                    rbLeadingEdge.Checked = true;
                }
                else if (PowerFetDimmer.EdgeType == EdgeType.TRAILING_EDGE)
                {
                    rbTrailingEdge.Checked = true;
                }

                //Set curve combo fixed if needed
                cmbAdvCurveType.Enabled = (lampType.LampTypeSettings.IsCurveTypeFixed == false);
                //Set EdgeType if fixed
                if (lampType.LampTypeSettings.IsEdgeTypeFixed)
                {
                    rbLeadingEdge.Enabled = false;
                    rbTrailingEdge.Enabled = false;
                }
                else
                {
                    rbLeadingEdge.Enabled = true;
                    rbTrailingEdge.Enabled = true;
                }
            }
            finally
            {
                skipEdgeChange = false;
                skipCurveChange = false;
            }
        }

        /// <summary>
        /// Converts the shown value back into the model using the current support type.
        /// </summary>
        private void nudMinDimLevel_ValueChanged(object sender, EventArgs e)
        {
            PowerFetDimmer.SetMinimumDimValueInVolt(nudMinDimLevel.Value, MinimumDimLevelSupportType);
        }

        /// <summary>
        /// Keeps the label's visibility in step with the numeric box.
        /// </summary>
        private void nudMinDimLevel_VisibleChanged(object sender, EventArgs e)
        {
            lblMinDimLevel.Visible = nudMinDimLevel.Visible;
        }

        private void OnMinimumDimLevelSupportTypeChanged()
        {
            nudMinDimLevel.SetMinimumDimLevelType(MinimumDimLevelSupportType);
        }

        /// <summary>
        /// CheckedChanged fires for both the checked and the unchecked radio, so only the radio
        /// that became checked writes the edge.
        /// </summary>
        private void rbLeadingEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (skipEdgeChange) { return; }
            if (!rbLeadingEdge.Checked) { return; }

            PowerFetDimmer.EdgeType = EdgeType.LEADING_EDGE;
        }

        private void rbTrailingEdge_CheckedChanged(object sender, EventArgs e)
        {
            if (skipEdgeChange) { return; }
            if (!rbTrailingEdge.Checked) { return; }

            PowerFetDimmer.EdgeType = EdgeType.TRAILING_EDGE;
        }

        #endregion

        #region TTInterfaceScreenPart Members

        public Interface TTinterface { get; set; }

        /// <summary>
        /// The setter accepts only a TTPowerFetDimmer. Any other value, including null, throws
        /// InvalidCastException.
        /// </summary>
        public object DataModel
        {
            get { return PowerFetDimmer; }
            set
            {
                if (value is TTPowerFetDimmer)
                {
                    PowerFetDimmer = (TTPowerFetDimmer)value;
                }
                else
                {
                    throw new InvalidCastException(string.Format("Data model must by an instance of {0}", typeof(TTPowerFetDimmer).Name));
                }
            }
        }

        /// <summary>
        /// Activation needs no work for this panel.
        /// </summary>
        public void OnActivation(params object[] paramaterObject)
        {
        }
        #endregion
    }
}
