/*
 * Opens the create or edit dialog for a function picked in a list, choosing the form by a numeric
 * function code. Handle_Edit_Press handles some codes itself: it finds the device, or the output
 * interface whose channel range holds logical number ld on central unit cen, and opens that
 * interface's definition form on the matching button. Other codes go to CreateForm, which maps
 * codes to dedicated forms. An unmapped code raises NotSupportedException, the only exception
 * passed on, and other exceptions are swallowed. TryHandle_Edit_Press swallows that one too.
 */
using System;
using System.Windows.Forms;
using be.cyladex.nbtfile.doip;
using be.cyladex.nbtfile.doip.motors;
using be.cyladex.belvevik.forms;
using be.cyladex.nbtbase.constants;

namespace be.cyladex.belvevik.Classes
{
    class FunctionSelectorButtonHandler
    {
		// ****** Button Press Functions ******
		internal static void Handle_New_Press(DoipTable tabel, FormList FrmList, int fnc)
		{
			try
			{
				// CreateForm gets -1 as the logical number here; for a code it doesn't map it
				// returns null, and no dialog opens and no error is shown.
				Form frmNew = CreateForm(FrmList, fnc, -1);
				if (frmNew != null)
					frmNew.ShowDialog();
			}
			catch (Exception ex) { MessageBox.Show(ex.Message); };
		}

		internal
		static void TryHandle_Edit_Press(DoipTable tabel, FormList FrmList, int fnc, int ld, int cen)
		{
			try
			{ Handle_Edit_Press(tabel, FrmList, fnc, ld, cen); }
			catch (Exception) { }
		}

