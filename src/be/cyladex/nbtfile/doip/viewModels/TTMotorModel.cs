namespace be.cyladex.nbtfile.doip.viewModels
{
    /// <summary>
    /// The settings of a motor of a motor module, for the motor editor of the output interface.
    /// </summary>
    public class TTMotorModel : TTMotorBaseModel
    {
        public TTMotorModel(TTMotor motor)
            : base(motor)
        {
        }
    }
}
