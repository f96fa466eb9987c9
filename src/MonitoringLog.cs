using System;
using System.IO;

namespace UnitedUI
{
    /// <summary>
    /// 모니터링 로그: appends each line, time-stamped, to Log/{name}_yyyyMMdd.txt beside the program
    /// </summary>
    class MonitoringLog
    {
        string m_sName;

        public MonitoringLog(string name)
        {
            m_sName = name;
        }

        /// <summary>
        /// 로그 파일 경로
        /// </summary>
        public string FilePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log", $"{m_sName}_{DateTime.Now:yyyyMMdd}.txt"); }
        }

        /// <summary>
        /// 한 줄 기록
        /// </summary>
        public void Print(string line)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, $"{DateTime.Now:HH:mm:ss.fff}{line}{Environment.NewLine}");
        }
    }
}
