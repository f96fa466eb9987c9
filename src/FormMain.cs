/*
 * Builds the main window in code: port controls, buttons that open the other forms as modal
 * dialogs, monitoring switches, register and jig controls, each sending its request through
 * SendPacket. A background thread reads the open port, and Receive cuts the text into '@'…'#'
 * frames on Define.ReceiveDataQue. Every 50 ms the UI timer's TakePackets turns those frames into
 * Packets on Define.RpkQue, shows each one, then redraws the monitor table, so control updates
 * happen on the UI thread. Both queues are locked on themselves wherever they are touched here.
 */
using ADLib;
using System;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Kinds = UnitedUI.Packet.Kinds;

namespace UnitedUI
{
    /// <summary>
    /// Main Form: the COM port link to the jig, monitoring, registers and the jig's own requests
    /// </summary>
    class FormMain : FormBase
    {
        #region members
        /// <summary>
        /// Jig COM 포트: 115200 baud, 8 data bits, no parity, 1 stop bit, no handshake
        /// </summary>
        SerialPort m_port = new SerialPort { BaudRate = 115200, DataBits = 8, Parity = Parity.None, StopBits = StopBits.One, Handshake = Handshake.None, ReadTimeout = 200 };

        /// <summary>
        /// 수신 중인 프레임 문자열 (receive thread only)
        /// </summary>
        string m_sRecvBuf = "";

        /// <summary>
        /// A WinForms timer raises Tick on the UI thread, so TakePackets can set control text
        /// without Invoke.
        /// </summary>
        System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer { Interval = 50 };
        ComboBox m_cbPort;
        CheckBox m_chkExp, m_chkDtr;
        CheckBox[] m_achkLock = new CheckBox[3];
        Label m_lbPort, m_lbMon, m_lbRead, m_lbWrite, m_lbFw, m_lbLib;
        TextBox m_tbRegCnt, m_tbRegs, m_tbAddr, m_tbVal, m_tbWrite, m_tbRelay;
        #endregion

        public FormMain() : base($"UnitedUI {Define.Version} - {Define.LoginId}", 760, 600)
        {
            StartPosition = FormStartPosition.CenterScreen;
            // The box is not DropDownList, so a port name missing from GetPortNames can be typed;
            // Connect reads Text rather than SelectedItem.
            m_cbPort = Add(new ComboBox { Width = 140 });
            m_cbPort.Items.AddRange(SerialPort.GetPortNames());
            if (m_cbPort.Items.Count > 0) m_cbPort.SelectedIndex = 0;
            AddButton("Connect", Connect);
            AddButton("Disconnect", Disconnect);
            m_lbPort = AddLabel("Disconnected", true);

            AddButton("BIST", () => Open(new FormBist()));
            AddButton("BIST 60730", () => Open(new FormBist_60730()));
            AddButton("Current Test", () => Open(new FormCurrentTest()));
            AddButton("I2C Address", () => Open(new FormSetI2cAddr()));
            AddButton("I2C Speed", () => Open(new FormSetI2cSpeed()));
            AddButton("Mon Interval", () => Open(new FormSetMonInterval()), true);

            //모니터링
            AddCheck("Touch", on => SendPacket(Kinds.RegMonTouch, on));
            // Each monitoring box sends its switch request with the new checked state as soon as
            // it changes.
            AddCheck("Percent", on => SendPacket(Kinds.RegMonPercent, on));
            AddCheck("Percent 1ch", on => SendPacket(Kinds.RegMonPercentOneCh, on));
            // The handler ignores its own argument and reads both boxes, so toggling either one
            // sends the EXP and DTR states together. The fields are read when the event fires,
            // after both are assigned.
            Action<bool> alarm = on => SendPacket(Kinds.RegMonAlarm, m_chkExp.Checked, m_chkDtr.Checked);
            m_chkExp = AddCheck("EXP alarm", alarm);
            m_chkDtr = AddCheck("DTR alarm", alarm);
            AddCheck("MFM", on => { Define.MonMfm = on; SendPacket(Kinds.RegMonMfm, on); }, true);
            // Log only sets the flag and sends nothing to the jig.
            AddCheck("Log", on => Define.GV.gMonLogEnabled = on);
            var cbLog = Add(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 80 });
            cbLog.Items.AddRange(new object[] { Define.EMonDataDisplay.Touch, Define.EMonDataDisplay.ALL });
            // The handler is attached before SelectedIndex is set, so the initial choice, Touch,
            // is also written to Define.MonDataDisplay.
            cbLog.SelectedIndexChanged += (s, e) => Define.MonDataDisplay = (Define.EMonDataDisplay)cbLog.SelectedItem;
            cbLog.SelectedIndex = 0;
            AddLabel(System.IO.Path.GetDirectoryName(Define.TouchLog.FilePath), true);
            // The monospace font keeps the fixed-width columns built in ShowMonitor aligned under
            // their header.
            m_lbMon = Add(new Label { AutoSize = true, Font = new Font(FontFamily.GenericMonospace, 9) }, true);

