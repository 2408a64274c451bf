namespace be.cyladex.nbtbase.constants
{
	/// <summary>
	/// Which kind of input the input form edits (FormInputDef.SetActiveInput). The forms that open it
	/// name the same kinds in several ways: a button, pin, input or a two-function input is a switch
	/// and a normal input, an IR input a mixed one, a light or pulse sensor is a sensor, and an
	/// output is the audio one. The input form shows the function tabs for the normal and mixed
	/// inputs.
	/// </summary>
	public enum DefForm
	{
		DEFFORM_SWITCH = 0,
		DEFFORM_SENSOR = 1,
		DEFFORM_AUDIO = 2,
		DEFFORM_IR_IN = 3,
		DEFFORM_AURUS_SWITCH_8 = 4,
		DEFFORM_AURUS_SWITCH_8_ALT = 5,
		LINE_INPUT = 10,
		INTERFACE_INPUT = 11,
		NORMAL_INPUT = DEFFORM_SWITCH,
		MIXED_INPUT = DEFFORM_IR_IN,
		TWO_FNC = DEFFORM_SWITCH,
		OUTPUT = DEFFORM_AUDIO,
		Button = DEFFORM_SWITCH,
		Input = DEFFORM_SWITCH,
		PINCHANGE = DEFFORM_SWITCH,
		INTERNSWITCH_DEFFORM = DEFFORM_SWITCH,
		SENSOR = DEFFORM_SENSOR,
		LightSensor = DEFFORM_SENSOR,
		Pulse = DEFFORM_SENSOR,
		INTERNSENSOR_DEFFORM = DEFFORM_SENSOR,
		AUDIO = DEFFORM_AUDIO
	}
}
