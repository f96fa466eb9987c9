using System;

namespace UnitedUI
{
    /// <summary>
    /// Register Control: the register values read from the jig, by address
    /// </summary>
    class Register
    {
        /// <summary>
        /// 레지스터 값 (2 hex), null until read
        /// </summary>
        public string[] Vals { get; } = new string[256];

        /// <summary>
        /// 단일 레지스터 주소
        /// </summary>
        public string SingleByteAddr { get; set; }

        /// <summary>
        /// 단일 레지스터 값
        /// </summary>
        public string SingleByteVal { get; set; }

        /// <summary>
        /// 읽은 값 적용: cnt values of 2 hex from address 00; -1 is a failed read
        /// </summary>
        public void SetVals(int cnt, string data)
        {
            for (int i = 0; i < cnt; i++)
            {
                Vals[i] = data.Substring(i * 2, 2);
            }
        }

        /// <summary>
        /// 한 레지스터 값 적용
        /// </summary>
        public void ForceSetVal(string addr, string val)
        {
            Vals[Convert.ToByte(addr, 16)] = val;
        }
    }
}
