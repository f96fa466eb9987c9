// Stand-in for ADLib, the maker's own library, which can't be had: only the members that
// Define.cs and Packet.cs use.
using System;
using System.Windows.Forms;

namespace ADLib
{
    /// <summary>
    /// 시스템 로그
    /// </summary>
    public static class SystemLog
    {
        /// <summary>
        /// 에러 출력: the line, time-stamped, to the error output
        /// </summary>
        public static void ERROUT(string msg)
        {
            Console.Error.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {msg}");
        }
    }
}

namespace ADLib.DynamicGraphEx
{
    /// <summary>
    /// Graph form; nothing calls any of its members.
    /// </summary>
    public class FormGraphEx : Form { }
}
