using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ADLib;
using ADLib.DynamicGraphEx;
using System.Security.Cryptography;
using MetroFramework.Controls;
using MetroFramework;
using MetroFramework.Components;

namespace UnitedUI
{
    class Define
    {
        #region Enums

        public enum EMonDataDisplay: int
        {
            None = -1,
            Touch = 0,
            ALL = 1,
        }

        public enum LoginIds : int
        {
            None = -1,
            Engineer = 0,
            Test = 1,
            Work = 2,
            Admin = 3,
        }

        #endregion

        #region Constants

        /// <summary>
        /// 최대 채널수
        /// </summary>
        public const int MAX_CH_CNT = 9;

        /// <summary>
        /// 터치에서 사용 가능한 최대(PERCENT_VALUE) 채널수
        /// </summary>
        public const int DM_CH_CNT = 8;

        /// <summary>
        /// 최대 MFM수
        /// </summary>
        public const int MAX_MFM_CNT = 13;

        /// <summary>
        /// 칩 ID 5100 : 0x06 address
        /// </summary>
        public const string CHIPID_ADDR = "06";
        #endregion

        #region MEMBERS   
        /// <summary>
        /// 버전 문자열
        /// </summary>
        public static string Version { get; } = "V1.31";

        /// <summary>
        /// COM 포트 이름
        /// </summary>
        public static string ComPort { get; set; } = "";

        /// <summary>
        /// Chip ID
        /// </summary>
        public static string ChipId { get; set; } = "48";

        /// <summary>
        /// [255] Register 1 Sense Loop call counter
        /// 기존에는 7바이트 중 8 바이트까지 채널값이 오고, 9바이트에는 dtr ,oscillation flag 가 있었으나
        /// (채널1)채널2..채널8   + dtr      +       oscilation flag 
        /// (XX KK LL MM NN OO PP QQ RR    +     SS +     TT       +       '\r')
        /// 기존방식에 SSTT 이외에 Sense 횟수를 data UU 값에 추가됨
        /// </summary>
        public static int SenseLoop { get; set; } = 0;

        /// <summary>
        /// [255] Register 2 DTR Touch sense threshold
        /// </summary>
        public static double DtrTpLimitPer { get; set; } = 0;

        /// <summary>
        /// 입력 평균 횟수
        /// </summary>
        public static int AverageCnt { get; set; } = 2;

        /// <summary>
        /// Touch Data Display Type
        /// </summary>
        public static EMonDataDisplay MonDataDisplay { get; set; } = EMonDataDisplay.None;
        
        /// <summary>
        /// 로그인 ID
        /// </summary>
        public static LoginIds LoginId { get; set; }

        /// <summary>
        /// 채널 레지스터 값
        /// </summary>
        public static MonitorData MonData { get; set; } = new MonitorData();

        /// <summary>
        /// 퍼센트 값에 Even 값만 표시할지 여부
        /// </summary>
        public static bool PercentFilter { get; set; } = false;

        /// <summary>
        /// Register Control
        /// </summary>
        public static Register RegControl { get; set; } = new Register();

        /// <summary>
        /// 스레시홀드 값
        /// </summary>
        public static double[] Threshold { get; set; } = new double[MAX_CH_CNT];

        /// <summary>
        /// 터치 로그
        /// </summary>
        public static MonitoringLog TouchLog { get; set; } = new MonitoringLog("Touch");

        /// <summary>
        /// Percent 로그
        /// </summary>
        public static MonitoringLog PercentLog { get; set; } = new MonitoringLog("Percent");

        /// <summary>
        /// BIST Form
        /// </summary>
        public static FormBist FrmBist { get; set; } = null;

        /// <summary>
        /// While this is null, Packet skips the BIST 60730 display. Set it only while the form's
        /// handle exists, or Invoke will throw.
        /// </summary>
        public static FormBist_60730 FrmBist60730 { get; set; } = null;

        /// <summary>
        /// FormSetMonitorInterval Form
        /// </summary>
        public static FormSetMonInterval FrmChangeMonInterval { get; set; } = null;

        /// <summary>
        /// FormLogin
        /// </summary>
        public static FormLogin FrmLogin { get; set; } = null;

        /// <summary>
        /// FormMain
        /// </summary>
        public static FormMain FrmMain { get; set; } = null;

        /// <summary>
        /// Form View Alarm
        /// </summary>
        public static FormGraphEx FrmViewAlarm { get; set; } = null;

        /// <summary>
        /// Form Current Test
        /// </summary>
        public static FormCurrentTest FrmCurrentTest { get; set; } = null;

        /// <summary>
        /// Global Variables
        /// </summary>
        public static Class.GlobalVariables GV { get; set; } = new Class.GlobalVariables();

        /// <summary>
        /// Form I2C Speed
        /// </summary>
        public static FormSetI2cSpeed FrmChangeI2cSpeed { get; set; } = null;

        /// <summary>
        /// Form Change I2C Address
        /// </summary>
        public static FormSetI2cAddr FrmSetI2cAddr { get; set; } = null;

        /// <summary>
        /// These are plain Queue instances with no locking. If the serial receive thread and the UI
        /// thread both use them, access has to be synchronized by the caller.
        /// </summary>
        public static Queue<string> ReceiveDataQue { get; set; } = new Queue<string>();
        public static Queue<Packet> RpkQue { get; set; } = new Queue<Packet>();
        public static bool MonMfm { get; set; } = false;
        #endregion
    }
}
