/*
 * Reads and writes the jig's I2C speed through HwReadJigI2cSpeed and HwSetJigI2cSpeed.
 * DisplaySpeed, set as delDisplaySpeed, shows a reply through ShowValue; for example, 400 shows
 * "0190" in the box and "400 kHz" beside it.
 */
namespace UnitedUI
{
    /// <summary>
    /// Jig I2C 속도 읽기/쓰기
    /// </summary>
    class FormSetI2cSpeed : FormReadWrite
    {
        public FormSetI2cSpeed() : base("I2C Speed", "Speed (kHz, 4 hex)", Packet.Kinds.HwReadJigI2cSpeed, Packet.Kinds.HwSetJigI2cSpeed) { }

        /// <summary>
        /// I2C 속도 표시
        /// </summary>
        public void DisplaySpeed(ushort speed)
        {
            ShowValue(speed, "kHz");
        }

        protected override void Link(bool open)
        {
            Define.FrmChangeI2cSpeed = open ? this : null;
            Define.GV.delDisplaySpeed = DisplaySpeed;
        }
    }
}
