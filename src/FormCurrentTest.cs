using System.Windows.Forms;

namespace UnitedUI
{
    /// <summary>
    /// 전류 테스트: start with the data typed, stop, and read the current
    /// </summary>
    class FormCurrentTest : FormBase
    {
        protected TextBox m_tbStartData;
        protected Label m_lbStart;
        protected Label m_lbStop;
        protected Label m_lbCurrent;

        public FormCurrentTest() : base("Current Test", 360, 110)
        {
            m_tbStartData = AddText("Start data", 120);
            AddButton("Start", () => Send(Packet.Kinds.TestStartCurrentTest, m_tbStartData.Text));
            AddButton("Stop", () => Send(Packet.Kinds.TestStopCurrentTest));
            AddButton("Read", () => Send(Packet.Kinds.TestMonCurrentTest), true);
            m_lbStart = AddLabel("Start: -");
            m_lbStop = AddLabel("Stop: -");
            m_lbCurrent = AddLabel("Current: - uA");
        }

        /// <summary>
        /// 명령 결과 표시: "S" (start) or "P" (stop), then the reply S or F
        /// </summary>
        public void DisplayCommandResult(string data)
        {
            string res = data.Substring(1) == "S" ? "OK" : "Fail";
            if (data[0] == 'S') m_lbStart.Text = "Start: " + res;
            else m_lbStop.Text = "Stop: " + res;
        }

        /// <summary>
        /// 전류 표시 (uA)
        /// </summary>
        public void DisplayMonCurrent(string data)
        {
            m_lbCurrent.Text = $"Current: {data} uA";
        }

        protected override void Link(bool open)
        {
            Define.FrmCurrentTest = open ? this : null;
            Define.GV.delDisplayCommandResult = DisplayCommandResult;
            Define.GV.delDisplayMonCurrent = DisplayMonCurrent;
        }
    }
}
