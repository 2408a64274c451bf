/*
 * Holds an HVAC unit's mode checkboxes, swing flag, speed count and auto-speed flag, and raises
 * PropertyChanged so bound views can follow them. The four Has* mode properties each look up a
 * checkbox in Modes by its Sensors value, and swing is only kept while the Sensors.NO or
 * Sensors.TEMP checkbox is checked. Setting SpeedCount to SPEED_NOCONTROL clears HasAutoSpeed and
 * blocks later attempts to set it. Clone copies these settings into a fresh instance with its own
 * Modes list.
 */
using System;
using System.ComponentModel;
using System.Resources;
using be.cyladex.nbtbase.constants;
using be.cyladex.resources.Resources;

namespace be.cyladex.nbtbase.classes
{
    public class HvacModeAndSpeedProperties : INotifyPropertyChanged, ICloneable
    {
        public const string HAS_AUTO_SPEED_PROPERTY = "HasAutoSpeed";

        public const string CAN_HAVE_AUTOSPEED_PROPERTY = "CanHaveAutoSpeed";

        public const string SPEED_COUNT_PROPERTY = "SpeedCount";

        public const string HAS_SWING_PROPERTY = "HasSwing";

        private BindingList<CheckBoxObject> modes;

        private bool hasSwing;

        private SensorSpeeds speedCount;

        private bool hasAutoSpeed;

        public BindingList<CheckBoxObject> Modes
		{
			get
			{
				return modes;
			}
			set
			{
				modes = value;
			}
		}

		public bool HasCooling
		{
			get
			{
				return IsModeChecked(Sensors.TEMP);
			}
		}

		public bool HasHeating
		{
			get
			{
				return IsModeChecked(Sensors.NO);
			}
		}

		public bool HasVentilation
		{
			get
			{
				return IsModeChecked(Sensors.VOCHT);
			}
		}

		public bool HasDry
		{
			get
			{
				return IsModeChecked(Sensors.DARK);
			}
		}

		/// <summary>
		/// Reads false whenever neither heating nor cooling is checked, even if the backing field
		/// still holds true.
		/// </summary>
		public bool HasSwing
		{
			get
			{
				if (HasHeating || HasCooling)
				{
					return hasSwing;
				}
				return false;
			}
			set
			{
				// With no heating or cooling the value is forced to false, and the event is raised
				// even if nothing changed.
				if (!HasHeating && !HasCooling)
				{
					value = false;
				}
				else if (hasSwing == value)
				{
					return;
				}
				hasSwing = value;
				OnPropertyChanged("HasSwing");
			}
		}

		public SensorSpeeds SpeedCount
		{
			get
			{
				return speedCount;
			}
			set
			{
				if (speedCount != value)
				{
					speedCount = value;
					OnPropertyChanged("SpeedCount");
					// Auto speed is cleared before CanHaveAutoSpeed is announced, so listeners see
					// both values agree.
					if (speedCount == SensorSpeeds.SPEED_NOCONTROL)
					{
						HasAutoSpeed = false;
					}
					OnPropertyChanged("CanHaveAutoSpeed");
				}
			}
		}

		public bool HasAutoSpeed
		{
			get
			{
				return hasAutoSpeed;
			}
			set
			{
				// A refused true still raises the event without storing it, so bound controls
				// re-read the unchanged false.
				if (!CanHaveAutoSpeed & value)
				{
					OnPropertyChanged("HasAutoSpeed");
					return;
				}
				if (hasAutoSpeed != value)
				{
					hasAutoSpeed = value;
					OnPropertyChanged("HasAutoSpeed");
				}
			}
		}

		/// <summary>
		/// Clears only the backing field and raises no event; SetMode calls this after every real
		/// mode change.
		/// </summary>
		public void UpdateSwingProperty()
		{
			if (!HasHeating && !HasCooling)
			{
				hasSwing = false;
			}
		}

		public bool CanHaveAutoSpeed
		{
			get
			{
				return SpeedCount != SensorSpeeds.SPEED_NOCONTROL;
			}
		}

		public HvacModeAndSpeedProperties()
		{
			// Set through the field so construction raises no events; all four modes start
			// checked.
			speedCount = SensorSpeeds.SPEED_LOWMEDHIGH;
			Modes = new BindingList<CheckBoxObject>();
			ResourceManager resourceManager = new ResourceManager("belvevik.resources.Strings.Resources", typeof(BelvevikNames).Assembly);
			Modes.Add(new CheckBoxObject(resourceManager.GetString("Text_Hvac_Sensor_Off"), Sensors.NO, true));
			Modes.Add(new CheckBoxObject(resourceManager.GetString("Text_Hvac_Sensor_Cool"), Sensors.TEMP, true));
			Modes.Add(new CheckBoxObject(resourceManager.GetString("Text_Hvac_Sensor_Vent"), Sensors.VOCHT, true));
			Modes.Add(new CheckBoxObject(resourceManager.GetString("Text_Hvac_Sensor_Dry"), Sensors.DARK, true));
		}

		private bool IsModeChecked(Sensors mode)
		{
			CheckBoxObject checkBoxObject = FindMode(mode);
			if (checkBoxObject == null)
			{
				return false;
			}
			return checkBoxObject.Checked;
		}

		/// <summary>
		/// Does nothing for modes absent from Modes, and raises no PropertyChanged for the Has*
		/// properties.
		/// </summary>
		public void SetMode(Sensors mode, bool value)
		{
			CheckBoxObject checkBoxObject = FindMode(mode);
			if (checkBoxObject == null)
			{
				return;
			}
			if (checkBoxObject.Checked != value)
			{
				checkBoxObject.Checked = value;
				UpdateSwingProperty();
			}
		}

		/// <summary>
		/// Linear search returning the first checkbox whose Value casts to the given Sensors, or
		/// null when none matches.
		/// </summary>
		private CheckBoxObject FindMode(Sensors mode)
		{
			foreach (CheckBoxObject checkBoxObject in Modes)
			{
				if ((Sensors)checkBoxObject.Value == mode)
				{
					return checkBoxObject;
				}
			}
			return null;
		}

		public event PropertyChangedEventHandler PropertyChanged;
	    private void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		public object Clone()
		{
			// Order matters: HasAutoSpeed is set while the clone still has its default speed
			// count, HasSwing while all its modes are still checked, and SpeedCount then clears
			// auto speed if it is SPEED_NOCONTROL.
			HvacModeAndSpeedProperties clone = new HvacModeAndSpeedProperties
			{
				HasAutoSpeed = HasAutoSpeed,
				HasSwing = HasSwing,
				SpeedCount = SpeedCount
			};
			// Copying modes afterwards runs UpdateSwingProperty, which drops swing if the source
			// has neither heating nor cooling.
			clone.SetMode(Sensors.TEMP, HasCooling);
			clone.SetMode(Sensors.NO, HasHeating);
			clone.SetMode(Sensors.DARK, HasDry);
			clone.SetMode(Sensors.VOCHT, HasVentilation);
			return clone;
		}
	}
}