            //레지스터
            m_tbRegCnt = AddText("Register count (2 hex)", 30, "10");
            // The count is sent as typed; the default "10" asks for 0x10 = 16 registers.
            AddButton("Read", () => SendPacket(Kinds.RegRead, m_tbRegCnt.Text));
            m_lbRead = AddLabel("", true);
            m_tbRegs = Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Width = 420, Height = 120, Font = m_lbMon.Font }, true);
            m_tbAddr = AddText("Address", 30);
            m_tbVal = AddText("Value", 30);
            AddButton("Read", () => SendPacket(Kinds.RegSingleRead, m_tbAddr.Text));
            // Address and value are joined as typed; for example, "05" and "3A" give "053A".
            AddButton("Write", () => SendPacket(Kinds.RegSingleWrite, m_tbAddr.Text + m_tbVal.Text), true);
            m_tbWrite = AddText("Start address + values (hex)", 200);
            AddButton("Write", () => SendPacket(Kinds.RegWrite, m_tbWrite.Text));
            m_lbWrite = AddLabel("", true);

            //Jig
            AddButton("FW Version", () => SendPacket(Kinds.HwReadJigFwVer));
            m_lbFw = AddLabel("");
            AddButton("Lib Version", () => SendPacket(Kinds.HwReadJigLibVer));
            m_lbLib = AddLabel("", true);
            m_tbRelay = AddText("Relays (2 hex)", 30);
            AddButton("Read", () => SendPacket(Kinds.HwReadRelayStatus));
            AddButton("Write", () => SendPacket(Kinds.HwSetRelayStatus, m_tbRelay.Text), true);
            // No handler is passed, so these boxes take effect only when Set Lock sends all three
            // states at once.
            for (int i = 0; i < 3; i++) m_achkLock[i] = AddCheck($"Lock {i + 1}", null);
            AddButton("Set Lock", () => SendPacket(Kinds.TestSetLock, m_achkLock[0].Checked, m_achkLock[1].Checked, m_achkLock[2].Checked));
            AddButton("Clear Alarm", () => SendPacket(Kinds.TestClearAlarm));

            // The timer starts at once and ticks even while disconnected, so the monitor table
            // redraws from Define.MonData on every tick.
            m_timer.Tick += (s, e) => TakePackets();
            m_timer.Start();
        }

        CheckBox AddCheck(string text, Action<bool> changed, bool newLine = false)
        {
            var chk = Add(new CheckBox { Text = text, AutoSize = true }, newLine);
            if (changed != null) chk.CheckedChanged += (s, e) => changed(chk.Checked);
            return chk;
        }

        void Open(Form frm)
        {
            // ShowDialog is modal and still pumps messages, so the timer keeps ticking while the
            // dialog is up. The using block disposes the form when it closes, so each button press
            // builds a fresh form.
            using (frm) frm.ShowDialog(this);
        }

        #region COM port
        void Connect()
        {
            try
            {
                // Connecting while already open makes the PortName setter or Open throw; the catch
                // only shows the message, and no second thread starts.
                Define.ComPort = m_cbPort.Text;
                m_port.PortName = Define.ComPort;
                m_port.Open();
                // Each successful connect starts one receive thread. It is a background thread, so
                // it does not keep the process alive after the window closes.
                new Thread(ReceiveThread) { IsBackground = true }.Start();
                m_lbPort.Text = "Connected: " + Define.ComPort;
            }
            catch (Exception ex)
            {
                m_lbPort.Text = ex.Message;
            }
        }

        void Disconnect()
        {
            // Closing the port makes IsOpen false, which ends the receive loop.
            m_port.Close();
            m_lbPort.Text = "Disconnected";
        }

        /// <summary>
        /// 요청 송신: the text of Packet.GetSendPacketString, written to the open port
        /// </summary>
        public void SendPacket(params object[] args)
        {
            // With the port closed the request is dropped silently. The string is encoded with the
            // port's Encoding, ASCII by default.
            if (m_port.IsOpen) m_port.Write(Packet.GetSendPacketString(args));
        }

        /// <summary>
        /// Serial receive thread, until the port is closed
        /// </summary>
        void ReceiveThread()
        {
            // Read returns whatever has arrived, 1 to 256 bytes, so one frame may be split across
            // reads; Receive joins the pieces.
            var buf = new byte[256];
            try
            {
                while (m_port.IsOpen)
                {
                    try
                    {
                        // With ReadTimeout at 200 ms, an idle port throws TimeoutException. The
                        // inner catch swallows it, so IsOpen is rechecked at least every 200 ms.
                        int n = m_port.Read(buf, 0, buf.Length);
                        Receive(Encoding.ASCII.GetString(buf, 0, n));
                    }
                    catch (TimeoutException) { }
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as a Read interrupted by Disconnect, is logged here
                // and ends the thread.
                SystemLog.ERROUT(ex.Message);
            }
        }

        /// <summary>
        /// 수신 문자열을 '@'..'#' 프레임으로 잘라 Define.ReceiveDataQue 에 넣음
        /// </summary>
        internal void Receive(string text)
        {
            m_sRecvBuf += text;
            int end;
            // For example, "xx@RT01#@RP" gives end 7 and start 2, enqueues "@RT01#", and keeps
            // "@RP" for the next call.
            while ((end = m_sRecvBuf.IndexOf('#')) >= 0)
            {
                // The search runs back from the '#', so only the last '@' before it starts the
                // frame, and earlier text is dropped. A '#' with no '@' before it enqueues
                // nothing.
                int start = m_sRecvBuf.LastIndexOf('@', end);
                if (start >= 0)
                {
                    lock (Define.ReceiveDataQue) Define.ReceiveDataQue.Enqueue(m_sRecvBuf.Substring(start, end - start + 1));
                }
                // Everything up to and including the '#' is removed, whether or not a frame was
                // enqueued.
                m_sRecvBuf = m_sRecvBuf.Substring(end + 1);
            }
        }
        #endregion

        #region display
        /// <summary>
        /// UI timer: builds the received frames into Packets, then shows them
        /// </summary>
        internal void TakePackets()
        {
            string[] frames;
            // Copying and clearing under one lock lets the receive thread keep enqueuing while the
            // frames are parsed here; frames that arrive after the clear wait for the next tick.
            lock (Define.ReceiveDataQue)
            {
                frames = Define.ReceiveDataQue.ToArray();
                Define.ReceiveDataQue.Clear();
            }
            foreach (string frame in frames)
            {
                var pk = new Packet(frame);
                // Frames whose Packet has IsPacket false are dropped.
                if (pk.IsPacket)
                {
                    lock (Define.RpkQue) Define.RpkQue.Enqueue(pk);
                }
            }
            while (true)
            {
                Packet pk;
                // Only the dequeue is locked. ShowPacket runs outside the lock, so other code
                // locking RpkQue is not held up while the display is drawn.
                lock (Define.RpkQue)
                {
                    if (Define.RpkQue.Count == 0) break;
                    pk = Define.RpkQue.Dequeue();
                }
                ShowPacket(pk);
            }
            // The monitor is redrawn on every tick, even when no packet arrived.
            ShowMonitor();
        }

        void ShowPacket(Packet pk)
        {
            switch (pk.Kind)
            {
                case Kinds.RegRead:
                    // Kinds not listed in this switch are ignored.
                    m_lbRead.Text = pk.Succ == "S" ? $"{pk.RCount} read" : "Read failed";
                    ShowRegisters();
                    break;
                case Kinds.RegSingleRead:
                    // The value shown comes from Define.RegControl, not from the packet.
                    m_tbVal.Text = Define.RegControl.SingleByteVal;
                    ShowRegisters();
                    break;
                case Kinds.RegWrite:
                    m_lbWrite.Text = $"{pk.Succ}: {string.Join(" ", pk.VerifyResult)}";
                    break;
                case Kinds.HwReadJigFwVer:
                    m_lbFw.Text = $"{pk.FWVersion} {pk.FWMakeDate} {pk.FWTargetIC}";
                    break;
                case Kinds.HwReadJigLibVer:
                    m_lbLib.Text = pk.JigLibVer;
                    break;
                case Kinds.HwReadRelayStatus:
                    // For example, state 5 shows "05", meaning relays 0 and 2 are on.
                    m_tbRelay.Text = Define.GV.Relay.State.ToString("X2");
                    break;
            }
        }

        /// <summary>
        /// 레지스터 표시: 16 a row, rows with no value read left out
        /// </summary>
        void ShowRegisters()
        {
            var sb = new StringBuilder();
            string[] vals = Define.RegControl.Vals;
            // The rows step by 16 through Vals, so its length must be a multiple of 16 for
            // FindIndex to stay in range.
            for (int row = 0; row < vals.Length; row += 16)
            {
                // With 0x12 registers read, rows 00 and 10 are shown. Row 10 shows two values
                // followed by fourteen "--", and all later rows are skipped.
                if (Array.FindIndex(vals, row, 16, v => v != null) < 0) continue;
                sb.Append($"{row:X2}:");
                for (int i = row; i < row + 16; i++) sb.Append(" " + (vals[i] ?? "--"));
                sb.AppendLine();
            }
            m_tbRegs.Text = sb.ToString();
        }

        /// <summary>
        /// 모니터링 값 표시 from Define.MonData
        /// </summary>
        void ShowMonitor()
        {
            // MfmNo counts from 0, so the plus one shows it counting from 1.
            var sb = new StringBuilder($"Sense loop {Define.SenseLoop}   MFM No {Define.MonData.MfmNo + 1}\r\nCh Touch Percent EXP DTR MFM\r\n");
            for (int i = 0; i < Define.MAX_CH_CNT; i++)
            {
                ChannelData cd = Define.MonData.GetData(i);
                // The widths 2, 5, 7 (two decimals), 3 and 3 match the header. The MFM column
                // shows each channel's value for the last MFM number only.
                sb.Append($"{i,2} {(cd.Touch ? 1 : 0),5} {cd.Percent,7:0.00} {(cd.ExpAlarm ? 1 : 0),3} {(cd.DtrAlarm ? 1 : 0),3} {cd.Mfm[Define.MonData.MfmNo]}\r\n");
            }
            // Text is set only when it changed, so the label is not redrawn on every tick.
            if (m_lbMon.Text != sb.ToString()) m_lbMon.Text = sb.ToString();
        }
        #endregion
    }
}
