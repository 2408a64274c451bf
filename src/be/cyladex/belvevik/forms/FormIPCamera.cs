/*
 * Edits one video door phone entry on a working copy, so the stored table is only changed when OK
 * is pressed. The constructor builds that copy (new from the table, or a clone of an existing
 * entry) before the function selector and data bindings attach to it. OK writes the copy back into
 * the table's videoDoorPhones, marks the main form unsaved, refreshes the owning list and closes.
 * The test button opens a camera viewer using the copy's current URL, credentials and codec.
 */
using System;
using System.Text;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.mjpg;
using be.cyladex.nbtbase.usercontrols;
using be.cyladex.nbtfile.usercontrols;
using be.cyladex.nbtbase.classes;
using be.cyladex.belvevik.Classes;

namespace be.cyladex.belvevik.forms
{
    public partial class FormIPCamera : Form
    {
        /// <summary>
        /// Owning list form, used here for the main form, the string resources and refreshing the
        /// grid after a save.
        /// </summary>
        FormList mFormList;
        /// <summary>
        /// Working copy that every binding and handler reads and writes; for an existing entry it
        /// is a clone, so edits stay here until OK stores it.
        /// </summary>
        TTVideoDoorPhone mIPCamera;
        /// <summary>
        /// -1 marks a new entry; after the first OK it holds the new entry's Load value.
        /// </summary>
        short mKey;

        public FormIPCamera(FormList formList, short key) {
            InitializeComponent();

            AcceptButton = okCancelPanel1.OKButton;
            CancelButton = okCancelPanel1.CancelButton;
            okCancelPanel1.OKButton.Click += new EventHandler(OKButton_Click);

            mFormList = formList;

            // Must run before setFncSet and the bindings below, since they all read mIPCamera.
            makeTempIPCamera(key);

            fncSelector1.setParentFnc(TTFnc.Dev_VideoDoorPhone);
            fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
            fncSelector1.Changed += new FncSelectorHandler(fncSelector1_Changed);
            fncSelector1.TableChanged += new FncSelectorHandler(fncSelector1_TableChanged);
            fncSelector1.New_Button_Clicked += new FncSelectorHandler(fncSelector_New_Button_Clicked);
            fncSelector1.Edit_Button_Clicked += new FncSelectorHandler(fncSelector_Edit_Button_Clicked);
            fncSelector1.setFncSet(mIPCamera.mFncSet);


            txbName.DataBindings.Add("Text", mIPCamera, "Name");
            // OnPropertyChanged pushes each keystroke into the copy; the other text bindings keep
            // the default and update on validation.
            txbUrl.DataBindings.Add("Text", mIPCamera, "Url", false, DataSourceUpdateMode.OnPropertyChanged);
            txbCloudAccessPort.DataBindings.Add("Text", mIPCamera, "CloudPort");
            rdbStillImage.DataBindings.Add("Checked", mIPCamera, "IsStillImage");
            rdbServerStreaming.DataBindings.Add("Checked", mIPCamera, "IsJpegStream");

            txbUserName.DataBindings.Add("Text", mIPCamera, "UserName");
            txbPassword.DataBindings.Add("Text", mIPCamera, "PassWord");

            txbCallID.DataBindings.Add("Text", mIPCamera, "CallID", false, DataSourceUpdateMode.OnPropertyChanged);
            txbDtmfDoor.DataBindings.Add("Text", mIPCamera, "DTMFDoor");
            txbDtmfTalk.DataBindings.Add("Text", mIPCamera, "DTMFTalk");
            txbDTMFStopCode.DataBindings.Add("Text", mIPCamera, "DTMFStop");

            // These Enabled bindings grey out camera fields, door settings and the DTMF fields
            // from the copy's HasCamera, HasPhoneOrCamera and HasPhone flags.
            btnTestVideo.DataBindings.Add("Enabled", mIPCamera, "HasCamera");
            pnlExtraCameraProperties.DataBindings.Add("Enabled", mIPCamera, "HasCamera");

            grbDoorSettings.DataBindings.Add("Enabled", mIPCamera, "HasPhoneOrCamera");
            txbDtmfTalk.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            txbDTMFStopCode.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            txbDtmfDoor.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            lblDtmfTalk.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            lblDtmfDoor.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
            lblDtmfStopTalk.DataBindings.Add("Enabled", mIPCamera, "HasPhone");
        }