		internal static void Handle_Edit_Press(DoipTable tabel, FormList FrmList, int fnc, int ld, int cen)
		{
			try
			{
				Form frmEdit = null;
				switch (fnc)
				{
			        case 12:		// Motion Detector
				        {
						    TTMotionDetector tDev = (TTMotionDetector)tabel.TryGetDevice(cen, fnc, ld);
						    // The input interface form is used only when the detector exists, has
						    // an interface address, and that address's hash is a key in
						    // iinterfaces; otherwise the two-function form opens.
						    if (tDev != null && tDev.InterfaceAddress != null && tabel.iinterfaces.ContainsKey(tDev.InterfaceAddress.GetHashCode()))
						    {
							    frmEdit = new FormInputDef(tDev.InterfaceAddress.GetHashCode(), FrmList);
							    ((FormInputDef)frmEdit).SetActiveInput(8, DefForm.TWO_FNC);
						    }
						    else
							    frmEdit = new FormTwoFnc(ld, FrmList, fnc);
				            break;
				        }
					case 6: //Motors
					case 55:
						fnc = 6; //ensure that fnc = motorfnc

						// Motor functions are looked up by ld alone first, then by ld with the
						// unit number in the upper bits: ld 3 on unit 2 gives 3 | (2 << 16) =
						// 131075. If both fail, the interfaces are searched for a motor range that
						// holds ld.
						if (tabel.motorfncs.ContainsKey(ld))
						    frmEdit = new FormMotors(ld, FrmList);
						else if (tabel.motorfncs.ContainsKey(ld | (cen << 16)))
                            frmEdit = new FormMotors(ld | (cen << 16), FrmList);
						else // CHECK EVERY INTERFACE
							foreach (OutputInterface oInter in tabel.ointerfaces.Values)
								if (oInter.mMotCount > 0 && oInter.Address.CentralUnit == cen &&
                                        oInter.mMotStart <= ld && oInter.mMotStart + oInter.mMotCount > ld)
								{
									// The range test keeps start <= ld < start + count. With
									// mMotStart 4 and mMotCount 3, ld 5 matches and selects button
									// 5 - 4 = 1.
									frmEdit = new FormOutputDef(oInter.GetKind(), (oInter.Address.GetHashCode()), FrmList, tabel.centrales[cen]);
									((FormOutputDef)frmEdit).SetActiveButton(ld - oInter.mMotStart);
									// This leaves only the foreach, so the first matching
									// interface in the dictionary's order wins; the break that
									// follows ends the case.
									break;
								}
						break;
					case 1: //RELAY
						foreach (OutputInterface oInter in tabel.ointerfaces.Values)
							if (oInter.mRelCount > 0 && oInter.Address.CentralUnit == cen &&
                                    oInter.mRelStart <= ld && oInter.mRelStart + oInter.mRelCount > ld)
							{
								frmEdit = new FormOutputDef(oInter.GetKind(), (oInter.Address.GetHashCode()), FrmList, tabel.centrales[cen]);
								((FormOutputDef)frmEdit).SetActiveButton(ld - oInter.mRelStart);
								break;
							}
						break;
					case 2: //DIMMER
						foreach (OutputInterface oInter in tabel.ointerfaces.Values)
							if (oInter.mDimCount > 0 && oInter.Address.CentralUnit == cen &&
                                    oInter.mDimStart <= ld && oInter.mDimStart + oInter.mDimCount > ld)
							{
								frmEdit = new FormOutputDef(oInter.GetKind(), (oInter.Address.GetHashCode()), FrmList, tabel.centrales[cen]);
								((FormOutputDef)frmEdit).SetActiveButton(ld - oInter.mDimStart);
								break;
							}
						break;
					case 22: //FANCOIL
						{
							OutputInterface oInter = tabel.GetInterfaceFromFanCoil(ld);
							if (oInter != null)
								frmEdit = new FormOutputDef(oInter.GetKind(), (oInter.Address.GetHashCode()), FrmList, tabel.centrales[cen]);
							break;
						}
					case 19: //CEILINGFAN
						{
							OutputInterface oInter = tabel.GetInterfaceFromCeilingFan(ld);
							if (oInter != null)
							{
								frmEdit = new FormOutputDef(oInter.GetKind(), (oInter.Address.GetHashCode()), FrmList, tabel.centrales[cen]);
								// The button is the offset of ld from the interface's first fan; a
								// negative offset leaves the form's default button.
								int butNr = ld - oInter.mFanStart;
								if (butNr >= 0 && butNr <= oInter.mFans.Count)
									((FormOutputDef)frmEdit).SetActiveButton(butNr);
							}
							else
								frmEdit = new FormVentilation(ld, FrmList);
							break;
						}
					default:
						frmEdit = CreateForm(FrmList, fnc, ld);
						// An unmapped code throws, and the catch below rethrows only this
						// exception type, so the caller learns that the code has no editor.
						if (frmEdit == null)
							throw new NotSupportedException();
						break;
				}
				if (frmEdit != null)
					frmEdit.ShowDialog();
			}
			catch (NotSupportedException)
			{ throw; }
			catch (Exception) { }
		}

		/// <summary>
		/// Handle_Edit_Press handles codes 6, 55 and 12 before reaching its default branch, so here
		/// those codes come only through Handle_New_Press.
		/// </summary>
		private static Form CreateForm(FormList FrmList, int fnc, int ld)
		{
			switch (fnc)
			{
				case 8:
				case 9:
				case 118:
					return new FormLMD(ld, FrmList, fnc);
				case 10:
					return new FormGMD(ld, FrmList);
				case 217:
					return new FormRGB(ld, FrmList);

				case 3:
				case 4:
				case 5:
				case 7:
				case 11:
				case 12:
					return new FormTwoFnc(ld, FrmList, fnc);
				case 23:
					return new FormCalculation(ld, FrmList);
				case 6:
				case 55:
					return new FormMotors(ld, FrmList);
				case 15:
					return new FormFlag(ld, FrmList);
				case 60:
					return new FormCondition(ld, FrmList);
				case 54:
					return new FormMessage(ld, FrmList);
				default:
					return null;
			}

		}
		// >>>>>>>>******* MAIN Form **********
		internal static void Handle_Edit_Press(DoipTable tabel, FormMain FrmMain, int fnc, int ld, int cen, int listType)
		{
			Handle_Edit_Press(tabel, new FormList(FrmMain, listType), fnc, ld, cen);
		}
	}
}
