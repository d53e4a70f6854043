/*
 * Drives the connected form's command buttons and checks the bytes sent through the cable, then
 * feeds replies to check what the form shows. A short command is seven bytes: FE FE 11, opcode,
 * data, the low byte of opcode plus data, and 16. A config command is the 25-byte frame built by
 * ConfigFrame.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UFC_GUI.Tests
{
    public class CommandTests : CableTest
    {
        public CommandTests()
        {
            Connect();
        }

        [Fact]
        public void ClearVolumeSendsItsCommand()
        {
            Click("ClearVolume_button");
            // Checksum: 5A + FD = 0x157, so 57 goes out.
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5A, 0xFD, 0x57, 0x16 }, Sent(7));
        }

        [Fact]
        public void ChangeModeSendsTheModeAndSetsTheReadButtons()
        {
            Get<ComboBox>("SensorMode_comboBox").SelectedIndex = 1;
            Click("ModeSwitch_button");
            // Mode index 1 sends data 01 (5C + 01 = 5D) and enables both read buttons; index 0
            // sends 00 and disables them again.
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5C, 0x01, 0x5D, 0x16 }, Sent(7));
            Assert.True(Get<Button>("ReadSensor_button").Enabled);
            Assert.True(Get<Button>("ReadWithOutID_button").Enabled);

            Get<ComboBox>("SensorMode_comboBox").SelectedIndex = 0;
            Click("ModeSwitch_button");
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5C, 0x00, 0x5C, 0x16 }, Sent(7));
            Assert.False(Get<Button>("ReadSensor_button").Enabled);
            Assert.False(Get<Button>("ReadWithOutID_button").Enabled);
        }

        [Fact]
        public void ReadDataSendsTheReadWithOrWithoutID()
        {
            Get<ComboBox>("SensorMode_comboBox").SelectedIndex = 1;
            Click("ModeSwitch_button");
            // Drops the mode command, so the next Sent sees only the read commands.
            Sent(7);

            Click("ReadSensor_button");
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5B, 0xCB, 0x26, 0x16 }, Sent(7));
            Click("ReadWithOutID_button");
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5B, 0x0F, 0x6A, 0x16 }, Sent(7));
        }

        [Fact]
        public void ResetSendsItsCommand()
        {
            Click("Reset_button");
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5D, 0xCB, 0x28, 0x16 }, Sent(7));
        }

        [Fact]
        public void ReadSoftwareVerShowsTheReplyWholeOrInPieces()
        {
            TextBox version = Get<TextBox>("Ver_textBox");
            Click("InquireVer_button");
            Assert.Equal(new byte[] { 0xFE, 0xFE, 0x11, 0x5E, 0x62, 0xC0, 0x16 }, Sent(7));
            // The E5 tag arriving alone turns the port light white; the four version bytes that
            // follow then show last byte first.
            Reply(0xE5);
            Assert.True(PumpUntil(() => Get<Button>("PortStatus_button").BackColor == Color.White));
            Reply(0x05, 0x06, 0x07, 0x08, 0x1A, 0x16);
            Assert.True(PumpUntil(() => version.Text == "08070605"));

            Click("InquireVer_button");
            Sent(7);
            // The whole reply in one write shows the same way; its 0A is 1+2+3+4, as 1A above is
            // 5+6+7+8.
            Reply(0xE5, 0x01, 0x02, 0x03, 0x04, 0x0A, 0x16);
            Assert.True(PumpUntil(() => version.Text == "04030201"));
        }

        /// <summary>
        /// Builds the expected 25-byte config frame. Each error field is 00 10, which is 4096 low
        /// byte first. The checksum at index 23 is the low byte of the 20 bytes from the 60 opcode
        /// on.
        /// </summary>
        static byte[] ConfigFrame(byte reset, byte frequency, byte flow1, byte flow2, byte flow3)
        {
            byte[] frame = { 0xFE, 0xFE, 0x11, 0x60, 0xA0, reset, 0xA1, 0x00, 0x10, 0x00, 0x10, 0x00, 0x10,
                0xA2, frequency, 0xA3, flow1, flow2, flow3, 0xA4, 0x00, 0x00, 0x00, 0x00, 0x16 };
            frame[23] = (byte)frame.Skip(3).Take(20).Sum(b => b);
            return frame;
        }

        [Fact]
        public void ConfigCommandsSendTheirFrameAndTheReplyIsShown()
        {
            TextBox startFlow = Get<TextBox>("StartFlow_textBox");
            startFlow.Text = "fast";
            Assert.Equal("Wrong StartFlow Value", MessageOf(() => Click("Set_StartFlow_button")));
            startFlow.Text = "123.4";
            Click("Set_StartFlow_button");
            // 123.4 goes out as tenths, 1234, two decimal digits to a byte, low byte first: 34 12
            // 00.
            Assert.Equal(ConfigFrame(0, 0, 0x34, 0x12, 0x00), Sent(25));

            Get<ComboBox>("Frequency_comboBox").SelectedIndex = 2;
            Click("SetFrequecy_button");
            Assert.Equal(ConfigFrame(0, 4, 0, 0, 0), Sent(25));

            Click("ResetConfig_button");
            Assert.Equal(ConfigFrame(1, 0, 0, 0, 0), Sent(25));

            Click("ReadConfig_button");
            Assert.Equal(ConfigFrame(0, 0, 0, 0, 0), Sent(25));
            // The reply carries frequency byte 02, shown as 2HZ, and start flow 50 00 00, which is
            // 50 tenths, shown as 5.0.
            Reply(0xE5, 0xA0, 0x00, 0xA1, 0x00, 0x10, 0x00, 0x10, 0x00, 0x10, 0xA2, 0x02, 0xA3, 0x50, 0x00, 0x00, 0xA4, 0x00, 0x00, 0x00, 0xDA, 0x16);
            Assert.True(PumpUntil(() => "2HZ".Equals(Get<ComboBox>("Frequency_comboBox").SelectedItem) && startFlow.Text == "5.0"));

            Click("ReadConfig_button");
            Sent(25);
            // The same reply with A9 where the A1 tag belongs is refused with this message.
            Assert.Equal("Error:Header is not matched with Q3/Q2/Q1", MessageOf(() =>
                Reply(0xE5, 0xA0, 0x00, 0xA9, 0x00, 0x10, 0x00, 0x10, 0x00, 0x10, 0xA2, 0x02, 0xA3, 0x50, 0x00, 0x00, 0xA4, 0x00, 0x00, 0x00, 0xE2, 0x16)));
        }
    }
}
