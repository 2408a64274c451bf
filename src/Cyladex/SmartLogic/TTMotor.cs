/*
 * Defines three motor enums: arrow kinds, run states and protection visibility.
 */
using be.cyladex.nbtbase.classes 		;

namespace Cyladex.SmartLogic
{
    public enum MotorArrows
    {
        /// <summary>
        /// Zero is the default, so an uninitialised MotorArrows value means no arrow.
        /// </summary>
        ARROW_NONE = 0,
        ARROW_UP,
        ARROW_DOWN,
        ARROW_LEFT,
        ARROW_RIGHT,
        ARROW_OPEN,
        ARROW_CLOSE,
        ARROW_OPEN_VERTICAL,
        ARROW_CLOSE_VERTICAL,
        ARROW_PLUS,
        ARROW_MINUS,
        ARROW_CLOCK_WISE,
        ARROW_COUNTER_CLOCK_WISE
    }

    public enum MotorRunState
    {
        /// <summary>
        /// A default MotorRunState value is off.
        /// </summary>
        RUN_STATE_OFF = 0,
        RUN_STATE_ACTIVE,
        RUN_STATE_PASSIVE
    }

    public enum MotorProtectionVisibility
    {
        /// <summary>
        /// Explicit values 0, 1 and 2; without a Flags attribute, each is one distinct choice.
        /// </summary>
        PROTECTION_NOT_VISIBLE = 0,
        PROTECTION_WIND_VISIBLE = 1,
        PROTECTION_SUN_VISIBLE = 2
    }
}
