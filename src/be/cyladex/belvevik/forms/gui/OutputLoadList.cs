/*
 * Hosts a column of load rows under a header and tracks which row and which output are active. The
 * constructor counts the rows the designer creates to fix the maximum, and it subscribes to each
 * row's property changes; a row reporting "Activated" becomes the active row. Setting the active
 * row highlights it, clears the others and copies its output into ActiveOutput. Setting
 * ActiveOutput looks up the matching row, so the two properties keep each other in step, and their
 * equality checks end the round trip. LoadCount hides the rows beyond the count and resizes the
 * control, while outputs, the names resource manager and the interface are pushed into every row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using be.cyladex.nbtbase.constants;
using be.cyladex.nbtfile;
using be.cyladex.nbtfile.doip;

namespace be.cyladex.belvevik.forms.gui
{
    public partial class OutputLoadList : UserControl, IDisposable, INotifyPropertyChanged
    {
        private TTOutput _activeOutput = null;
        private OutputLoadItem _activeOutputLoadItem = null;
        /// <summary>
        /// Set once in the constructor from the number of rows present after InitializeComponent.
        /// </summary>
        private readonly int _maximumLoadCount;
        /// <summary>
        /// Starts at 16, matching the designer rows, so all rows count as loads until LoadCount is
        /// set.
        /// </summary>
        private int _loadCount = 16;
        public int LoadCount
        {
            get { return _loadCount; }
            set
            {
                // Setting the same value still reapplies visibility and height, which refreshes
                // the layout without changing the count.
                if (value == _loadCount)
                {
                    this.ResetLoadsRows();
                    return;
                }

                // There is no lower bound; zero hides every row and leaves only the 20-pixel
                // header height.
                if (value > MaximumLoadCount)
                {
                    throw new IndexOutOfRangeException(string.Format("Maximum loads to configure is {0} ",MaximumLoadCount));
                }

                _loadCount = value;
                this.ResetLoadsRows();
                // With a single load, row 0 becomes the active row, and through
                // OnActiveOutputLoadItemChanged ActiveOutput becomes that row's output.
                if (_loadCount == 1)
                {
                    ActiveOutputLoadItem = this.Controls.OfType<OutputLoadItem>().First(x => x.LoadNumber == 0);
                }
            }
        }
        public int MaximumLoadCount
        {
            get { return _maximumLoadCount; }
        }
        public TTOutput ActiveOutput
        {
            get { return _activeOutput; }
            set
            {
                // This equality check ends the loop between this setter and ActiveOutputLoadItem,
                // which set each other.
                if (_activeOutput == value)
                    return;
                _activeOutput = value;
                OnActiveOutputChanged();
                FirePropertyChanged("ActiveOutput");
            }
        }
        public OutputLoadItem ActiveOutputLoadItem
        {
            get { return _activeOutputLoadItem; }
            set
            {
                if (value == _activeOutputLoadItem)
                    return;
                _activeOutputLoadItem = value;
                OnActiveOutputLoadItemChanged();
                FirePropertyChanged("ActiveOutputLoadItem");
            }
        }

        private bool _hightLightConrolOnFocus = true;
        public bool HightLightConrolOnFocus
        {
            get { return _hightLightConrolOnFocus; }
            set
            {
                _hightLightConrolOnFocus = value;
            }
        }
        
        /// <summary>
        /// Returns null when no row has that load number; rows hidden by LoadCount are still found.
        /// </summary>
        public OutputLoadItem this[int key]
        {
            get
            {
                return (from loadItem in this.Controls.OfType<OutputLoadItem>()
                        where loadItem.LoadNumber == key 
                        select loadItem).FirstOrDefault();
            }
        }
        /// <summary>
        /// Controls holds the rows from load 15 down to 0, so if several rows share an output, the
        /// highest load number wins. A null key matches a row with no output.
        /// </summary>
        public OutputLoadItem this[TTOutput key]
        {
            get
            {
                return (from loadItem in this.Controls.OfType<OutputLoadItem>()
                        where loadItem.Output == key
                        select loadItem).FirstOrDefault();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public OutputLoadList()
        {
            InitializeComponent();

            // All designer rows are counted, hidden or not.
            _maximumLoadCount = this.Controls.OfType<OutputLoadItem>().Count(); 
            foreach (var control in this.Controls.OfType<OutputLoadItem>())
            {
                control.PropertyChanged += new PropertyChangedEventHandler(Control_PropertyChanged);
            }
        }

        /// <summary>
        /// As an explicit IDisposable implementation, this runs when the control is disposed
        /// through an IDisposable reference. Rows are unsubscribed before being disposed; a new
        /// delegate on the same method and target removes the earlier one.
        /// </summary>
        void IDisposable.Dispose()
        {
            foreach (var control in this.Controls.OfType<OutputLoadItem>())
            {
                control.PropertyChanged -= new PropertyChangedEventHandler(Control_PropertyChanged);
            }

            foreach (Control control in this.Controls.OfType<OutputLoadItem>())
            {
                ((IDisposable)control).Dispose();
            }

            base.Dispose();
        }

        public void SetOutputs(IList<TTOutput> sortedOutputs)
        {
            // Ordering by load number makes sortedOutputs[i] land on load i, whatever the control
            // order. The list must hold one entry per row, hidden rows included.
            OutputLoadItem[] loads =  this.Controls.OfType<OutputLoadItem>().OrderBy(x => x.LoadNumber).ToArray();

            if (loads.Count() != sortedOutputs.Count)
            {
                throw new ArgumentException(string.Format("sortedOutputs does not containt {0} elements", MaximumLoadCount)); 
            }

            for (var i = 0; i < loads.Count();i++)
            {
                loads[i].Output = sortedOutputs[i];
            }
        }

        /// <summary>
        /// Keys are load numbers; keys with no row, such as 16 or -1, are skipped, and rows not
        /// named keep their output.
        /// </summary>
        public void SetOutputs(Dictionary<int, TTOutput> outputs)
        {
            foreach (KeyValuePair<int,TTOutput> output in outputs)
            {
                OutputLoadItem item =
                    this.Controls.OfType<OutputLoadItem>().FirstOrDefault(x => x.LoadNumber == output.Key);
                if (item != null)
                {
                    item.Output = output.Value;
                }
            }
        }

        public void SetNamesResourceManager(ResourceManager resourceManager)
        {
            foreach (var control in this.Controls.OfType<OutputLoadItem>())
            {
                control.RmsNames = resourceManager;
            }
        }
        public void SetTTInterface(Interfaces ttInterface)
        {
            foreach (var control in this.Controls.OfType<OutputLoadItem>())
            {
                control.TTInterface = ttInterface;
            }
        }


        /// <summary>
        /// Rows are counted from 1 in load order. With LoadCount 3, loads 0–2 show and the height
        /// becomes 20 + 25 × 3 = 95, the header plus one 25-pixel row per load.
        /// </summary>
        private void ResetLoadsRows()
        {
            int index = 1;
            foreach (var row in this.Controls.OfType<OutputLoadItem>().OrderBy(x => x.LoadNumber))
            {
                row.Visible = (index <= LoadCount);
                index++;
            }
            this.Size = new System.Drawing.Size(this.Size.Width, 20 + 25 * LoadCount);
        }

        public IEnumerable<OutputLoadItem> GetOuptItems()
        {
            // Returns a list built at call time of the rows below LoadCount, which are the visible
            // ones, in load order.
            return this.Controls.OfType<OutputLoadItem>().Where((temp) => temp.LoadNumber < this.LoadCount).OrderBy((temp) => temp.LoadNumber).ToList();
        }

        private void Control_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the Activated notification selects a row; other row property changes are
            // ignored.
            if (e.PropertyName == "Activated")
            {
                ActiveOutputLoadItem = sender as OutputLoadItem;
            }
        }

        private void OnActiveOutputChanged()
        {
            // Nothing happens when the active row already holds this output, which ends the round
            // trip from OnActiveOutputLoadItemChanged.
            if (ActiveOutputLoadItem != null && ActiveOutputLoadItem.Output == ActiveOutput)
            {
                return;
            }

            // With one load, row 0 is reused to show whichever output is active. Otherwise, the
            // row holding the output becomes active, or null if none does.
            if (LoadCount == 1)
            {
                this.Controls.OfType<OutputLoadItem>().Where((x) => x.LoadNumber == 0).First().Output = ActiveOutput;
            }
            else
            {
                ActiveOutputLoadItem = this.Controls.OfType<OutputLoadItem>().FirstOrDefault(x => x.Output == ActiveOutput); 
            }
        }
        private void OnActiveOutputLoadItemChanged()
        {
            foreach (OutputLoadItem row in this.Controls.OfType<OutputLoadItem>())
            {
                if (row == ActiveOutputLoadItem)
                {
                    // When highlighting is off, no row is highlighted or cleared, but ActiveOutput
                    // still follows the active row.
                    if (HightLightConrolOnFocus)
                    {
                        row.HighLightControl();
                    }
                    ActiveOutput = row.Output;
                }
                else if (HightLightConrolOnFocus)
                {
                    row.ResetHightLightControl();
                }
            }
        }

        private void FirePropertyChanged(string propertyName)
        {
            // Does nothing when no handler is attached.
            if (PropertyChanged == null)
                return;

            this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
