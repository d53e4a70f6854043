/*
 * Feeds the connected form readings as the meter would and checks the fields, the two lights and
 * the CSV log the form writes. Values are decimal digits two to a byte, low byte first, each after
 * a one-byte tag. AssertShown waits for the volume text and then checks the rest, so readings in a
 * row should differ in volume.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace UFC_GUI.Tests
{
    public class ReadingTests : CableTest
    {
        // 23 bytes, no ID: volume 0A 123.456 L, flow 12.34 L/H, 23.50 ℃, status 0x0201.
        static readonly byte[] WithoutID = { 0x3C, 0x64, 0x0A, 0x56, 0x34, 0x12, 0x00, 0x00, 0x00, 0x0B, 0x34, 0x12, 0x00, 0x00, 0x00,
            0x0D, 0x50, 0x23, 0x00, 0x01, 0x02, 0x00, 0x16 };

        // 32 bytes, ID 123456789: volume 1A 123456 L, flow 12.34 L/H in reverse, 19.00 ℃, status 0.
        static readonly byte[] WithID = { 0x3C, 0x32, 0x89, 0x67, 0x45, 0x23, 0x01, 0x00, 0x1A, 0x56, 0x34, 0x12, 0x00, 0x00, 0x00,
            0x0B, 0x34, 0x12, 0x00, 0x00, 0x80, 0x0C, 0x99, 0x99, 0x0D, 0x00, 0x19, 0x00, 0x00, 0x00, 0x00, 0x16 };

        public ReadingTests()
        {
            Connect();
        }

        void AssertShown(string id, string temperature, string volume, string flow, string status, Color statusLight)
        {
            Assert.True(PumpUntil(() => Get<TextBox>("Volume_textBox").Text == volume));
            Assert.Equal(id, Get<TextBox>("DevID_textBox").Text);
            Assert.Equal(temperature, Get<TextBox>("Tmp_textBox").Text);
            Assert.Equal(flow, Get<TextBox>("Flow_textBox").Text);
            Assert.Equal(status, Get<TextBox>("Status_textBox").Text);
            Assert.Equal(Color.Green, Get<Button>("PortStatus_button").BackColor);
            Assert.Equal(statusLight, Get<Button>("Status_button").BackColor);
        }

        [Fact]
        public void ReadingsAreShown()
        {
            Reply(WithoutID);
            // Volume 56 34 12 under tag 0A is 123456 thousandths, 123.456 L. Flow 34 12 is 12.34
            // L/H. With no ID the ID reads 0, and status 01 02 reads 0x0201 and lights red.
            AssertShown("0", "23.5 ℃", "123.456 L", "12.340 L/H", "0x0201", Color.Red);

            Reply(WithID);
            // Under tag 1A the same volume digits read as whole litres, and sign byte 80 makes the
            // flow negative; status 0 lights green.
            AssertShown("123456789", "19.0 ℃", "123456.000 L", "-12.340 L/H", "0x0000", Color.Green);

            // 39 bytes with ID and reverse volume, its header alone first: 10 L, 1 L/H, 20.00 ℃.
            Reply(0x3C);
            // The header alone leaves the light white until the rest arrives.
            Assert.True(PumpUntil(() => Get<Button>("PortStatus_button").BackColor == Color.White));
            Reply(0x96, 0x10, 0x00, 0x00, 0x00, 0x00, 0x00, 0x0A, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x0E, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
                0x0B, 0x00, 0x01, 0x00, 0x00, 0x00, 0x0C, 0x99, 0x99, 0x0D, 0x00, 0x20, 0x00, 0x00, 0x00, 0x00, 0x16);
            AssertShown("10", "20.0 ℃", "10.000 L", "1.000 L/H", "0x0000", Color.Green);

            byte[] wrongTag = (byte[])WithoutID.Clone();
            wrongTag[3] = 0x99;
            wrongTag[9] = 0x0C;
            // 0C in place of the 0B flow tag gets the frame rejected: the light turns red and the
            // shown values stay.
            Reply(wrongTag);
            Assert.True(PumpUntil(() => Get<Button>("PortStatus_button").BackColor == Color.Red));
            Assert.Equal("10.000 L", Get<TextBox>("Volume_textBox").Text);
            Assert.Equal("1.000 L/H", Get<TextBox>("Flow_textBox").Text);
        }

        static string[] LogFiles()
        {
            return Directory.GetFiles(".", "UFM01_*.csv").OrderBy(name => name).ToArray();
        }

        static int[] LinesPerLogFile()
        {
            // Line count of each log file, the header included.
            return LogFiles().Select(name => File.ReadAllLines(name).Length).ToArray();
        }

        [Fact]
        public void DataSaveLogsEachReadingOnlyWhenTicked()
        {
            Reply(WithoutID);
            Assert.True(PumpUntil(() => Get<TextBox>("Volume_textBox").Text == "123.456 L"));
            // Without the tick box, a reading writes no file.
            Assert.Empty(LogFiles());

            Get<CheckBox>("SaveAllData_checkBox").Checked = true;
            Reply(WithID);
            Assert.True(PumpUntil(() => LinesPerLogFile().SequenceEqual(new[] { 2 })));
            string[] lines = File.ReadAllLines(LogFiles()[0]);
            Assert.Equal("Time,DevID,Volume L,Flow L/H,Temperature Degree,Status", lines[0]);
            // The log holds the time to four fraction digits, the values without units, and the
            // status as eight hex digits.
            Assert.Matches(@"^\d\d:\d\d:\d\d:\d{4},123456789,123456\.000,-12\.340,19\.0,0x00000000$", lines[1]);
        }

        [Fact]
        public void EachConnectLogsToAFileOfItsOwn()
        {
            Get<CheckBox>("SaveAllData_checkBox").Checked = true;
            Reply(WithoutID);
            Assert.True(PumpUntil(() => LinesPerLogFile().SequenceEqual(new[] { 2 })));
            Reply(WithID);
            Assert.True(PumpUntil(() => LinesPerLogFile().SequenceEqual(new[] { 3 })));

            Click("ComLink_button");
            Connect();
            // Waits over a second before the next reading, which the next check expects in a
            // second file while the first keeps its three lines.
            Thread.Sleep(1100);
            Reply(WithoutID);
            Assert.True(PumpUntil(() => LinesPerLogFile().SequenceEqual(new[] { 3, 2 })));
        }

        [Fact]
        public void DisconnectDropsAConfigReplyCutOff()
        {
            Click("ReadConfig_button");
            // A config reply cut off after three bytes leaves the light white.
            Reply(0xE5, 0xA0, 0x00);
            Assert.True(PumpUntil(() => Get<Button>("PortStatus_button").BackColor == Color.White));
            Click("ComLink_button");
            Connect();

            Reply(WithoutID);
            PumpUntil(() => Application.OpenForms.Count > 1 || Get<TextBox>("Volume_textBox").Text == "123.456 L");
            // The reading after reconnect is shown and opens no message box, so the leftover bytes
            // were not joined to it.
            Assert.Single(Application.OpenForms);
            Assert.Equal("123.456 L", Get<TextBox>("Volume_textBox").Text);
        }
    }
}
