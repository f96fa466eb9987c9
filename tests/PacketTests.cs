/*
 * Exercises Packet parsing end to end. Each test builds a Packet from a framed string, then checks
 * what the parse changed: the shared Define state, the Packet's own fields, or the text on an open
 * form. Every parse writes into static Define members, so tests run one at a time and can see
 * values left by earlier tests. The last tests cover the reverse path: GetSendPacketString builds
 * outgoing frames, and FormMain cuts frames out of arbitrary reads.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using UnitedUI;
using Xunit;
using Kinds = UnitedUI.Packet.Kinds;

// Define is shared state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PacketTests
{
    /// <summary>
    /// Looks only at the children of the form's first control. First throws when no text matches,
    /// so a missing label fails the test here.
    /// </summary>
    static Control Find(Form frm, string text) => frm.Controls[0].Controls.Cast<Control>().First(c => c.Text.Contains(text));

    [Fact]
    public void Touch_SetsChannelsSenseLoopAndLogLine()
    {
        // Logging is on only around this one parse, so other tests do not append to the shared
        // touch log.
        Define.GV.gMonLogEnabled = true;
        Define.MonDataDisplay = Define.EMonDataDisplay.Touch;
        var pk = new Packet("@RT0100FF00000000000000010A#");
        Define.GV.gMonLogEnabled = false;

        Assert.True(pk.IsPacket);
        Assert.True(Define.MonData.GetData(0).Touch);
        Assert.False(Define.MonData.GetData(1).Touch);
        Assert.True(Define.MonData.GetData(2).Touch);
        Assert.Equal(10, Define.SenseLoop);
        // The last log line holds one flag per channel; channels 0 and 2 are touched, giving 1 0 1
        // and then zeros.
        Assert.EndsWith(" 1 0 1 0 0 0 0 0 0", File.ReadLines(Define.TouchLog.FilePath).Last());
    }

    [Fact]
    public void Alarm_ChannelOneComesFirst()
    {
        // The data is two pairs, expansion then DTR, and each pair starts with channel one: 10
        // sets channel one's expansion alarm, and 01 sets channel zero's DTR alarm.
        new Packet("@RU1001#");
        Assert.True(Define.MonData.GetData(1).ExpAlarm);
        Assert.False(Define.MonData.GetData(0).ExpAlarm);
        Assert.True(Define.MonData.GetData(0).DtrAlarm);
        Assert.False(Define.MonData.GetData(1).DtrAlarm);
    }

    [Fact]
    public void Percent_AllChannelsAndOneChannel()
    {
        new Packet("@RP0003012.50#");
        Assert.Equal(12.5, Define.MonData.GetData(3).Percent);
        new Packet("@RO0008099.01#");
        Assert.Equal(99.01, Define.MonData.GetData(8).Percent);
    }

    [Fact]
    public void Mfm_NumberFromOneStoredFromZero()
    {
        // 0D is 13 and is stored as 12. Nine eight-digit words follow, 1 through 9, so channel 8
        // gets 9 at index 12.
        var pk = new Packet("@RM0D" + string.Concat(Enumerable.Range(1, 9).Select(i => i.ToString("X8"))) + "#");
        Assert.Equal(12, pk.MfmNo);
        Assert.Equal(12, Define.MonData.MfmNo);
        Assert.Equal(9u, Define.MonData.GetData(8).Mfm[12]);
    }

    [Fact]
    public void RegisterRead_KeepsValuesAndFailureKeepsNothing()
    {
        var pk = new Packet("@RR031A2B3C#");
        Assert.Equal("S", pk.Succ);
        Assert.Equal(new[] { "1A", "2B", "3C" }, Define.RegControl.Vals.Take(3));

        // A count of FF or 00 fails the read, RCount is -1, and the values from the earlier read
        // stay.
        foreach (var fail in new[] { "@RRFF#", "@RR00#" })
        {
            pk = new Packet(fail);
            Assert.Equal("F", pk.Succ);
            Assert.Equal(-1, pk.RCount);
            Assert.Equal("1A", Define.RegControl.Vals[0]);
        }
    }

    [Fact]
    public void SingleRead_KeepsOneValue()
    {
        // 10 is the register index and 7F its value; the value lands both in SingleByteVal and in
        // Vals[0x10].
        new Packet("@RX107F#");
        Assert.Equal("7F", Define.RegControl.SingleByteVal);
        Assert.Equal("7F", Define.RegControl.Vals[0x10]);
    }

    [Fact]
    public void Write_GivesSuccAndVerifyResult()
    {
        var pk = new Packet("@RWS0102FF#");
        Assert.Equal("S", pk.Succ);
        Assert.Equal(new[] { "01", "02", "FF" }, pk.VerifyResult);
    }

    [Fact]
    public void ChipId_ShownOnOpenForm()
    {
        var frm = new FormSetI2cAddr();
        frm.Show();
        new Packet("@RC5A#");
        Assert.Equal("5A", Define.ChipId);
        Assert.NotNull(Find(frm, "5A"));
        frm.Close();
        // Closing the form resets the Define reference, which the packet used to reach it.
        Assert.Null(Define.FrmSetI2cAddr);
    }

    [Fact]
    public void Relay_KeepsStates()
    {
        new Packet("@HRA5#");
        Assert.Equal(0xA5, Define.GV.Relay.State);
    }

    [Fact]
    public void Versions_FwFieldsAndLib()
    {
        var pk = new Packet("@HFV1.0220260801TSC5100#");
        Assert.Equal(new[] { "V1.02", "20260801", "TSC5100" }, new[] { pk.FWVersion, pk.FWMakeDate, pk.FWTargetIC });
        Assert.Equal("L2.1", new Packet("@HLL2.1#").JigLibVer);
    }

    [Fact]
    public void SpeedAndInterval_ShownOnOpenForms()
    {
        var speed = new FormSetI2cSpeed();
        var interval = new FormSetMonInterval();
        speed.Show();
        interval.Show();
        // Hex 0190 is 400 and 00C8 is 200, which is the text each form shows.
        new Packet("@HD0190#");
        new Packet("@MW00C8#");
        Assert.NotNull(Find(speed, "400 kHz"));
        Assert.NotNull(Find(interval, "200 ms"));
        speed.Close();
        interval.Close();
    }

    [Fact]
    public void Bist_ResultAndOptionsOnBothForms()
    {
        var forms = new FormBist[] { new FormBist(), new FormBist_60730() };
        foreach (var frm in forms) frm.Show();
        // The first frame sets test 03 to Fail. Option byte 09 is binary 1001, so tests 00 and 03
        // are enabled and test 01 is disabled.
        new Packet("@TA03F#");
        new Packet("@TC09#");
        foreach (var frm in forms)
        {
            Assert.NotNull(Find(frm, "Test 03: Fail  enabled"));
            Assert.NotNull(Find(frm, "Test 00: -  enabled"));
            Assert.NotNull(Find(frm, "Test 01: -  disabled"));
            frm.Close();
        }
        Assert.Null(Define.FrmBist);
        Assert.Null(Define.FrmBist60730);
    }

    [Fact]
    public void CurrentTest_StartStopAndMonitor()
    {
        var frm = new FormCurrentTest();
        frm.Show();
        new Packet("@TES#");
        new Packet("@TFF#");
        new Packet("@TG1234#");
        Assert.NotNull(Find(frm, "Start: OK"));
        Assert.NotNull(Find(frm, "Stop: Fail"));
        Assert.NotNull(Find(frm, "1234 uA"));
        frm.Close();
    }

    [Fact]
    public void UnknownHeader_IsNoPacketAndKeepsRegisters()
    {
        new Packet("@RR0111#");
        // TD is not a known header: nothing is parsed and the register value from the line above
        // stays.
        var pk = new Packet("@TD05#");
        Assert.False(pk.IsPacket);
        Assert.Equal(Kinds.None, pk.Kind);
        Assert.Equal("11", Define.RegControl.Vals[0]);
    }

    [Fact]
    public void SendPacketString_EachFormOfArgument()
    {
        Assert.Equal("@RW10AABB#", Packet.GetSendPacketString(Kinds.RegWrite, "10AABB"));
        // Each bool adds E for true or D for false, in order; with no arguments only the header is
        // framed.
        Assert.Equal("@RTE#", Packet.GetSendPacketString(Kinds.RegMonTouch, true));
        Assert.Equal("@RUDE#", Packet.GetSendPacketString(Kinds.RegMonAlarm, false, true));
        Assert.Equal("@THEDE#", Packet.GetSendPacketString(Kinds.TestSetLock, true, false, true));
        Assert.Equal("@TI#", Packet.GetSendPacketString(Kinds.TestClearAlarm));
    }

    [Fact]
    public void Link_CutsFramesWhateverTheReadsAndBuildsPackets()
    {
        Define.LoginId = Define.LoginIds.Test;
        using (var main = new FormMain())
        {
            // xx before the first @ is dropped. The first frame is split across two reads, and the
            // trailing @H is held until L9# completes it.
            main.Receive("xx@HR0");
            main.Receive("3#@RX2044#@H");
            main.TakePackets();
            Assert.Equal(3, Define.GV.Relay.State);
            Assert.Equal("44", Define.RegControl.Vals[0x20]);
            main.Receive("L9#");
            // Receive only queues finished frames; TakePackets turns them into packets.
            Assert.Equal("@HL9#", Define.ReceiveDataQue.Single());
            main.TakePackets();
        }
    }
}
