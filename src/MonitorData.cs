using System;
using System.Globalization;

namespace UnitedUI
{
    /// <summary>
    /// 채널 하나의 모니터링 값
    /// </summary>
    class ChannelData
    {
        /// <summary>
        /// 터치 여부
        /// </summary>
        public bool Touch { get; set; }

        /// <summary>
        /// 퍼센트 값
        /// </summary>
        public double Percent { get; set; }

        /// <summary>
        /// EXP, DTR Alarm (채널 0, 1만 사용)
        /// </summary>
        public bool ExpAlarm { get; set; }
        public bool DtrAlarm { get; set; }

        /// <summary>
        /// MFM 번호(0부터)별 MFM 값
        /// </summary>
        public uint[] Mfm { get; } = new uint[Define.MAX_MFM_CNT];
    }

    /// <summary>
    /// 채널 레지스터 값: what the monitoring packets bring, kept per channel
    /// </summary>
    class MonitorData
    {
        ChannelData[] m_aData = new ChannelData[Define.MAX_CH_CNT];

        /// <summary>
        /// 마지막 MFM 번호 (0부터)
        /// </summary>
        public int MfmNo { get; private set; }

        public MonitorData()
        {
            for (int i = 0; i < Define.MAX_CH_CNT; i++) m_aData[i] = new ChannelData();
        }

        /// <summary>
        /// 채널 데이터
        /// </summary>
        public ChannelData GetData(int ch)
        {
            return m_aData[ch];
        }

        /// <summary>
        /// 터치 값 적용: 9 x 2 hex (00 = no touch), then SS DTR, TT oscillation flag, UU sense loop count
        /// </summary>
        public void SetTouch(string data)
        {
            for (int i = 0; i < Define.MAX_CH_CNT; i++)
            {
                m_aData[i].Touch = Convert.ToByte(data.Substring(i * 2, 2), 16) != 0;
            }
            Define.SenseLoop = Convert.ToByte(data.Substring(Define.MAX_CH_CNT * 2 + 4, 2), 16);
        }

        /// <summary>
        /// Alarm 적용: each is 2 chars, '1' = alarm, channel 1 first, then channel 0
        /// </summary>
        public void SetAlarm(string exp, string dtr)
        {
            for (int ch = 0; ch < 2; ch++)
            {
                m_aData[ch].ExpAlarm = exp[1 - ch] == '1';
                m_aData[ch].DtrAlarm = dtr[1 - ch] == '1';
            }
        }

        /// <summary>
        /// 퍼센트 적용: channel as 4 decimal digits, percent as decimal text
        /// </summary>
        public void SetPercent(Packet pk)
        {
            m_aData[int.Parse(pk.Channel)].Percent = double.Parse(pk.Percent, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 한 채널 퍼센트 적용
        /// </summary>
        public void SetPercentOneChannel(Packet pk)
        {
            SetPercent(pk);
        }

        /// <summary>
        /// MFM 값 적용 (8 hex)
        /// </summary>
        public void SetMfmData(int ch, int mfmNo, string data)
        {
            m_aData[ch].Mfm[mfmNo] = Convert.ToUInt32(data, 16);
            MfmNo = mfmNo;
        }
    }
}
