/*
 * Reads and writes the monitoring interval through MonReadMonInterval and MonSetMonInterval.
 * DisplayMonInterval, set as delDisplayMonInterval, shows a reply through ShowValue; for example,
 * 100 shows "0064" in the box and "100 ms" beside it.
 */
namespace UnitedUI
{
    /// <summary>
    /// 모니터링 주기 읽기/쓰기
    /// </summary>
    class FormSetMonInterval : FormReadWrite
    {
        public FormSetMonInterval() : base("Monitoring Interval", "Interval (ms, 4 hex)", Packet.Kinds.MonReadMonInterval, Packet.Kinds.MonSetMonInterval) { }

        /// <summary>
        /// 모니터링 주기 표시
        /// </summary>
        public void DisplayMonInterval(ushort interval)
        {
            ShowValue(interval, "ms");
        }

        protected override void Link(bool open)
        {
            Define.FrmChangeMonInterval = open ? this : null;
            Define.GV.delDisplayMonInterval = DisplayMonInterval;
        }
    }
}
