using ADLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnitedUI
{
    class Packet
    {
        #region members
        /// <summary>
        /// 패킷 데이터 여부
        /// </summary>
        bool m_bPKData;

        /// <summary>
        /// 수신 데이터
        /// </summary>
        string m_sRecv;

        /// <summary>
        /// 패킷 종류
        /// </summary>
        Kinds m_PKKind;

        /// <summary>
        /// 패킷 헤더 문자열
        /// </summary>
        string m_sHead;

        /// <summary>
        /// 패킷 데이터 문자열
        /// </summary>
        string m_sData;

        /// <summary>
        /// 모니터링 패킷 채널 문자열
        /// </summary>
        string m_sChStr;

        /// <summary>
        /// 모니터링 패킷 퍼센트 문자열
        /// </summary>
        string m_sPercent;

        /// <summary>
        /// 레지스터 패킷 데이터 길이
        /// </summary>
        int m_iRCnt;

        /// <summary>
        /// 레지스터 패킷 데이터 문자열
        /// </summary>
        string m_sRegData;

        /// <summary>
        /// 레지스터 패킷 칩 ID
        /// </summary>
        string m_sChipID;

        /// <summary>
        /// 모니터링 패킷 MFM 번호
        /// </summary>
        int m_iMfmNo;

        /// <summary>
        /// 모니터링 패킷 MFM 값
        /// </summary>
        string[] m_asMfmData = new string[Define.MAX_CH_CNT];

        /// <summary>
        /// 성공 실패 리턴 문자열
        /// </summary>
        string m_sSucc;

        /// <summary>
        /// FW Version
        /// </summary>
        string m_sFWVer;

        /// <summary>
        /// FW MakeDate
        /// </summary>
        string m_sMakeDate;

        /// <summary>
        /// FW Target IC
        /// </summary>
        string m_sFWTargetIC;

        /// <summary>
        /// Jig Lib Version
        /// </summary>
        string m_jigLibVer;

        /// <summary>
        /// Jig I2C Speed
        /// </summary>
        ushort m_jigI2cSpeed;

        /// <summary>
        /// Monitoring Interval
        /// </summary>
        ushort m_monInterval;
        #endregion
        #region public members
        /// <summary>
        /// Jig Lib Version
        /// </summary>
        public string JigLibVer
        {
            get { return m_jigLibVer; }
            set { m_jigLibVer = value; }
        }

        /// <summary>
        /// 패킷 데이터 여부
        /// </summary>
        public bool IsPacket
        {
            get { return m_bPKData; }
        }

        /// <summary>
        /// 패킷 종류
        /// </summary>
        public Kinds Kind
        {
            get { return m_PKKind; }
        }

        /// <summary>
        /// 패킷 헤더 문자열
        /// </summary>
        public string Head
        {
            get { return m_sHead; }
        }

        /// <summary>
        /// 패킷 데이터 문자열
        /// </summary>
        public string Data
        {
            get { return m_sData; }
        }

        /// <summary>
        /// 모니터링 패킷 채널 문자열
        /// </summary>
        public string Channel
        {
            get { return m_sChStr; }
        }

        /// <summary>
        /// 모니터링 패킷 퍼센트 문자열
        /// </summary>
        public string Percent
        {
            get { return m_sPercent; }
        }

        /// <summary>
        /// 레지스터 패킷 데이터 길이
        /// </summary>
        public int RCount
        {
            get { return m_iRCnt; }
        }

        /// <summary>
        /// 레지스터 패킷 데이터 문자열
        /// </summary>
        public string RegData
        {
            get { return m_sRegData; }
        }

        /// <summary>
        /// 레지스터 패킷 칩 ID
        /// </summary>
        public string ChipID
        {
            get { return m_sChipID; }
        }

        /// <summary>
        /// "S" is success and "F" is failure. It stays null for kinds that do not set it.
        /// </summary>
        public string Succ
        {
            get { return m_sSucc; }
        }
        /// <summary>
        /// 모니터링 패킷 터치여부
        /// </summary>
        public string Touch { get; set; }

        /// <summary>
        /// 모니터링 패킷 MFM 번호
        /// </summary>
        public int MfmNo
        {
            get { return m_iMfmNo; }
        }

        /// <summary>
        /// 모니터링 패킷 MFM 값
        /// </summary>
        public string[] MfmData
        {
            // This returns the array itself, so callers see, and can change, the contents that
            // were parsed.
            get { return m_asMfmData; }
        }

        /// <summary>
        /// FW Version
        /// </summary>
        public string FWVersion
        {
            get { return m_sFWVer; }
        }

        /// <summary>
        /// FW MakeDate
        /// </summary>
        public string FWMakeDate
        {
            get { return m_sMakeDate; }
        }


        /// <summary>
        /// FW Target IC
        /// </summary>
        public string FWTargetIC
        {
            get { return m_sFWTargetIC; }
        }
        /// <summary>
        /// 모니터링 패킷 EXP ALARM CH1 Alarm, CH0 Alarm
        /// </summary>
        public string ExpStat { get; set; }

        /// <summary>
        /// 모니터링 패킷 DTR ALARM CH1 Alarm, CH0 Alarm
        /// </summary>
        public string DtrStat { get; set; }

        /// <summary>
        /// 12.8 % cs == ff 에러확인용
        /// </summary>
        public string[] VerifyResult { get; } = new string[3];
        #endregion
        #region functions

        /// <summary>
        /// Packet 클래스 생성자
        /// </summary>
        /// <param name="recvdata">수신된 패킷 데이터</param>
        public Packet(string recvdata)
        {
            // All parsing, and the side effects on the shared Define state and forms, happen here
            // during construction. Building a Packet is therefore not free of side effects.
            RecvSet(recvdata);
        }

        /// <summary>
        /// 수신 데이터 적용
        /// </summary>
        /// <param name="recvdata"></param>
        public virtual void RecvSet(string recvdata)
        {
            //수신 데이터
            m_sRecv = recvdata;

            //헤더 읽기
            m_sHead = m_sRecv.Substring(1, 2);

            //패킷 종류 설정
            _set_pkkind();

            //데이터 읽기
            m_sData = m_sRecv.Substring(3, m_sRecv.Length - 2 - 2);

            //데이터 적용
            _set_pk();
        }

        /// <summary>
        /// 패킷 종류 설정
        /// </summary>
        void _set_pkkind()
        {
            //패킷 여부
            m_bPKData = true;

            //패킷 종류
            switch (m_sHead)
            {
                case "RT": m_PKKind = Kinds.RegMonTouch; break;  //모니터링 Register 터치
                case "RU": m_PKKind = Kinds.RegMonAlarm; break;  //모니터링 Alarm               
                case "RP": m_PKKind = Kinds.RegMonPercent; break; //모니터링 퍼센트
                case "RO": m_PKKind = Kinds.RegMonPercentOneCh; break; //모니터링 퍼센트 one channel
                case "RM": m_PKKind = Kinds.RegMonMfm; break; //모니터링 MFM 값
                case "RR": m_PKKind = Kinds.RegRead; break; //Register Read
                case "RW": m_PKKind = Kinds.RegWrite; break; //Register Write
                case "RC": m_PKKind = Kinds.RegReadChipId; break; //Chip ID Read
                case "RH": m_PKKind = Kinds.RegWriteChipId; break; //Chip ID Write
                case "RA": m_PKKind = Kinds.RegReadBaseInfo; break; //Register 전체 정보 used not sent by user prog
                case "RI": m_PKKind = Kinds.RegSwReset; break; //SW reset reigster not sent by user prog
                case "RX": m_PKKind = Kinds.RegSingleRead; break;
                case "RY": m_PKKind = Kinds.RegSingleWrite; break;

                case "MR": m_PKKind = Kinds.MonReadMonInterval; break;
                case "MW": m_PKKind = Kinds.MonSetMonInterval; break;

                case "HR": m_PKKind = Kinds.HwReadRelayStatus; break; //Jig - HW제어 Relay상태 요청
                case "HW": m_PKKind = Kinds.HwSetRelayStatus; break; //Jig - HW제어 Relay상태 설정
                case "HF": m_PKKind = Kinds.HwReadJigFwVer; break; //Jig - HW제어 FW Ver 요청
                case "HL": m_PKKind = Kinds.HwReadJigLibVer; break; //Jig - HW제어 App.Lib.Ver
                case "HD": m_PKKind = Kinds.HwReadJigI2cSpeed; break;
                case "HP": m_PKKind = Kinds.HwSetJigI2cSpeed; break;
                //Bist
                case "TA": m_PKKind = Kinds.TestBistIndividual; break;
                case "TB": m_PKKind = Kinds.TestBistAll; break;
                case "TC": m_PKKind = Kinds.TestReadBistOptions; break;
                // Current Test
                case "TE": m_PKKind = Kinds.TestStartCurrentTest; break;
                case "TF": m_PKKind = Kinds.TestStopCurrentTest; break;
                case "TG": m_PKKind = Kinds.TestMonCurrentTest; break;

                // Reg Lock
                case "TH": m_PKKind = Kinds.TestSetLock; break;

                // An unknown header is no packet: its kind is None, so _set_pk does nothing with it.
                default: m_bPKData = false; m_PKKind = Kinds.None; break;
            }
        }

        /// <summary>
        /// 패킷 종류에 따른 데이터 Some Action
        /// </summary>
        void _set_pk()
        {
            try
            {
                switch (m_PKKind)
                {
                    case Kinds.RegMonTouch: //모니터링 Register 터치
                        Define.MonData.SetTouch(m_sData);
                        if (Define.GV.gMonLogEnabled)
                        {
                            DoLog();
                        }
                        break;
                    case Kinds.RegMonAlarm: //모니터링 Alarm
                        // The data is two 2-character fields: the EXP alarm state first, then the
                        // DTR alarm state.
                        ExpStat = m_sData.Substring(0, 2);
                        DtrStat = m_sData.Substring(2, 2);
                        Define.MonData.SetAlarm(ExpStat, DtrStat);
                        break;
                    case Kinds.RegMonPercent: //From Dic
                        // The channel field is 4 characters and the percent field is the next 6.
                        // MonData reads both through this object, so they must be set before the
                        // call.
                        m_sChStr = m_sData.Substring(0, 4);
                        m_sPercent = m_sData.Substring(4, 6);
                        Define.MonData.SetPercent(this);
                        break;
                    case Kinds.RegMonPercentOneCh://From Dic
                        m_sChStr = m_sData.Substring(0, 4);
                        m_sPercent = m_sData.Substring(4, 6);
                        Define.MonData.SetPercentOneChannel(this);
                        break;
                    case Kinds.RegMonMfm: //From Dic
                        try
                        {
                            // The first two hex digits are the MFM number from 1, and it is stored
                            // from 0. For example "01" gives 0 and "0D" gives 12. "00" gives -1,
                            // which is passed on to SetMfmData.
                            m_iMfmNo = Convert.ToInt16(m_sData.Substring(0, 2), 16) - 1; //from 0 color mfm , from 1 Y signal, Y-Y2 signal(255H)
                            // The data holds nine 8-character fields after the two-digit number,
                            // so it needs at least 74 characters. A shorter string throws partway
                            // through the loop, and the fields already read have by then been sent
                            // to MonData.
                            for (int i = 0; i < Define.MAX_CH_CNT; i++)
                            {
                                m_asMfmData[i] = m_sData.Substring(2 + i * 8, 8);
                                Define.MonData.SetMfmData(i, m_iMfmNo, m_asMfmData[i]);
                            }
                        }
                        catch (Exception ex)
                        {
                            SystemLog.ERROUT(ex.Message);
                            SystemLog.ERROUT(ex.StackTrace);
                        }
                        break;
                    case Kinds.RegReadBaseInfo:
                    case Kinds.RegRead: //From Dic
                        try
                        {
                            // The count is two hex digits. "FF" and "00" both mean failure and
                            // give -1 and "F". "FF" is tested as text even though it would parse
                            // as 255.
                            m_iRCnt = Convert.ToInt16(m_sData.Substring(0, 2), 16);
                            if ((m_sData.Substring(0, 2) == "FF") || (m_iRCnt == 0))
                            {
                                m_iRCnt = -1;           //실패
                                m_sSucc = "F";
                            }
                            // On failure m_sRegData stays null and is still passed to SetVals,
                            // together with -1.
                            if (m_iRCnt > 0)
                            {
                                m_sSucc = "S";
                                m_sRegData = m_sData.Substring(2);
                            }
                            Define.RegControl.SetVals(m_iRCnt, m_sRegData);
                        }
                        catch (Exception ex)
                        {
                            SystemLog.ERROUT(ex.Message);
                            SystemLog.ERROUT(ex.StackTrace);
                        }
                        break;
                    case Kinds.RegSingleRead:
                        m_sSucc = "S";
                        Define.RegControl.SingleByteAddr = m_sData.Substring(0, 2);
                        Define.RegControl.SingleByteVal = m_sData.Substring(2, 2);
                        Define.RegControl.ForceSetVal(Define.RegControl.SingleByteAddr, Define.RegControl.SingleByteVal);
                        break;
                    case Kinds.RegWrite: //From Dic
                        // The first character is the success flag. The next six characters are
                        // three two-digit register values, kept for the checksum 0xFF check.
                        m_sSucc = m_sData.Substring(0, 1);


                        /// <summary>
                        /// 2.무결성 검증 과정 종료
                        /// 3.WRITE(제어 레지스터 자체 점검)
                        /// check_register();                          
                        /// CS= ^(0x20+레지스터 갯수+각 레지스터 값)   
                        /// PC -> MCU : \x20\x05\xXX\xYY\xZZ\xVV\x7A\x7B\x7C\xCS          
                        /// MCU -> PC : \x20\x05\xPP\xQQ\xRR\xCS    
                        /// PP : 설정한 레지스터 값                 
                        /// QQ : 설정한 레지스터 값                 
                        /// RR : 설정한 레지스터 값                 
                        /// CS : CS는 MCU가 PC에게 보내는 문자열의 체크섬 값
                        /// 주의 : \x20(Head), \x05(Length) 제외한 각 레지스터 값 Sum</summary>
                        VerifyResult[0] = m_sData.Substring(1, 2);
                        VerifyResult[1] = m_sData.Substring(3, 2);
                        VerifyResult[2] = m_sData.Substring(5, 2);


                        break;
                    case Kinds.RegReadChipId:
                    case Kinds.RegWriteChipId:
                        Define.ChipId = m_sData;

                        if (Define.FrmSetI2cAddr != null)
                        {
                            //반드시 Public 이어야 한다.
                            Define.FrmSetI2cAddr.Invoke(Define.GV.delDisplayChipId, m_sData); //Display
                        }
                        break;
                    case Kinds.HwReadRelayStatus: //From Dic
                        Define.GV.Relay.Set(m_sData);
                        break;
                    case Kinds.HwReadJigFwVer: //From Dic
                        // The reply layout is a 5-character version, an 8-character make date,
                        // then the target IC taking the rest. A reply shorter than 13 characters
                        // throws, and the outer catch marks the packet as not valid.
                        m_sFWVer = m_sData.Substring(0, 5);
                        m_sMakeDate = m_sData.Substring(5, 8);
                        m_sFWTargetIC = m_sData.Substring(13);
                        break;
                    case Kinds.HwReadJigLibVer: //From Dic
                        m_jigLibVer = m_sData;
                        break;
                    case Kinds.HwReadJigI2cSpeed:
                    case Kinds.HwSetJigI2cSpeed:
                        try
                        {
                            // The whole data string is parsed as hex, so trailing characters such
                            // as the tail make it throw. The error is logged here and not passed
                            // on, so the packet stays valid.
                            m_jigI2cSpeed = Convert.ToUInt16(m_sData, 16);
                            if (Define.FrmChangeI2cSpeed != null)
                            {
                                //반드시 Public 이어야 한다.
                                Define.FrmChangeI2cSpeed.Invoke(Define.GV.delDisplaySpeed, m_jigI2cSpeed); //Display
                            }
                        }
                        catch (Exception ex)
                        {
                            SystemLog.ERROUT(ex.Message);
                            SystemLog.ERROUT(ex.StackTrace);
                        }
                        break;
                    case Kinds.MonReadMonInterval:
                    case Kinds.MonSetMonInterval:
                        try
                        {
                            m_monInterval = Convert.ToUInt16(m_sData, 16);
                            if (Define.FrmChangeMonInterval != null)
                            {
                                //반드시 Public 이어야 한다.
                                Define.FrmChangeMonInterval.Invoke(Define.GV.delDisplayMonInterval, m_monInterval); //Display
                            }
                        }
                        catch (Exception ex)
                        {
                            SystemLog.ERROUT(ex.Message);
                            SystemLog.ERROUT(ex.StackTrace);
                        }
                        break;
                    case Kinds.TestBistIndividual:
                        if (Define.FrmBist != null)
                        {
                            //반드시 Public 이어야 한다.
                            Define.FrmBist.Invoke(Define.GV.delDisplayBistResult, m_sData); //Display FORM Bist
                        }
                        if (Define.FrmBist60730 != null)
                        {
                            Define.FrmBist60730.Invoke(Define.GV.delDisplayBistResult60730, m_sData);  //Display FORM BIST 60730
                        }
                        break;
                    case Kinds.TestReadBistOptions:
                        if (Define.FrmBist != null)
                        {
                            //반드시 Public 이어야 한다.
                            Define.FrmBist.Invoke(Define.GV.delDisplayBistOptions, m_sData); //Display Form Bist
                        }
                        if (Define.FrmBist60730 != null)
                        {
                            Define.FrmBist60730.Invoke(Define.GV.delDisplayBistOptions60730, m_sData); //Display Form Bist 60730
                        }
                        break;
                    case Kinds.TestStartCurrentTest:
                        if (Define.FrmCurrentTest != null)
                        {
                            // The prefix "S" for start and "P" for stop lets the form tell apart
                            // the two replies, which share a delegate.
                            Define.FrmCurrentTest.Invoke(Define.GV.delDisplayCommandResult, "S" + m_sData);
                        }
                        break;
                    case Kinds.TestStopCurrentTest:
                        if (Define.FrmCurrentTest != null)
                        {
                            Define.FrmCurrentTest.Invoke(Define.GV.delDisplayCommandResult, "P" + m_sData);
                        }
                        break;
                    case Kinds.TestMonCurrentTest:
                        if (Define.FrmCurrentTest != null)
                        {
                            Define.FrmCurrentTest.Invoke(Define.GV.delDisplayMonCurrent, m_sData);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any error not caught in a case lands here and makes IsPacket false, so callers
                // can drop the packet.
                SystemLog.ERROUT($"[Packet][_set_pk() : {m_sData}]");
                SystemLog.ERROUT(ex.ToString());
                m_bPKData = false;
            }
        }
        #endregion

        #region static
        /// <summary>
        /// Outgoing headers are looked up by position: GetSendPacketString calls
        /// ElementAt((int)kind), so entry N must carry the header for the Kinds value N. Inserting,
        /// removing or reordering an entry here or in Kinds makes the jig receive the wrong
        /// command.
        /// </summary>
        static Dictionary<string, Kinds> m_dicPacket = new Dictionary<string, Kinds>()
        {
            { "RA", Kinds.RegReadBaseInfo  }, //not used
            { "RC", Kinds.RegReadChipId },
            { "RH", Kinds.RegWriteChipId },
            { "RI", Kinds.RegSwReset },       //not used
            { "RM", Kinds.RegMonMfm },
            { "RO", Kinds.RegMonPercentOneCh },
            { "RP", Kinds.RegMonPercent },
            { "RR", Kinds.RegRead },
            { "RT", Kinds.RegMonTouch },
            { "RU", Kinds.RegMonAlarm },
            { "RW", Kinds.RegWrite },
            { "RX", Kinds.RegSingleRead },
            { "RY", Kinds.RegSingleWrite },
            { "MR", Kinds.MonReadMonInterval },
            { "MW", Kinds.MonSetMonInterval },
            { "HR", Kinds.HwReadRelayStatus },
            { "HW", Kinds.HwSetRelayStatus },
            { "HF", Kinds.HwReadJigFwVer},
            { "HL", Kinds.HwReadJigLibVer},
            { "HD", Kinds.HwReadJigI2cSpeed},
            { "HP", Kinds.HwSetJigI2cSpeed},
            { "TA", Kinds.TestBistIndividual },
            { "TB", Kinds.TestBistAll },
            { "TC", Kinds.TestReadBistOptions },
            { "TD", Kinds.TestSetBistOptions },
            { "TE", Kinds.TestStartCurrentTest },
            { "TF", Kinds.TestStopCurrentTest },
            { "TG", Kinds.TestMonCurrentTest },
            { "TH", Kinds.TestSetLock },
            { "TI", Kinds.TestClearAlarm },
        };

        /// <summary>
        /// 패킷 종류
        /// </summary>
        public enum Kinds : int
        {
            None = -1,    //비정상
            RegReadBaseInfo = 0, //not used
            RegReadChipId, //Header =NA, Data only -> [0x31]
            RegWriteChipId,
            RegSwReset,     //not use RESET_DATA
            RegMonMfm,  //Header =RM, Data -> [16,17,18,19,20,21,22,23,24,25,26]
            RegMonPercentOneCh, //Header =RO, Data -> [16,17]
            RegMonPercent, //Header =RP, Data -> [16,17,18,19,20,21,22,23,24,25,26,27,28,29,30]
            RegRead, //Header = RR, //Data -> [16,   17,    18,19,20,21,22,23,24,25,26,27,28,29  ]
            RegMonTouch, //Header =RT, Data -> [16,17,18,19,20,21,22,23,24,25,26,27,28,29,30,31]
            RegMonAlarm,
            RegWrite, //Header = RW //기존에는 Data 1,2 없는것을 확인
            RegSingleRead,
            RegSingleWrite,
            MonReadMonInterval,
            MonSetMonInterval,
            HwReadRelayStatus,
            HwSetRelayStatus,
            HwReadJigFwVer,
            HwReadJigLibVer,
            HwReadJigI2cSpeed,
            HwSetJigI2cSpeed,
            TestBistIndividual,
            TestBistAll,
            TestReadBistOptions,
            TestSetBistOptions,
            TestStartCurrentTest,
            TestStopCurrentTest,
            TestMonCurrentTest,
            TestSetLock,
            TestClearAlarm
        }

        /// <summary>
        /// 송신 패킷 문자열 생성
        /// </summary>
        /// <param name="args">인수</param>
        /// <returns></returns>
        public static string GetSendPacketString(params object[] args)
        {
            string dt = "";

            //0. 패킷 종류
            var kind = (Kinds)args[0];

            //1. 데이터
            switch (kind)
            {
                //데이터 = 인수[1]
                case Kinds.RegReadBaseInfo:
                case Kinds.RegWriteChipId:
                case Kinds.RegRead:
                case Kinds.RegWrite:
                case Kinds.RegSingleRead:
                case Kinds.RegSingleWrite:
                case Kinds.MonSetMonInterval:
                case Kinds.HwSetRelayStatus:
                case Kinds.HwSetJigI2cSpeed:
                case Kinds.TestBistIndividual:
                case Kinds.TestSetBistOptions:
                case Kinds.TestStartCurrentTest:
                    // args[1] must already be the formatted data string. Any other type throws
                    // InvalidCastException.
                    dt = (string)args[1];
                    break;

                //데이터 = 인수[1]
                case Kinds.RegMonMfm:
                case Kinds.RegMonPercentOneCh:
                case Kinds.RegMonPercent:
                case Kinds.RegMonTouch:
                    // These kinds take one bool that turns monitoring on or off, sent as "E" or
                    // "D".
                    dt = (bool)args[1] ? "E" : "D";
                    break;

                //데이터 = 인수[1], 인수[2]
                case Kinds.RegMonAlarm:
                    dt = (bool)args[1] ? "E" : "D";
                    dt += (bool)args[2] ? "E" : "D";
                    break;

                //데이터 = 인수[1], 인수[2], 인수[3]
                case Kinds.TestSetLock:
                    dt = (bool)args[1] ? "E" : "D";
                    dt += (bool)args[2] ? "E" : "D";
                    dt += (bool)args[3] ? "E" : "D";
                    break;
                // No data is added for this kind, so the packet is only the header between the
                // markers. Kinds not listed here also send no data.
                case Kinds.TestClearAlarm:
                    break;

                default:
                    break;
            }

            //2. 패킷 조합하여 리턴
            return "@" + m_dicPacket.ElementAt((int)kind).Key + dt + "#";
        }

        public static string GetSendPacketHeader(params object[] args)
        {
            // The same position lookup as GetSendPacketString.
            return "@" + m_dicPacket.ElementAt((int)args[0]).Key;
        }

        public static string GetSendPacketTail()
        {
            return "#";
        }
        #endregion

        /// <summary>
        /// One log line covers all 9 channels. Touch is written as " 1" or " 0" per channel, and
        /// the percent values as space-separated text. Nothing is printed when the display mode is
        /// None.
        /// </summary>
        private void DoLog()
        {
            string percentLine = "";
            string touchLine = "";
            for (int i = 0; i < Define.MAX_CH_CNT; i++)
            {
                ChannelData cd = Define.MonData.GetData(i);

                if (Define.MonDataDisplay == Define.EMonDataDisplay.ALL)
                {
                    if (Define.GV.gMonLogEnabled)
                    {
                        touchLine += cd.Touch ? " 1" : " 0";
                        percentLine += " " + cd.Percent;
                    }
                }
                else if (Define.MonDataDisplay == Define.EMonDataDisplay.Touch)
                {
                    touchLine += cd.Touch ? " 1" : " 0";
                }
            }

            if (Define.MonDataDisplay == Define.EMonDataDisplay.ALL)
            {
                Define.TouchLog.Print(touchLine);
                Define.PercentLog.Print(percentLine);
            }
            else if (Define.MonDataDisplay == Define.EMonDataDisplay.Touch)
            {
                Define.TouchLog.Print(touchLine);
            }
        }
    }
}
