/*
 * Reads and writes the chip ID through the RegReadChipId and RegWriteChipId requests, starting
 * from Define.ChipId. While the handle exists, Link places the form in Define.FrmSetI2cAddr and
 * sets delDisplayChipId to DisplayChipId.
 */
namespace UnitedUI
{
    /// <summary>
    /// Chip ID (I2C 주소) 읽기/쓰기
    /// </summary>
    class FormSetI2cAddr : FormReadWrite
    {
        public FormSetI2cAddr() : base("I2C Address", "Chip ID (2 hex)", Packet.Kinds.RegReadChipId, Packet.Kinds.RegWriteChipId)
        {
            m_tbValue.Text = Define.ChipId;
        }

        /// <summary>
        /// Chip ID 표시
        /// </summary>
        public void DisplayChipId(string chipId)
        {
            m_tbValue.Text = chipId;
        }

        protected override void Link(bool open)
        {
            Define.FrmSetI2cAddr = open ? this : null;
            Define.GV.delDisplayChipId = DisplayChipId;
        }
    }
}
