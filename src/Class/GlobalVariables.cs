using System;

namespace UnitedUI.Class
{
    /// <summary>
    /// 릴레이 상태: 2 hex, bit n = relay n on
    /// </summary>
    class RelayStatus
    {
        public byte State { get; private set; }

        public void Set(string data)
        {
            State = Convert.ToByte(data, 16);
        }
    }

    /// <summary>
    /// Global Variables
    /// </summary>
    class GlobalVariables
    {
        /// <summary>
        /// 모니터링 로그 사용 여부
        /// </summary>
        public bool gMonLogEnabled;

        /// <summary>
        /// 릴레이 상태
        /// </summary>
        public RelayStatus Relay { get; } = new RelayStatus();

        /// <summary>
        /// Display methods of the open forms, which Packet hands to Control.Invoke
        /// </summary>
        public Action<string> delDisplayChipId;
        public Action<string> delDisplayBistResult;
        public Action<string> delDisplayBistResult60730;
        public Action<string> delDisplayBistOptions;
        public Action<string> delDisplayBistOptions60730;
        public Action<string> delDisplayCommandResult;
        public Action<string> delDisplayMonCurrent;
        public Action<ushort> delDisplaySpeed;
        public Action<ushort> delDisplayMonInterval;
    }
}
