using System;
using System.Windows.Forms;

namespace UnitedUI
{
    /// <summary>
    /// 공통 Form: controls flow left to right in one panel, built in code
    /// </summary>
    class FormBase : Form
    {
        protected FlowLayoutPanel m_flow = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public FormBase(string title, int width, int height)
        {
            Text = title;
            ClientSize = new System.Drawing.Size(width, height);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_flow);
        }

        /// <summary>
        /// 컨트롤 추가; newLine starts the next control on a new line
        /// </summary>
        protected T Add<T>(T ctl, bool newLine = false) where T : Control
        {
            m_flow.Controls.Add(ctl);
            m_flow.SetFlowBreak(ctl, newLine);
            return ctl;
        }

        protected Button AddButton(string text, Action click, bool newLine = false)
        {
            var btn = Add(new Button { Text = text, AutoSize = true }, newLine);
            btn.Click += (s, e) => click();
            return btn;
        }

        protected TextBox AddText(string label, int width, string text = "")
        {
            AddLabel(label);
            return Add(new TextBox { Width = width, Text = text });
        }

        protected Label AddLabel(string text, bool newLine = false)
        {
            return Add(new Label { Text = text, AutoSize = true, Margin = new Padding(3, 8, 3, 0) }, newLine);
        }

        /// <summary>
        /// Define 슬롯과 표시 delegate 연결 while the handle exists; open false clears the slot
        /// </summary>
        protected virtual void Link(bool open) { }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Link(true);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Link(false);
            base.OnFormClosed(e);
        }

        /// <summary>
        /// 요청 송신 through FormMain
        /// </summary>
        protected static void Send(params object[] args)
        {
            Define.FrmMain?.SendPacket(args);
        }
    }

    /// <summary>
    /// 값 읽기/쓰기 Form: one hex value read by one request and written, as typed, by another
    /// </summary>
    class FormReadWrite : FormBase
    {
        protected TextBox m_tbValue;
        protected Label m_lbValue;

        public FormReadWrite(string title, string label, Packet.Kinds read, Packet.Kinds write) : base(title, 420, 70)
        {
            m_tbValue = AddText(label, 60);
            AddButton("Read", () => Send(read));
            AddButton("Write", () => Send(write, m_tbValue.Text), true);
            m_lbValue = AddLabel("");
        }

        /// <summary>
        /// 값 표시
        /// </summary>
        protected void ShowValue(ushort val, string unit)
        {
            m_tbValue.Text = val.ToString("X4");
            m_lbValue.Text = $"{val} {unit}";
        }
    }
}
