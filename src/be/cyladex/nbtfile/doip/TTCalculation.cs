using System;
using System.Collections.Generic;
using be.cyladex.nbtbase.classes;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile.classes;
using be.cyladex.nbtfile.doip;
using be.cyladex.print.print;
using Nbt.Serialization;

namespace be.cyladex.nbtfile.doip {
    /// <summary>
    /// A calculation
    /// </summary>
    public class TTCalculation: TTDevice, INbtSerializable, IPrintable {

        #region private data

        private List<TTFncSet> fncsets;
        private List<MathOperators> operators;

        /// <summary>
        /// nummber of pages needed for the printed output
        /// </summary>
        public int RequiredPages {
            get {
                return 1;
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TTCalculation()
            : this("", 0) {
        }

        /// <summary>
        /// A calculation (function 23) with the given name and number and no function sets.
        /// </summary>
        public TTCalculation(string name, int nr)
            : base(name, 0, 23, (short) nr) {
            fncsets = new List<TTFncSet>();
            operators = new List<MathOperators>();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Sets a value of a function set at the zero based index
        /// </summary>
        /// <param name="functionSet">The <see cref="TTFncSet"/> to update the list at the specified index.</param>
        /// <param name="index">the index to set the values at.</param>
        public void SetFunctionSetAtIndex(TTFncSet functionSet, int index) {
            // A negative index is ignored silently and nothing is stored.
            if (index < 0) {
                return;
            }
            // The list is padded with empty sets up to index, so the Add below puts the new set
            // exactly at index. For example, with 1 set and index 3, two empty sets are added and
            // the new set goes to position 3.
            CheckFunctionSetList(index);
            if (fncsets.Count > index) {
                fncsets[index] = functionSet;
            } else {
                fncsets.Add(functionSet);
            }
        }

        /// <summary>
        /// Gets a function set of the current calculation at the given index.
        /// </summary>
        /// <param name="index"> The zero based index into the currently set function sets for this calculation.</param>
        /// <returns> <see cref="TTFncSet"/> defined at the given index.</returns>
        public TTFncSet GetFunctionSetAtIndex(int index) {
            if (index < 0) {
                return null;
            }
            // Reading past the end pads the list with empty sets, so a get can grow the
            // calculation and add sets that are later written.
            CheckFunctionSetList(index + 1);

            return fncsets[index];
        }

        /// <summary>
        /// Ensures the internal list of fnc sets has at least the given size.
        /// </summary>
        /// <param name="listSize">the minimum size the internal list needs to have.</param>
        private void CheckFunctionSetList(int listSize) {
            while (fncsets.Count < listSize) {
                fncsets.Add(new TTFncSet());
            }
        }

        /// <summary>
        /// Clone me.
        /// </summary>
        /// <returns> A copy of this instance.</returns>
        public override object Clone() {
            // A new calculation copies the name and number; the other address fields are set by
            // the two-argument constructor.
            TTCalculation ttc = new TTCalculation(String.Copy(Name), mAdres.mNr);
            foreach (TTFncSet fs in fncsets) {
                // Function sets are cloned, but operators are copied by value, since they are
                // enum-like values.
                ttc.fncsets.Add(fs.Clone());
            }
            foreach (MathOperators op in operators) {
                ttc.operators.Add(op);
            }
            return ttc;
        }

        internal override IEnumerable<TTFncSet> GetAllFunctionSets() {
            return this.fncsets;
        }

        public void InitFromNbt(string line, int version) {
            // Empty fields are dropped by the split, so an empty field shifts later indexes; field
            // 2 must be the number and field 3 the name.
            string[] lines = line.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // Calculations always use function 23 on central 0; WriteToNbt writes the same 23
                // back.
                mAdres.mFnc = 23;
                // A number above 32767 wraps when cast to short.
                mAdres.mNr = (short) int.Parse(lines[2]);
                mAdres.Centrale = (byte) 0;
                Name = lines[3];
        }

        public void ProcesLineFromNbt(string line, int version, bool fixAudioZoneLoad = false) {
            string[] lines = IniReader.SplitRecord(line);
            string tag = lines[0];

            // Only log-function lines add a function set; other tags are ignored.
            if (tag == Nbt.tsfLogFnc) {
                this.initFncNbt400(lines, version);
            }

        }

        #endregion

        private void initFncNbt400(string[] lines, int version) {
            TTFncSet fncset = new TTFncSet(lines);
            fncsets.Add(fncset);
        }

        public void WriteToNbt(NbtStreamWriter stwr, DoipTable table) {
            // When there is no name, a default made from the object tag and the number is written.
            string name = stwr.GetNameOrDefault(Name, Nbt.tsfObject + mAdres.mNr);
            stwr.WriteFields(Nbt.tsfHeader, 23, mAdres.mNr, name);
            foreach (TTFncSet set in fncsets) {
                // Sets are written in list order, including any empty sets added by padding.
                set.WriteToNbt(stwr, 'f');
            }
        }

        public void Print(PrintElement element, DoipTable tabel, int key, bool extended, int page) {
            ShortNames names = new ShortNames();
            element.AddData(GetDisplayString(true, true, tabel), "", 4, 1);
            element.AddBlankLine(6);
            foreach (TTFncSet set in fncsets) {
                // The set's function is cast to byte to index the short-name table, so it must
                // fall inside that table.
                element.AddText(new string[]{names.FncShort[(byte) set.mFnc], tabel.GetDisplayString(set.mCentrale, set.mFnc, set.Load)}, new int[]{10, 80}, 3);
            }
        }
    }
}
