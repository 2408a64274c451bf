/*
 * Configures digital-input interfaces of several hardware kinds by overriding the shared
 * InputInterface members, most of which branch on Kind. Counts, start offsets, button class,
 * image, default name, type code and print layout are each chosen from Kind, with the base result
 * or a fixed default such as null or 0 for kinds a member does not name. Printing starts in
 * PrintButtons, which picks a per-kind loop and hands each slot either to the PrintButton
 * overloads or, for unset slots, to PrintEmptyInput. The PrintButton overloads add a label and
 * looked-up texts before passing everything on to a longer overload. GEN_I8DI_PB is paired with
 * one extra DALI_DALI_8 interface, which also shapes ChangeAddress and GetMaxExtraCount.
 */
namespace be.cyladex.nbtfile.doip.interfaces {
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Drawing;
    using be.cyladex.print.print;
    using be.cyladex.nbtbase.constants;
    using be.cyladex.nbtfile.classes;
    using System.Resources;

    /// <summary>
    /// Kind is read afresh on each call, so every answer below follows the interface kind given at
    /// construction.
    /// </summary>
    public class DigitalInputInterface : InputInterface {
        /// <summary>
        /// Internal, so instances are created only from inside this assembly; kind and fillDefaults
        /// pass straight to InputInterface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DigitalInputInterface(int kind, bool fillDefaults) : 
                base(kind, fillDefaults) {
        }

        public override int RequiredPages {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Eight buttons fit on a page, rounded up: 17 buttons give Ceiling(2.125) = 3
                // pages, 8 give 1, and an empty list gives 0. Dividing by 8.0 keeps the fraction
                // that integer division would drop.
                return ((int)(Math.Ceiling((mButtons.Count / 8.0))));
            }
        }

