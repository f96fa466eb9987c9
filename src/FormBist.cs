using System;
using System.Windows.Forms;

namespace UnitedUI
{
    /// <summary>
    /// BIST (Built-In Self Test): run one test or all, read and set which tests are enabled
    /// </summary>
    class FormBist : FormBase
    {
        /// <summary>
        /// 테스트 수: the options are 2 hex, bit n = test n enabled
        /// </summary>
        const int TEST_CNT = 8;

        protected TextBox m_tbTestNo;
        protected TextBox m_tbOptions;
        protected Label[] m_lbResult = new Label[TEST_CNT];
        string[] m_asResult = new string[TEST_CNT];
        int m_iOptions = -1;

        public FormBist() : this("BIST") { }

        protected FormBist(string title) : base(title, 360, 260)
        {
            m_tbTestNo = AddText("Test No (2 hex)", 40, "00");
            AddButton("Run", () => Send(Packet.Kinds.TestBistIndividual, m_tbTestNo.Text));
            AddButton("Run All", () => Send(Packet.Kinds.TestBistAll), true);
            m_tbOptions = AddText("Options (2 hex)", 40);
            AddButton("Read", () => Send(Packet.Kinds.TestReadBistOptions));
            AddButton("Write", () => Send(Packet.Kinds.TestSetBistOptions, m_tbOptions.Text), true);
            for (int i = 0; i < TEST_CNT; i++)
            {
                m_lbResult[i] = AddLabel("", true);
            }
            ShowTests();
        }

        void ShowTests()
        {
            for (int i = 0; i < TEST_CNT; i++)
            {
                string opt = m_iOptions < 0 ? "" : ((m_iOptions >> i) & 1) == 1 ? "enabled" : "disabled";
                m_lbResult[i].Text = $"Test {i:X2}: {m_asResult[i] ?? "-"}  {opt}";
            }
        }

        /// <summary>
        /// BIST 결과 표시: test number 2 hex, then P (pass) or F (fail)
        /// </summary>
        public void DisplayBistResult(string data)
        {
            m_asResult[Convert.ToInt32(data.Substring(0, 2), 16)] = data[2] == 'P' ? "Pass" : "Fail";
            ShowTests();
        }

        /// <summary>
        /// BIST 옵션 표시
        /// </summary>
        public void DisplayBistOptions(string data)
        {
            m_tbOptions.Text = data;
            m_iOptions = Convert.ToInt32(data, 16);
            ShowTests();
        }

        protected override void Link(bool open)
        {
            Define.FrmBist = open ? this : null;
            Define.GV.delDisplayBistResult = DisplayBistResult;
            Define.GV.delDisplayBistOptions = DisplayBistOptions;
        }
    }
}
