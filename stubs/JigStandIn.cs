// Jig stand-in: a plain stand-in for the touch-sensor test jig (a device, not rebuilt). It answers
// the requests of ../shared/jig-protocol.md on its standard input and output, keeps what is set,
// and streams the monitoring frames that are switched on, with values that change frame by frame.
// stubs/run-with-jig.sh runs it behind a pseudo-terminal.
using System;
using System.Linq;
using System.Text;
using System.Threading;

static class JigStandIn
{
    static readonly object m_lock = new object();
    static readonly Random m_rnd = new Random();
    static byte[] m_regs = Enumerable.Range(0, 256).Select(i => (byte)(i * 7)).ToArray();
    static string m_chipId = "48";
    static ushort m_interval = 100, m_speed = 400;
    static byte m_relays, m_bistOptions = 0xFF, m_senseLoop;
    static bool m_touch, m_percent, m_percentOne, m_exp, m_dtr, m_mfm, m_currentRunning;
    static int m_alarms, m_mfmNo;

    static void Main()
    {
        new Thread(Stream) { IsBackground = true }.Start();
        var frame = new StringBuilder();
        int c;
        while ((c = Console.In.Read()) >= 0)
        {
            if (c == '@') frame.Clear();
            else if (c == '#')
            {
                // a malformed request gets no answer, as from the device
                try { lock (m_lock) Answer(frame.ToString()); } catch (Exception) { }
            }
            else frame.Append((char)c);
        }
    }

    static void Send(string head, string data)
    {
        Console.Out.Write("@" + head + data + "#");
        Console.Out.Flush();
    }

    static byte Hex(string s, int at) => Convert.ToByte(s.Substring(at, 2), 16);

    static void Answer(string req)
    {
        if (req.Length < 2) return;
        string head = req.Substring(0, 2), d = req.Substring(2);
        switch (head)
        {
            case "RH": m_chipId = d; goto case "RC";
            case "RC": Send(head, m_chipId); break;
            case "RR":
                int cnt = Hex(d, 0);
                Send(head, cnt == 0 || cnt == 0xFF ? "FF" : cnt.ToString("X2") + string.Concat(m_regs.Take(cnt).Select(v => v.ToString("X2"))));
                break;
            case "RX": Send(head, d.Substring(0, 2) + m_regs[Hex(d, 0)].ToString("X2")); break;
            case "RY": m_regs[Hex(d, 0)] = Hex(d, 2); Send(head, d); break;
            case "RW":
                int addr = Hex(d, 0), n = d.Length / 2 - 1;
                for (int i = 0; i < n; i++) m_regs[(addr + i) & 0xFF] = Hex(d, 2 + i * 2);
                Send(head, (n > 0 ? "S" : "F") + string.Concat(Enumerable.Range(addr, 3).Select(a => m_regs[a & 0xFF].ToString("X2"))));
                break;
            case "RT": m_touch = d == "E"; break;
            case "RP": m_percent = d == "E"; break;
            case "RO": m_percentOne = d == "E"; break;
            case "RM": m_mfm = d == "E"; break;
            case "RU": m_exp = d[0] == 'E'; m_dtr = d[1] == 'E'; break;
            case "MW": m_interval = Convert.ToUInt16(d, 16); goto case "MR";
            case "MR": Send(head, m_interval.ToString("X4")); break;
            case "HP": m_speed = Convert.ToUInt16(d, 16); goto case "HD";
            case "HD": Send(head, m_speed.ToString("X4")); break;
            case "HW": m_relays = Hex(d, 0); goto case "HR";
            case "HR": Send(head, m_relays.ToString("X2")); break;
            case "HF": Send(head, "V1.00" + "20260801" + "STANDIN"); break;
            case "HL": Send(head, "LIB 1.0 (stand-in)"); break;
            case "TA": RunBist(Hex(d, 0)); break;
            case "TB": for (int t = 0; t < 8; t++) if ((m_bistOptions >> t & 1) == 1) RunBist(t); break;
            case "TD": m_bistOptions = Hex(d, 0); goto case "TC";
            case "TC": Send(head, m_bistOptions.ToString("X2")); break;
            case "TE": Send(head, m_currentRunning ? "F" : "S"); m_currentRunning = true; break;
            case "TF": Send(head, m_currentRunning ? "S" : "F"); m_currentRunning = false; break;
            case "TG": Send(head, m_currentRunning ? (1500 + m_rnd.Next(100)).ToString() : "0"); break;
            case "TH": Send(head, d); break;
            case "TI": m_alarms = 0; Send(head, ""); break;
        }
    }

    static void RunBist(int test)
    {
        Send("TA", test.ToString("X2") + (m_rnd.Next(10) > 0 ? "P" : "F"));
    }

    static string Percent(int ch) => ch.ToString("D4") + (m_rnd.NextDouble() * 100).ToString("000.00", System.Globalization.CultureInfo.InvariantCulture);

    /// <summary>
    /// Monitoring frames, one round each interval
    /// </summary>
    static void Stream()
    {
        while (true)
        {
            Thread.Sleep(Math.Max((int)m_interval, 20));
            lock (m_lock)
            {
                m_senseLoop++;
                if (m_touch) Send("RT", string.Concat(Enumerable.Range(0, 9).Select(i => (m_rnd.Next(4) == 0 ? m_rnd.Next(1, 256) : 0).ToString("X2"))) + "0001" + m_senseLoop.ToString("X2"));
                if (m_percent) for (int ch = 0; ch < 9; ch++) Send("RP", Percent(ch));
                if (m_percentOne) Send("RO", Percent(0));
                if (m_rnd.Next(20) == 0) m_alarms |= 1 << m_rnd.Next(4);
                if (m_exp || m_dtr) Send("RU", Convert.ToString(m_alarms & ((m_exp ? 12 : 0) | (m_dtr ? 3 : 0)) | 16, 2).Substring(1));
                if (m_mfm)
                {
                    m_mfmNo = m_mfmNo % 13 + 1;
                    Send("RM", m_mfmNo.ToString("X2") + string.Concat(Enumerable.Range(0, 9).Select(i => ((uint)m_rnd.Next()).ToString("X8"))));
                }
            }
        }
    }
}