        public override int TotalInputCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // GEN_I8DI_PB reports a fixed 16 here, while InitializeCounts sets its mInpCount
                // to 8; every other kind uses the base total.
                if (Kind == Interfaces.GEN_I8DI_PB) {
                    return 16;
                }
                return base.TotalInputCount;
            }
        }

        public override int TotalSensorZoneCount {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                // Same fixed 16 as TotalInputCount for GEN_I8DI_PB; other kinds use the base
                // value.
                if (Kind == Interfaces.GEN_I8DI_PB) {
                    return 16;
                }
                return base.TotalSensorZoneCount;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void InitializeCounts() {
            // The nested negated tests resolve to four cases. BS4_4DI gets 16 inputs and 16
            // sensors, and GEN_I8DI_PB and DALI_DALI_8 get 8 of each. KNX_I4DIS sets only the
            // input count to 4, leaving mSensCount as it was. Any other kind falls back to the
            // base counts.
            Interfaces a = Kind;
            if (((a != Interfaces.BS4_4DI))) {
                if (((a != Interfaces.GEN_I8DI_PB) 
                            && (a != Interfaces.DALI_DALI_8))) {
                    if ((a != Interfaces.KNX_I4DIS)) {
                        base.InitializeCounts();
                    }
                    else {
                        mInpCount = 4;
                    }
                }
                else {
                    mInpCount = 8;
                    mSensCount = 8;
                }
            }
            else {
                mInpCount = 16;
                mSensCount = 16;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override TTButton CreateButton(int i) {
            Interfaces a = Kind;
            // Maps kind to button class. GEN_I20DI_PB gets DigitalInput, GEN_I20DI_IW and
            // AURUS_TFT320x240 get DigitalSignalInput, and GEN_I8DI_PB, DALI_DALI_8 and BS4_4DI
            // get PulseCounterButton. Anything else gets InputButton. The index i is not read, so
            // every slot of one interface gets the same class.
            if (((a != Interfaces.GEN_I20DI_PB))) {
                if (((a != Interfaces.GEN_I20DI_IW) 
                            && (a != Interfaces.AURUS_TFT320x240))) {
                    if (((a != Interfaces.GEN_I8DI_PB) 
                                && ((a != Interfaces.DALI_DALI_8) 
                                && (a != Interfaces.BS4_4DI)))) {
                        return new InputButtons.InputButton();
                    }
                    return new PulseCounterButtons.PulseCounterButton();
                }
                return new DigitalSignalInputs.DigitalSignalInput();
            }
            return new DigitalInputs.DigitalInput();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void SetStartOffsets_Internal(InputStartOffsets offsets) {
            // Three outcomes follow from the nested tests. The GEN_I20DI, AURUS_TFT320x240 and KNX
            // kinds named in the first three tests set only mInpStart. GEN_I8DI_PB, DALI_DALI_8
            // and BS4_4DI set both mSensStart and mInpStart.
            Interfaces a = Kind;
            if (((a != Interfaces.GEN_I20DI_PB))) {
                if (((a != Interfaces.GEN_I20DI_IW) 
                            && ((a != Interfaces.GEN_I20DI_F) 
                            && ((a != Interfaces.GEN_I20DI_FN) 
                            && (a != Interfaces.GEN_I20DI_N))))) {
                    if (((a != Interfaces.GEN_I20DI_CN) 
                                && ((a != Interfaces.AURUS_TFT320x240) 
                                && ((a != Interfaces.KNX_I4DI) 
                                && ((a != Interfaces.KNX_I4DIK) 
                                && (a != Interfaces.KNX_I4DIS)))))) {
                        if (((a == Interfaces.GEN_I8DI_PB) 
                                    || ((a == Interfaces.DALI_DALI_8) 
                                    || (a == Interfaces.BS4_4DI)))) {
                            mSensStart = offsets.SensorStart;
                            mInpStart = offsets.InpStart;
                        }
                        // A kind named in none of the tests reaches this return with both start
                        // fields unchanged.
                        return;
                    }
                }
            }
            mInpStart = offsets.InpStart;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override bool IsAudioInput(int i) {
            Interfaces a = Kind;
            // The answer depends only on Kind, so for AURUS_TFT320x240 every input counts as
            // audio, whatever i is.
            return (a == Interfaces.AURUS_TFT320x240);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool HasAudSens() {
            Interfaces a = Kind;
            // True only for GEN_I20DI_IW and AURUS_TFT320x240, the same two kinds that
            // PrintButtons prints with the remote flag set.
            if (((a != Interfaces.GEN_I20DI_IW) 
                        && (a != Interfaces.AURUS_TFT320x240))) {
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Image GetImage(ResourceManager RsmPic) {
            // Looks up one image per kind by resource key. A kind with no branch returns null, and
            // so does a key the ResourceManager cannot find, since GetObject returns null for a
            // missing name. The cast throws if the stored object is not an Image.
            Image a = null;
            Interfaces b = Kind;
            if ((b == Interfaces.KNX_I4DI)) {
                a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47300))));
            }
            else {
                if ((b == Interfaces.KNX_I4DIK)) {
                    a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47324))));
                }
                else {
                    if ((b == Interfaces.KNX_I4DIS)) {
                        a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47348))));
                    }
                    else {
                        if ((b == Interfaces.GEN_I20DI_F)) {
                            a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47372))));
                        }
                        else {
                            if ((b == Interfaces.GEN_I20DI_FN)) {
                                a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47396))));
                            }
                            else {
                                if ((b == Interfaces.GEN_I20DI_N)) {
                                    a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47420))));
                                }
                                else {
                                    if ((b == Interfaces.GEN_I20DI_CN)) {
                                        a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47444))));
                                    }
                                    else {
                                        if ((b == Interfaces.DALI_4I)) {
                                            // DALI_4I and AURUS_I_4DI4S have an image here but no
                                            // case in any other member of this class.
                                            a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(45070))));
                                        }
                                        else {
                                            if ((b == Interfaces.AURUS_I_4DI4S)) {
                                                a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(45094))));
                                            }
                                            else {
                                                if ((b == Interfaces.GEN_I20DI_PB)) {
                                                    a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47468))));
                                                }
                                                else {
                                                    if (((b == Interfaces.GEN_I8DI_PB) 
                                                                || (b == Interfaces.DALI_DALI_8))) {
                                                        // GEN_I8DI_PB and DALI_DALI_8 share one image key.
                                                        a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47488))));
                                                    }
                                                    else {
                                                        if ((b == Interfaces.BS4_4DI)) {
                                                            a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47508))));
                                                        }
                                                        else {
                                                            if ((b == Interfaces.GEN_I20DI_IW)) {
                                                                a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47528))));
                                                            }
                                                            else {
                                                                if ((b == Interfaces.AURUS_TFT320x240)) {
                                                                    a = ((Image)(RsmPic.GetObject(StringResources.Text2.w2UHOl9QbT(47548))));
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return a;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override void ChangeAddress(BusAdres address, DoipTable table) {
            // For GEN_I8DI_PB, the table entry keyed one past the current address hash is moved to
            // one past the new address hash. For example, hashes 20 and 35 move entry 21 to 36.
            // Address is read here, before the base call runs.
            if ((Kind == Interfaces.GEN_I8DI_PB)) {
                table.ChangeAddresForInputInterface((Address.GetHashCode() + 1), (address.GetHashCode() + 1));
            }
            base.ChangeAddress(address, table);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void PrintButtons(PrintElement element, DoipTable tabel, int page) {
            // Chooses which slots to print and which flags to pass per kind. A kind that matches
            // no branch prints nothing.
            Interfaces a = Kind;
            int b;
            int c;
            int e;
            // The F, FN, N, CN and KNX kinds print every button in mButtons with the inverted flag
            // set and a final text that no other branch uses.
            if (((a == Interfaces.GEN_I20DI_F) 
                        || ((a == Interfaces.GEN_I20DI_FN) 
                        || ((a == Interfaces.GEN_I20DI_N) 
                        || ((a == Interfaces.GEN_I20DI_CN) 
                        || ((a == Interfaces.KNX_I4DI) 
                        || ((a == Interfaces.KNX_I4DIK) 
                        || (a == Interfaces.KNX_I4DIS)))))))) {
                for (c = 0; (c < mButtons.Count); c++) {
                    PrintButton(element, c, true, true, false, true, true, true, tabel, StringResources.Text2.w2UHOl9QbT(47568));
                }
                return;
            }
            if ((a == Interfaces.GEN_I20DI_PB)) {
                // GEN_I20DI_PB prints a fixed eight slots with inverted cleared, whatever
                // mButtons.Count is.
                for (e = 0; (e < 8); e++) {
                    PrintButton(element, e, true, true, false, true, false, true, tabel, StringResources.Text2.w2UHOl9QbT(46592));
                }
                return;
            }
            if (((a == Interfaces.GEN_I20DI_IW) 
                        || (a == Interfaces.AURUS_TFT320x240))) {
                // Like the branch above, but the remote flag is set for these two audio-capable
                // kinds.
                for (e = 0; (e < 8); e++) {
                    PrintButton(element, e, true, true, true, true, false, true, tabel, StringResources.Text2.w2UHOl9QbT(46592));
                }
                return;
            }
            if (((a == Interfaces.GEN_I8DI_PB) 
                        || (a == Interfaces.BS4_4DI))) {
                // The page number is 1-based, so page 2 covers indices 8 to 15. The end is capped
                // at mButtons.Count: with 12 buttons, page 2 prints 8 to 11, and a page past the
                // end prints nothing.
                c = (8 
                            * (page - 1));
                b = (8 + (8 
                            * (page - 1)));
                if ((b > mButtons.Count)) {
                    b = mButtons.Count;
                }
                for (e = c; (e < b); e++) {
                    // A null slot still prints, through PrintEmptyInput, so that a sensor zone
                    // tied to that input appears on the page.
                    if ((mButtons[e] != null)) {
                        PrintButton(element, e, true, true, false, true, true, true, tabel, StringResources.Text2.w2UHOl9QbT(46592));
                        continue;
                    }
                    PrintEmptyInput(element, e, tabel);
                }
                return;
            }
            if ((a == Interfaces.DALI_DALI_8)) {
                for (e = 0; (e < 8); e++) {
                    if ((mButtons[e] != null)) {
                        // DALI_DALI_8 labels its eight slots 9 to 16 instead of 1 to 8, so index 0
                        // prints as "9".
                        PrintButton(element, e, (e + 9).ToString(), true, true, false, true, true, true, tabel, StringResources.Text2.w2UHOl9QbT(46592));
                        continue;
                    }
                    PrintEmptyInput(element, e, tabel);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal override bool CanUsePulseCounter() {
            // DALI_DALI_8 is excluded outright; every other kind gets the base answer.
            if ((Kind == Interfaces.DALI_DALI_8)) {
                return false;
            }
            return base.CanUsePulseCounter();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void AddExtraInterfaces(DoipTable table) {
            // Only GEN_I8DI_PB adds an extra interface, of kind DALI_DALI_8, through the
            // two-argument overload. GetMaxExtraCount allows exactly one for this kind.
            if ((Kind == Interfaces.GEN_I8DI_PB)) {
                AddExtraInterfaces(table, (int)Interfaces.DALI_DALI_8);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void PrintButton(PrintElement element, int index, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge, DoipTable tabel, string knop) {
            // Uses the 1-based position as the printed label, so index 0 prints as "1".
            this.PrintButton(element, index, (index + 1).ToString(), kort, lang, remote, button, inverted, edge, tabel, knop);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected void PrintButton(PrintElement element, int index, string printindex, bool kort, bool lang, bool remote, bool button, bool inverted, bool edge, DoipTable tabel, string knop) {
            // A new ResourceManager is built on every call. The two looked-up strings each get the
            // same suffix appended and are passed on as extra texts alongside knop.
            ResourceManager a = new ResourceManager(StringResources.Text2.w2UHOl9QbT(2166), typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            this.PrintButton(element, index, printindex, kort, lang, remote, button, inverted, edge, tabel, (a.GetString(StringResources.Text2.w2UHOl9QbT(20614)) + StringResources.Text2.w2UHOl9QbT(2278)), (a.GetString(StringResources.Text2.w2UHOl9QbT(20628)) + StringResources.Text2.w2UHOl9QbT(2278)), knop);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PrintEmptyInput(PrintElement element, int index, DoipTable tabel) {
            // Prints a leading spacer and a closing blank line. Between them comes a line with the
            // zone address and name only if a sensor is mapped to this input index, so an input
            // without a sensor yields just the two blank lines.
            ResourceManager names = new ResourceManager(StringResources.Text2.w2UHOl9QbT(2166), typeof(be.cyladex.resources.Resources.BelvevikNames).Assembly);
            element.AddBlankLine(6);
            if (mSensors.ContainsValue(index)) {
                // mSensors holds input indices as values, so the sensor key is found by reverse
                // lookup. If several sensors map to the same index, IndexOfValue returns the first
                // one. The same key then indexes tabel.sensors for the name.
                int sensorKey = mSensors.Keys[mSensors.IndexOfValue(index)];
                string zoneAddress = TTSensor.getZoneAdres(sensorKey, tabel);
                element.AddData((((names.GetString(StringResources.Text2.w2UHOl9QbT(4858)) + StringResources.Text2.w2UHOl9QbT(1966)) 
                                    + zoneAddress) 
                                    + StringResources.Text2.w2UHOl9QbT(2278)), tabel.sensors[sensorKey].Name, 3, 10);
            }
            element.AddBlankLine();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<ConfigurableInputFunctions> ConfigurableFunctionsForInput(int inputNr, DefForm inputType) {
            // Every input of every kind offers the same two functions, button then pulse; inputNr
            // and inputType are not read.
            List<ConfigurableInputFunctions> a = new List<ConfigurableInputFunctions>();
            a.Add(ConfigurableInputFunctions.BUTTON);
            a.Add(ConfigurableInputFunctions.PULSE);
            return a;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetMaxExtraCount() {
            // One extra interface for GEN_I8DI_PB, matching the single DALI_DALI_8 that
            // AddExtraInterfaces adds; other kinds use the base limit.
            if ((Kind == Interfaces.GEN_I8DI_PB)) {
                return 1;
            }
            return base.GetMaxExtraCount();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool DigitalInputUsedAsPulseCounter(int key) {
            // For the three kinds that get PulseCounterButton objects, an input whose key has no
            // button counts as used as a pulse counter. Every other kind returns false.
            return (((Kind == Interfaces.GEN_I8DI_PB) 
                        || ((Kind == Interfaces.DALI_DALI_8) 
                        || (Kind == Interfaces.BS4_4DI))) 
                        && (GetButtonForKey(key) == null));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int GetTDS() {
            // Returns a fixed code per kind, with GEN_I8DI_PB and DALI_DALI_8 sharing one code.
            // Kinds not listed return 0.
            Interfaces a = Kind;
            if ((a == Interfaces.GEN_I20DI_PB)) {
                return 12118;
            }
            if ((a == Interfaces.GEN_I20DI_IW)) {
                return 12128;
            }
            if (((a == Interfaces.GEN_I8DI_PB) 
                        || (a == Interfaces.DALI_DALI_8))) {
                return 12116;
            }
            if ((a == Interfaces.AURUS_TFT320x240)) {
                return 12127;
            }
            if ((a == Interfaces.BS4_4DI)) {
                return 12117;
            }
            return 0;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override string GetInterfaceDefaultName(ResourceManager RsmInt) {
            // Picks a resource key per kind. The KNX kinds and BS4_4DI reuse the keys that
            // GetImage uses for their images, read here through a different ResourceManager.
            // Unlisted kinds, including GEN_I20DI_PB, GEN_I20DI_IW and AURUS_TFT320x240, use the
            // base default name.
            Interfaces a = Kind;
            if ((a == Interfaces.KNX_I4DI)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47300));
            }
            if ((a == Interfaces.KNX_I4DIK)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47324));
            }
            if ((a == Interfaces.KNX_I4DIS)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47348));
            }
            if ((a == Interfaces.GEN_I20DI_F)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47584));
            }
            if ((a == Interfaces.GEN_I20DI_FN)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47608));
            }
            if ((a == Interfaces.GEN_I20DI_N)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47632));
            }
            if ((a == Interfaces.GEN_I20DI_CN)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47656));
            }
            if ((a == Interfaces.DALI_DALI_8)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47680));
            }
            if ((a == Interfaces.GEN_I8DI_PB)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47702));
            }
            if ((a == Interfaces.BS4_4DI)) {
                return RsmInt.GetString(StringResources.Text2.w2UHOl9QbT(47508));
            }
            return base.GetInterfaceDefaultName(RsmInt);
        }
    }
}