        void OKButton_Click(object sender, EventArgs e) {
            // Moving focus makes the edited text box validate, so its bound value reaches
            // mIPCamera before it is stored.
            okCancelPanel1.OKButton.Focus();

            if (mKey == -1) {
                // A new entry is keyed by its own Load value, which then becomes mKey for the grid
                // refresh.
                DoipTableManager.Instance.DoipTable.videoDoorPhones.Add(mIPCamera.Load, mIPCamera);
                mKey = mIPCamera.Load;
            } else {
                // Replaces the stored entry with the edited clone under its original key.
                DoipTableManager.Instance.DoipTable.videoDoorPhones[mKey] = mIPCamera;
            }

            mFormList.FrmMain.SetSaved(false);
            // Refreshes the list, passing the key of the entry just saved.
            mFormList.FillDataGrid(mKey);
            Close();
        }

        void makeTempIPCamera(short key) {
            if (key == -1) {
                mIPCamera = DoipTableManager.Instance.DoipTable.CreateIPCamera();
            } else {
                mIPCamera = (TTVideoDoorPhone)DoipTableManager.Instance.DoipTable.videoDoorPhones[key].Clone();
            }
            mKey = key;
        }

        void fncSelector1_Changed(object sender) {
            // Copies the selector's current function set into the working copy.
            mIPCamera.mFncSet = fncSelector1.GetTTFncSet();
        }

        void fncSelector1_TableChanged(object sender) {
            // Reloads the selector from the shared table when the selector reports a table change.
            fncSelector1.setTables(DoipTableManager.Instance.DoipTable);
        }

        void fncSelector_New_Button_Clicked(FncSelector sender) {
            FunctionSelectorButtonHandler.Handle_New_Press(DoipTableManager.Instance.DoipTable, new FormList(mFormList.FrmMain, 0),
                sender.GetTTFncSet().mFnc);
        }

        void fncSelector_Edit_Button_Clicked(FncSelector sender) {
            TTFncSet fncSet = sender.GetTTFncSet();
            FunctionSelectorButtonHandler.TryHandle_Edit_Press(DoipTableManager.Instance.DoipTable, new FormList(mFormList.FrmMain, 0), fncSet.mFnc, fncSet.Load, fncSet.mCentrale);
        }

        void btnRooms_Click(object sender, EventArgs e) {
            FormSelectRoom frmSelectRoom = new FormSelectRoom(mIPCamera.Room, DoipTableManager.Instance.DoipTable.rooms);
            frmSelectRoom.ShowDialog();
        }

        void btnTestVideo_Click(object sender, EventArgs e) {
            // CheckUrl runs on the copy before its Url is handed to the viewer.
            mIPCamera.CheckUrl();
            // Focusing the button commits pending user name and password edits, which update on
            // validation, before they are read below.
            btnTestVideo.Focus();
            Camera cam = new Camera();
            cam.LargeUrlEvent += new LargeUrlHandler(cam_LargeUrlEvent);
            cam.LargeImageEvent += new LargeImageHandler(cam_LargeImageEvent);
            cam.setCamera(mIPCamera.Url, mIPCamera.UserName, mIPCamera.PassWord, mIPCamera.getCodec());
            cam.ShowDialog();
        }

        void cam_LargeUrlEvent() {
            // Warning shown when the viewer raises its large URL event, with text from the list
            // form's resources.
            TTMessageBox.Show(mFormList.Rsm.GetString("msbText9"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        void cam_LargeImageEvent() {
            TTMessageBox.Show(mFormList.Rsm.GetString("msbText8"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }
}
