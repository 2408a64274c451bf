/*
 * Edits the AURUS-family settings of the input being defined in this form: building the working
 * input interface, asking which sensor an AURUS 4 TEMP panel shows, pairing OLED touch buttons,
 * reordering and switching OLED pages, mapping Galaxy zones onto function sets, and writing option
 * controls straight into mIInterface. Most handlers read or change the shared fields mIInterface,
 * mInputNr and mInputType, and the OLED code takes the current page from
 * tbcAurusOLED.SelectedIndex. Handlers that return while InitForm is set leave the interface
 * unchanged while the form fills its controls, so InitForm must be true during that filling.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using be.cyladex.belvevik.classes;
using be.cyladex.belvevik.forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtbase.classes;
using NBTTABLE;
using System.Resources;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.interfaces;
using be.cyladex.oledtable.oledtable;
using be.cyladex.nbtbase.constants.oled;

namespace be.cyladex.belvevik.forms
{
    public partial class FormInputDef : Form
    {
        /// <summary>
        /// For a new input (mNewII) a fresh interface of kind mType is created in the DoipTable and
        /// mKey becomes the hash of its address, or -1 when it has no address. Otherwise the stored
        /// interface at mKey is cloned, so mKey must already name an entry in iinterfaces.
        /// </summary>
        private InputInterface MakeTempIInterface()
        {
            if ( mNewII )
            {
                InputInterface newInterface;

                // Kind 241 also runs the Modbus slave check on the new interface, and kind 59 is
                // built through the HVAC device helper. Kind 60 and all other kinds take the plain
                // CreateInterface path.
                if ( mType == 241 )
                {
                    newInterface = ( InputInterface )DoipTableManager.Instance.DoipTable.CreateInterface( mType , mCentrale );
                    CheckModbusSlaveSelected( newInterface );
                }
                else if ( mType == 60 || mType == 59 )
                {
                    if ( mType == 59 ) {
                        newInterface = GetOrCreateHVACDeviceAndCreateInterface( mType );
                    }
                    else
                    {
                        newInterface = ( InputInterface )DoipTableManager.Instance.DoipTable.CreateInterface( mType , mCentrale );
                    }
                }
                else
                {
                    newInterface = ( InputInterface )DoipTableManager.Instance.DoipTable.CreateInterface( mType , mCentrale );
                }

                if ( newInterface.Address != null )
                    mKey = newInterface.Address.GetHashCode();
                else mKey = -1;

                return ( InputInterface )newInterface;
            }
            else
                return ( InputInterface )DoipTableManager.Instance.DoipTable.iinterfaces[ mKey ].Clone();
        }
        private void FormInputDef_Shown( object sender , EventArgs e )
        {
            // The display-sensor prompt only runs once the form is on screen, and only for AURUS 4
            // TEMP inputs.
            if ( mIInterface.Kind == Interfaces.AURUS_4_TEMP )
                CheckAURUS_4_TEMP();
        }
        private void CheckAURUS_4_TEMP()
        {
            // The kind is checked again here so the cast below only runs on an AURUS 4 TEMP
            // interface; a panel that already has a display sensor is not asked again.
            if ( mIInterface.Kind != Interfaces.AURUS_4_TEMP )
                return;

            AURUS_4_TEMP_Interface aurus4Temp = ( AURUS_4_TEMP_Interface )mIInterface;
            if ( aurus4Temp.HasDisplaySensor() )
                return;

            ShowFormAURUS_4_TEMP( aurus4Temp );
        }
        private void ShowFormAURUS_4_TEMP( AURUS_4_TEMP_Interface aurus )
        {
            // The dialog is modal; any result other than OK returns without changing the display
            // sensor.
            FormAURUS_4_TEMP formAURUS_4_TEMP = new FormAURUS_4_TEMP( aurus , sensorzones );
            formAURUS_4_TEMP.ShowDialog();
            if ( formAURUS_4_TEMP.DialogResult != DialogResult.OK )
                return;

            FormAURUS_4_TEMP.SENSOR_SELECTION result = formAURUS_4_TEMP.GetResult();
            switch ( result )
            {
                case FormAURUS_4_TEMP.SENSOR_SELECTION.INTERNAL:
                    // The internal choice switches the form to internal sensor 0, turns sensor
                    // type 0 into 1, and makes the first key of mSensors the display sensor when
                    // the list is not empty.
                    SetActiveInput( 0 , DefForm.INTERNSENSOR_DEFFORM );
                    if ( cmbSensorType.SelectedKey == 0 )
                        cmbSensorType.SelectedKey = 1;

                    if ( aurus.mSensors.Count > 0 )
                    {
                        aurus.SetDisplaySensor( aurus.mSensors.Keys[ 0 ] );
                    }
                    break;
                case FormAURUS_4_TEMP.SENSOR_SELECTION.NONE:
                    aurus.ClearDisplaySensor();
                    break;
                case FormAURUS_4_TEMP.SENSOR_SELECTION.OTHER:
                    aurus.SetDisplaySensor( formAURUS_4_TEMP.GetSensorKey() );
                    break;
                default:
                    break;
            }
        }
        private int GetOledIcon( TTFncSet fs )
        {
            return DoipTableManager.Instance.DoipTable.GetOledIcon( fs );
        }

        /// <summary>
        /// Runs only for AURUS OLED inputs. It finds the partner of the current button, decides
        /// from the mCoupled flags whether the two are paired, and then enables the couple
        /// checkbox, drops the pairing, or copies this button's function data onto the partner.
        /// </summary>
        private void CheckOLEDCoupling()
        {
            if ( mIInterface is AURUS_OLED_Interface )
            {
                int coupleNr = getOledCoupleNr();
                bool createNew = true;
                bool isCoupled = false;
                OLEDTable oled = ( ( AURUS_OLED_Interface )mIInterface ).mOledTable;
                // In orientation 0 the pair is an even/odd couple and only the even button's flag
                // counts: for input 5 the flag of input 4 is read. In the other orientation, flag
                // 1 or 2 on this button, flag 2 on the partner, or flag 1 on the partner with 3 on
                // this button means paired.
                if ( mIInterface.Orientation == 0 )
                {
                    if ( mInputNr % 2 == 0 )
                    {
                        if ( oled.getButton( mInputNr ).mCoupled == 1 )
                            isCoupled = true;
                    }
                    else
                    {
                        if ( oled.getButton( coupleNr ).mCoupled == 1 )
                            isCoupled = true;
                    }
                }
                else
                {
                    if ( oled.getButton( mInputNr ).mCoupled == 2
                        || oled.getButton( mInputNr ).mCoupled == 1 )
                        isCoupled = true;
                    else if ( oled.getButton( coupleNr ).mCoupled == 2
                        || ( oled.getButton( coupleNr ).mCoupled == 1 && oled.getButton( mInputNr ).mCoupled == 3 ) )
                        isCoupled = true;
                }

                // A button that is not paired but whose own or partner flag is non-zero belongs to
                // another pairing, so nothing new is offered and nothing is changed.
                if ( !isCoupled )
                {
                    if ( ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.getButton( mInputNr ).mCoupled != 0
                        || ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.getButton( coupleNr ).mCoupled != 0 )
                        createNew = false;
                }
                if ( !isCoupled && createNew )
                {
                    bool check = ButtonCanCouple();
                    if ( mIInterface.Orientation == 0 )
                        inputDescription.chbCoupleHorizontal.Enabled = check;
                    else
                        inputDescription.chbCoupleVertical.Enabled = check;
                }
                else if ( isCoupled )
                {
                    // A pairing whose device no longer allows coupled buttons is removed at once.
                    if ( !ButtonCanCouple() )
                    {
                        RemoveOLEDCoupling( coupleNr );
                        return;
                    }

                    TTFncSet one = dualFncSelectorButton.ShortTTFncSet;
                    TTFncSet two = mIInterface.GetFncSet( coupleNr , true );
                    TTFncSet lONGTTFncSet = null;
                    TTFncSet two2 = null;
                    // The short set is compared unless its function is 0, in which case the long
                    // sets of both buttons are used. Different function numbers break the pairing.
                    if ( one.mFnc == 0 )
                    {
                        one = dualFncSelectorButton.LongTTFncSet;
                        two = mIInterface.GetFncSet( coupleNr , isShort: false);
                    }
                    else
                    {
                        lONGTTFncSet = dualFncSelectorButton.LongTTFncSet;
                        two2 = mIInterface.GetFncSet( coupleNr , isShort: false );
                    }
                    if ( one.mFnc != two.mFnc )
                    {
                        RemoveOLEDCoupling( coupleNr );
                        return;
                    }
                    // For functions other than 30, a differing load or centrale on the partner is
                    // overwritten with this button's values. The long set is copied too when the
                    // short set was used and both long and short sets point at the same address.
                    if ( ( one.mFnc != 30
                        && ( one.Load != two.Load || one.mCentrale != two.mCentrale ) ) )
                    {
                        two.mCentrale = one.mCentrale;
                        two.Load = one.Load;
                        if ( lONGTTFncSet != null && lONGTTFncSet.GetTTAdres().Equals( one.GetTTAdres() ) )
                        {
                            two2.mFnc = lONGTTFncSet.mFnc;
                            two2.Load = lONGTTFncSet.Load;
                            two2.mCentrale = lONGTTFncSet.mCentrale;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties both of the partner's function sets and resets its flag, image, arrow and text.
        /// This button only loses its flag and arrow, and the couple checkbox for the current
        /// orientation is unchecked. Both buttons are looked up on the selected page by index
        /// modulo 8, so each page holds eight buttons.
        /// </summary>
        private void RemoveOLEDCoupling( int coupleNr )
        {
            mIInterface.SetFncSet( coupleNr , true , new TTFncSet() , DoipTableManager.Instance.DoipTable );
            mIInterface.SetFncSet( coupleNr , false , new TTFncSet() , DoipTableManager.Instance.DoipTable );

            OLEDButton b2 = ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.mPages[ tbcAurusOLED.SelectedIndex ].mButtons[ coupleNr % 8 ];
            b2.mCoupled = 0;
            b2.mImageName = null;
            b2.mArrowName = null;
            if ( b2.mText != null )
                b2.mText.Clear();

            OLEDButton b = ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.mPages[ tbcAurusOLED.SelectedIndex ].mButtons[ mInputNr % 8 ];
            b.mCoupled = 0;
            b.mArrowName = null;

            if ( mIInterface.Orientation == 0 )
                inputDescription.chbCoupleHorizontal.Checked = false;
            else
                inputDescription.chbCoupleVertical.Checked = false;
        }

        /// <summary>
        /// Orientation 0 pairs even with odd: 4 gives 5 and 5 gives 4. Otherwise flag 1 gives the
        /// next button. Flag 3 looks on the page for the button whose coupled button is this one
        /// and gives 4 back if that button has flag 2, else 1 back. Any other flag gives the button
        /// in the other half of the page: 10 (slot 2) gives 14 and 13 (slot 5) gives 9.
        /// </summary>
        private int getOledCoupleNr()
        {
            int coupleTo = 0;
            if ( mIInterface.Orientation == 0 )
            {
                if ( mInputNr % 2 == 0 )
                    coupleTo = mInputNr + 1;
                else
                    coupleTo = mInputNr - 1;
            }
            else
            {
                if ( ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.getButton( mInputNr ).mCoupled == 1 )
                    coupleTo = mInputNr + 1;
                else if ( ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.getButton( mInputNr ).mCoupled == 3 )
                {
                    OLEDButton but = ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.mPages[ tbcAurusOLED.SelectedIndex ].mButtons[ mInputNr % 8 ];
                    // coupleTo stays 0 when no button on the page reports this one as its coupled
                    // button.
                    for ( int i = 0 ; i < 8 ; i++ )
                    {
                        if ( ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.getCoupledButton( tbcAurusOLED.SelectedIndex , i ) == but)
                        {
                            if ( ( ( AURUS_OLED_Interface )mIInterface ).mOledTable.mPages[ tbcAurusOLED.SelectedIndex ].mButtons[ i ].mCoupled == 2)
                            {
                                coupleTo = mInputNr - 4;
                                break;
                            }
                            else
                            {
                                coupleTo = mInputNr - 1;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if ( ( mInputNr % 8 ) < 4 )
                        coupleTo = mInputNr + 4;
                    else
                        coupleTo = mInputNr - 4;
                }
            }
            return coupleTo;
        }

        /// <summary>
        /// The short set is used when its function is not OLED and its load is not -1; otherwise
        /// the long set is used under the same test. The device at that set's address decides from
        /// the set's action. A missing device or no usable set gives false.
        /// </summary>
        private bool ButtonCanCouple()
        {
            bool result = false;
            TTFncSet fs = mIInterface.GetFncSet( mInputNr);
            TTFncSet longFs = mIInterface.GetFncSet( mInputNr , isShort: false);
            if ( fs.mFnc != (int)FunctionsOledLCD.OLED && fs.Load != -1 )
            {
                TTDevice device = DoipTableManager.Instance.DoipTable.GetDevice( fs.GetTTAdres() );
                if ( device == null )
                    return false;
                result = device.CanUseCoupledOledButtons( ( Actions )fs.Act , isShort: true);
            }
            else if ( longFs.mFnc != (int)FunctionsOledLCD.OLED && longFs.Load != -1 )
            {
                TTDevice device = DoipTableManager.Instance.DoipTable.GetDevice( longFs.GetTTAdres() );
                if ( device == null )
                    return false;
                result = device.CanUseCoupledOledButtons( ( Actions )longFs.Act , isShort: true);
            }
            return result;
        }

        /// <summary>
        /// Returns a new set with the same fields, and for function 30 swaps the load with its
        /// paired value from the table below, for example 52 gives 30 and 30 gives 52. Other
        /// functions, and loads not listed, keep the copied load.
        /// </summary>
        private TTFncSet GetCoupledLCDFncSet( TTFncSet fs )
        {
            TTFncSet coupleFs = new TTFncSet( fs.mFnc , fs.Load , fs.mCentrale , fs.Act , fs.Lvl , fs.mOpt );

            if ( fs.mFnc != 30 )
                return coupleFs;

            switch ( fs.Load )
            {
                case 88:
                    coupleFs.Load = 89;
                    break;
                case 89:
                    coupleFs.Load = 88;
                    break;

                case 13:
                    coupleFs.Load = 12;
                    break;
                case 12:
                    coupleFs.Load = 13;
                    break;

                case 33:
                    coupleFs.Load = 32;
                    break;
                case 32:
                    coupleFs.Load = 33;
                    break;

                case 17:
                    coupleFs.Load = 16;
                    break;
                case 16:
                    coupleFs.Load = 17;
                    break;

                case 52:
                    coupleFs.Load = 30;
                    break;
                case 30:
                    coupleFs.Load = 52;
                    break;

                case 55:
                    coupleFs.Load = 31;
                    break;
                case 31:
                    coupleFs.Load = 55;
                    break;

                case 50:
                    coupleFs.Load = 64;
                    break;
                case 64:
                    coupleFs.Load = 50;
                    break;

                case 22:
                    coupleFs.Load = 21;
                    break;
                case 21:
                    coupleFs.Load = 22;
                    break;

                case 54:
                    coupleFs.Load = 53;
                    break;
                case 53:
                    coupleFs.Load = 54;
                    break;

                default:
                    break;
            }

            return coupleFs;
        }

        private void tbcAurusOLED_SelectedIndexChanged( object sender , EventArgs e )
        {
            // Page changes caused by dragging a tab are ignored here; the drag handler reorders
            // the buttons instead.
            if ( tbcAurusOLED.mDragging )
                return;

            Button switchBtnActive = null;
            // mSwitchButtons holds eight buttons per page over four pages at index 8 * page +
            // slot. Choosing page 2 shows buttons 16 to 23, hides the rest, and keeps button 16 to
            // click.
            for ( int i = 0 ; i < 4 ; i++ )
            {
                bool visible = false;
                if ( i == tbcAurusOLED.SelectedIndex )
                    visible = true;

                for ( int j = 0 ; j < 8 ; j++ )
                {
                    if ( visible && ( j == 0 ) )
                        switchBtnActive = mSwitchButtons[ ( 8 * i ) + j ];
                    mSwitchButtons[ ( 8 * i ) + j ].Visible = visible;
                }
            }
            // The first button of the new page is clicked so it becomes the edited input, except
            // while the form is being filled.
            if ( switchBtnActive != null & !InitForm )
                BtnSwitch_Click( switchBtnActive , null );
        }

        private void tbcAurusOLED_SizeChanged( object sender , EventArgs e )
        {
            // Controle met een bool om dubbele uit te voeren code te voorkomen
            if ( mDraggabaleControlBusy )
                return;

            mDraggabaleControlBusy = true;

            // Each tab header gets an equal share of the width minus one pixel: 400 pixels over 4
            // tabs gives 99. The size taken before the ItemSize change is applied again
            // afterwards.
            int noPages = 1;
            Size size = new Size( tbcAurusOLED.Width , tbcAurusOLED.Height );

            if ( tbcAurusOLED.TabCount > 0 )
                noPages = tbcAurusOLED.TabCount;

            tbcAurusOLED.ItemSize = new Size( ( tbcAurusOLED.Width / noPages ) - 1 , tbcAurusOLED.ItemSize.Height );
            tbcAurusOLED.Size = size;

            mDraggabaleControlBusy = false;
        }

        private void tbcAurusOLED_tabPageDragged( int oldIndex , int newIndex )
        {
            // MovePage returns, for each old button index, its new index, and needs a key for
            // every entry of mSwitchButtons. Each button gets its new index as Tag and is inserted
            // at that position, or appended when the list is still shorter.
            SortedList<int , int> sortedList = ( ( AURUS_OLED_Interface )mIInterface ).MovePage( oldIndex , newIndex );

            List<Button> tempSwitchBtnList = new List<Button>();

            for ( int i = 0 ; i < mSwitchButtons.Count ; i++ )
            {
                int j = sortedList[ i ];
                Button b = mSwitchButtons[ i ];
                b.Tag = j;
                if ( j >= tempSwitchBtnList.Count )
                    tempSwitchBtnList.Add( b );
                else
                    tempSwitchBtnList.Insert( j , b );
            }

            mSwitchButtons = tempSwitchBtnList;

            // An internal switch input keeps its slot and moves to the dropped page: input 19
            // (page 2, slot 3) dragged to page 0 becomes 3.
            if ( mInputType == DefForm.INTERNSWITCH_DEFFORM )
                mInputNr = ( mInputNr % 8 ) + ( newIndex * 8 );
        }

        /// <summary>
        /// Index 0 means no zone and 250 to 254 are panel states. Four groups follow, each of eight
        /// zones per row, with labels made of the group digit, the two-digit row and the zone: row
        /// 3, zone 5 of group 1 has index 29 and label "1035". Groups 1 and 3 have 16 rows (1 to
        /// 128, 257 to 384) and groups 2 and 4 have 15 rows (129 to 248, 385 to 504), so group 2
        /// ends below the state entries.
        /// </summary>
        private void FillCmbGalaxyZoneNr()
        {
            cmbGalaxyZoneNr.Items.Clear();
            cmbGalaxyZoneNr.Items.Add( new CmbObject( 0 , RsmInt.GetString( "GAL_NONE" ) ) );
            cmbGalaxyZoneNr.Items.Add( new CmbObject( 250 , RsmInt.GetString( "GAL_ALARM" ) ) );
            cmbGalaxyZoneNr.Items.Add( new CmbObject( 251 , RsmInt.GetString( "GAL_ARMED" ) ) );
            cmbGalaxyZoneNr.Items.Add( new CmbObject( 252 , RsmInt.GetString( "GAL_DISARMED" ) ) );
            cmbGalaxyZoneNr.Items.Add( new CmbObject( 253 , RsmInt.GetString( "GAL_PAR_ARMED" ) ) );
            cmbGalaxyZoneNr.Items.Add( new CmbObject( 254 , RsmInt.GetString( "GAL_PAR_DISARMED" ) ) );
            for ( int i = 0 ; i < 16 ; i++ )
                for ( int j = 1 ; j < 9 ; j++ )
                {
                    cmbGalaxyZoneNr.Items.Add( new CmbObject( ( i * 8 ) + j , "1" + i.ToString().PadLeft( 2 , '0' ) + j ) );
                }
            for ( int i = 0 ; i < 15 ; i++ )
                for ( int j = 1 ; j < 9 ; j++ )
                {
                    cmbGalaxyZoneNr.Items.Add( new CmbObject( ( 128 + ( i * 8 ) + j ) , "2" + i.ToString().PadLeft( 2 , '0' ) + j ) );
                }
            for ( int i = 0 ; i < 16 ; i++ )
                for ( int j = 1 ; j < 9 ; j++ )
                {
                    cmbGalaxyZoneNr.Items.Add( new CmbObject( ( 256 + ( i * 8 ) + j ) , "3" + i.ToString().PadLeft( 2 , '0' ) + j ) );
                }
            for ( int i = 0 ; i < 15 ; i++ )
                for ( int j = 1 ; j < 9 ; j++ )
                {
                    cmbGalaxyZoneNr.Items.Add( new CmbObject( ( 384 + ( i * 8 ) + j ) , "4" + i.ToString().PadLeft( 2 , '0' ) + j ) );
                }
        }
        private void cmbGalaxyZoneNr_SelectedIndexChanged( object sender , EventArgs e )
        {
            int zoneNr = ( ( CmbObject )cmbGalaxyZoneNr.SelectedItem ).Index;
            // Zone 0 clears function and load of the long set, hides the name fields and disables
            // the short function selector.
            if ( zoneNr == 0 )
            {
                mIInterface.GetFncSet( mInputNr , isShort: false ).mFnc = 0;
                mIInterface.GetFncSet( mInputNr , isShort: false ).Load = 0;
                txbGalaxyZoneName.Visible = false;
                lblGalaxyZoneName.Visible = false;
                dualFncSelectorButton.EnableShortFncSelector = false;
                return;
            }

            txbGalaxyZoneName.Visible = true;
            lblGalaxyZoneName.Visible = true;
            dualFncSelectorButton.EnableShortFncSelector = true;

            if ( seczones.ContainsKey( zoneNr ) )
                txbGalaxyZoneName.Text = seczones[ zoneNr ].Name;
            else
                txbGalaxyZoneName.Text = "";

            // Indexes below 256, including the state entries 250 to 254, become function 61 with
            // the index as load. Higher ones become function 189 with the index minus 256: zone
            // 300 gives load 44.
            if ( zoneNr < 256 )
            {
                mIInterface.GetFncSet( mInputNr , isShort: false ).mFnc = 61;
                mIInterface.GetFncSet( mInputNr , isShort: false ).Load = ( short )zoneNr;
            }
            else
            {
                mIInterface.GetFncSet( mInputNr , isShort: false ).mFnc = 189;
                mIInterface.GetFncSet( mInputNr , isShort: false ).Load = ( short )( zoneNr - 256 );
            }
        }
        private void txbGalaxyZoneName_Leave( object sender , EventArgs e )
        {
            // The trimmed name is stored under the selected zone number, and a new SecZone is
            // added when that number has no entry yet.
            string zoneName = txbGalaxyZoneName.Text.Trim();
            int zoneNr = ( ( CmbObject )cmbGalaxyZoneNr.SelectedItem ).Index;
            if ( seczones.ContainsKey( zoneNr ) )
                seczones[ zoneNr ].Name = zoneName;
            else
                seczones.Add( zoneNr , new SecZone( zoneName ) );
        }


        private void cmbTftBrightness_SelectedIndexChanged( object sender , EventArgs e )
        {
            // Like the other handlers that check InitForm, this one skips the write-back while the
            // form fills its controls.
            if ( InitForm )
                return;

            AURUS_TFT_Interface interf = ( AURUS_TFT_Interface )mIInterface;
            interf.setLedsOn( cmbTftBrightness.SelectedKey );
        }
        private void cmbTftDisplayOFFTimeout_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            AURUS_TFT_Interface interf = ( AURUS_TFT_Interface )mIInterface;
            interf.SetDisplayTimeOut( cmbTftDisplayOFFTimeout.SelectedKey );
        }
        private void chbAuditiveFeedback_CheckedChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;
            mIInterface.SetAuditiveFeedback( chbAuditiveFeedback.Checked );
        }

        private void chbMotionDetectorFeedBackOnIRLed_CheckedChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            AURUS_SENSE_Interface asp = ( AURUS_SENSE_Interface )mIInterface;
            asp.MotionDetectorFeedbackOnIRLed = chbMotionDetectorFeedBackOnIRLed.Checked;
        }

        private void SetMitsubishiSpeedTable()
        {
            dtgMitsubishiSpeed.DataSource = DoipTableManager.Instance.DoipTable.mitsubishiSpeeds.mSpeedTable;
        }

        private void cmbLedsOn_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            // The selected CmbObject's Index is the value written to the interface.
            AURUSInterface ai = ( AURUSInterface )mIInterface;
            ai.setLedsOn( ( ( CmbObject )cmbLedsOn.SelectedItem ).Index );
        }
        private void cmbLedsNight_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            AURUSInterface ai = ( AURUSInterface )mIInterface;
            ai.setLedsNight( ( ( CmbObject )cmbLedsNight.SelectedItem ).Index );
        }

        private void cmbOledOffTimeout_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            AURUS_OLED_BASE interf = ( AURUS_OLED_BASE )mIInterface;
            interf.SetDisplayTimeOut( ( ( CmbObject )cmbOledOffTimeout.SelectedItem ).Index );
        }
        private void cmbOledOffTimeout_Leave( object sender , EventArgs e )
        {
            DisplayOFFTimout_Leave( cmbOledOffTimeout );
        }
        private void cmbTftDisplayOFFTimeout_Leave( object sender , EventArgs e )
        {
            DisplayOFFTimout_Leave( cmbTftDisplayOFFTimeout );
        }
        private void DisplayOFFTimout_Leave( ComboBox sender )
        {
            // Only acts when the typed text matches no list item. A number from 1 to 60 is
            // applied; other numbers are ignored.
            if ( sender.SelectedIndex != -1 )
                return;

            try
            {
                int selected = int.Parse( sender.Text );

                if ( selected > 0 && selected <= 60 )
                {
                    SetDisplayTimeOutValue( selected );
                }
            }
            catch ( Exception )
            {
                // Text that is not a number makes int.Parse throw. Only the text "never" is then
                // handled, and it sets timeout 0 after two confirmations.
                if ( sender.Text.Equals( "never" ) )
                {
                    var dr = MessageBox.Show( "WARNING: This will shorten the lifetime of your AURUS Touch Panel\nOLED Display lifetime limited to about 1.5 years \nContinue?" , "CYLADEX " + RsmPro.GetString( "Domotic_System" ) ,
                MessageBoxButtons.OKCancel , MessageBoxIcon.Hand , MessageBoxDefaultButton.Button2 );

                    if ( dr == DialogResult.OK )
                    {
                        var dr2 = MessageBox.Show( "Are you really sure?" , "CYLADEX " + RsmPro.GetString( "Domotic_System" ) ,
                MessageBoxButtons.YesNo , MessageBoxIcon.Hand , MessageBoxDefaultButton.Button2 );

                        if ( dr2 == DialogResult.Yes )
                        {
                            SetDisplayTimeOutValue( 0 );
                        }
                    }

                }
            }
            finally
            {
                // The combo is always reset from the stored timeout, so rejected or cancelled
                // input is replaced by the current value.
                SelectDisplayOffTimeout();
            }
        }
        private void SetDisplayTimeOutValue( int timeout )
        {
            // Only TFT and OLED-base interfaces are expected here; any other kind fails the cast.
            if ( mIInterface is AURUS_TFT_Interface )
                ( ( AURUS_TFT_Interface )mIInterface ).SetDisplayTimeOut( timeout );
            else
                ( ( AURUS_OLED_BASE )mIInterface ).SetDisplayTimeOut( timeout );
        }
        private void chbOledLedsOff_CheckedChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            mIInterface.mFeedBackLedsOFF = chbOledLedsOff.Checked;
        }
        private void btnVertical_CheckedChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            // A checked btnVertical means orientation 0; otherwise the orientation is 1.
            if ( btnVertical.Checked )
                mIInterface.Orientation = 0;
            else
                mIInterface.Orientation = 1;

            if ( mIInterface is AURUS_OLED_Interface )
            {
                // For OLED panels the first button of the current page is clicked again (input 13
                // gives button 8). The options are rebuilt with InitForm set so their change
                // handlers do not write back.
                inputDescription.Rotated = btnHorizontal.Checked;
                BtnSwitch_Click( mSwitchButtons[ ( mInputNr / 8 ) * 8 ] , null );
                InitForm = true;
                SetButtonOptions();
                InitForm = false;
            }
            SetPicture();
            SetButtons();

            // After the redraw, the current input is selected again in the sensor list or in the
            // switch list.
            switch ( mInputType )
            {
                case DefForm.INTERNSENSOR_DEFFORM:
                    SetButtonSelectedState( mSensorButtons , mInputNr , true );
                    break;
                default:
                    SetButtonSelectedState( mSwitchButtons , mInputNr , true );
                    break;
            }
        }
        private void txbIDCode_Leave( object sender , EventArgs e )
        {
            // The code is padded with leading zeros to six characters and stored with its digits
            // reversed: "1234" becomes "001234" and TeltoNummer gets 4, 3, 2, 1, 0, 0. Only the
            // first six characters are read, and a non-digit makes int.Parse throw.
            string td = txbIDCode.Text.Trim();
            while ( td.Length < 6 )
            {
                td = "0" + td;
            }
            DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[ 0 ] = int.Parse( td.Substring( 5 , 1 ) );
            DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[ 1 ] = int.Parse( td.Substring( 4 , 1 ) );
            DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[ 2 ] = int.Parse( td.Substring( 3 , 1 ) );
            DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[ 3 ] = int.Parse( td.Substring( 2 , 1 ) );
            DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[ 4 ] = int.Parse( td.Substring( 1 , 1 ) );
            DoipTableManager.Instance.DoipTable.glbVar.TeltoNummer[ 5 ] = int.Parse( td.Substring( 0 , 1 ) );
        }

        /// <summary>
        /// Shows the control and places it in the given cell of tlpInterfaceOptions, spanning one
        /// cell unless other spans are passed.
        /// </summary>
        private void SetAdvancedOptionGroupBoxVisible( System.Windows.Forms.Control c , int column , int row , int columnSpan = 1 , int rowSpan = 1 )
        {
            c.Visible = true;
            tlpInterfaceOptions.SetCellPosition( c , new System.Windows.Forms.TableLayoutPanelCellPosition( column , row ) );
            tlpInterfaceOptions.SetColumnSpan( c , columnSpan );
            tlpInterfaceOptions.SetRowSpan( c , rowSpan );
        }
        /// <summary>
        /// Shows the stored timeout in the matching combo: 0 appears as the text "never". For OLED
        /// panels another value selects the item whose Index equals it, and the selection stays as
        /// it was when none matches. For TFT panels the value is set as SelectedKey.
        /// </summary>
        private void SelectDisplayOffTimeout()
        {
            if ( mIInterface is AURUS_OLED_BASE )
            {
                AURUS_OLED_BASE oled = ( AURUS_OLED_BASE )mIInterface;
                if ( oled.GetDisplayTimeOut() == 0 )
                    cmbOledOffTimeout.Text = "never";
                else
                    for ( int i = 0 ; i < cmbOledOffTimeout.Items.Count ; i++ )
                        if ( ( ( CmbObject )cmbOledOffTimeout.Items[ i ] ).Index == oled.GetDisplayTimeOut() )
                        {
                            cmbOledOffTimeout.SelectedIndex = i;
                            break;
                        }
            }
            else if ( mIInterface.Kind == Interfaces.AURUS_TFT )
            {
                AURUS_TFT_Interface t = ( AURUS_TFT_Interface )mIInterface;
                if ( t.GetDisplayTimeOut() == 0 )
                    ( ( Control )cmbTftDisplayOFFTimeout ).Text = "never";
                else
                    cmbTftDisplayOFFTimeout.SelectedKey = t.GetDisplayTimeOut();
            }
        }

        private void chbPorta_CheckedChanged( object sender , EventArgs e )
        {
            if ( InitForm )
                return;

            CardInputInterface cInt = ( CardInputInterface )mIInterface;
            cInt.PortaEnabled = chbPorta.Checked;
        }
    }
}
