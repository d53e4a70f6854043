/*
 * Checks how the form opens and closes the port over the cable. It covers the port list and
 * defaults at start, the line settings and enabled controls once connected, the errors when no
 * port is chosen or it cannot be opened, and the port closing with the window.
 */
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace UFC_GUI.Tests
{
    public class ConnectionTests : CableTest
    {
        [Fact]
        public void StartListsThePortsAndSelectsTheDefaults()
        {
            ComboBox ports = Get<ComboBox>("SelCom_comboBox");
            Assert.True(Form.Visible);
            // COM1 is the cable end linked into this test's folder; Unused comes first and is
            // selected.
            Assert.Equal(new object[] { "Unused", "COM1" }, ports.Items.Cast<object>().ToArray());
            Assert.Equal("Unused", ports.SelectedItem);
            Assert.Equal("00:Active Mode(Default)", Get<ComboBox>("SensorMode_comboBox").SelectedItem);
            Assert.Equal("1HZ", Get<ComboBox>("Frequency_comboBox").SelectedItem);
        }

        [Fact]
        public void ConnectOpensThePortAndDisconnectClosesIt()
        {
            string[] connected = { "ClearVolume_button", "ModeSwitch_button", "SensorMode_comboBox", "Reset_button", "InquireVer_button", "Config_groupBox" };
            string[] reads = { "ReadSensor_button", "ReadWithOutID_button" };

            Connect();
            // Port1 is a static field, read through dynamic so that its members bind at run time
            // and can still be checked after Disconnect.
            dynamic port = Get<object>("Port1");
            Assert.True(port.IsOpen);
            Assert.Equal("COM1", port.PortName);
            Assert.Equal(2400, port.BaudRate);
            Assert.Equal(8, port.DataBits);
            Assert.Equal(Parity.Even, port.Parity);
            Assert.Equal(StopBits.One, port.StopBits);
            Assert.All(connected, name => Assert.True(Get<Control>(name).Enabled));
            Assert.All(reads, name => Assert.False(Get<Control>(name).Enabled));
            // A stray byte from the meter turns the port light white.
            Reply(0x55);
            Assert.True(PumpUntil(() => Get<Button>("PortStatus_button").BackColor == Color.White));

            Click("ComLink_button");
            Assert.Equal("Connect", Get<Button>("ComLink_button").Text);
            Assert.False(port.IsOpen);
            Assert.All(connected.Concat(reads), name => Assert.False(Get<Control>(name).Enabled));
        }

        [Fact]
        public void ConnectShowsAnErrorWithoutAPortOrWhenItCannotOpen()
        {
            Assert.Equal("Error:Please Select the Com Port", MessageOf(() => Click("ComLink_button")));

            // With socat stopped, COM1 can no longer be opened.
            Socat.Kill();
            Socat.WaitForExit();
            Get<ComboBox>("SelCom_comboBox").SelectedItem = "COM1";
            Assert.Equal("Error!!COM1 Cann't Open", MessageOf(() => Click("ComLink_button")));
            Assert.Equal("Connect", Get<Button>("ComLink_button").Text);
        }

        [Fact]
        public void ClosingTheWindowClosesThePort()
        {
            Connect();
            dynamic port = Get<object>("Port1");
            Form.Close();
            Assert.False(port.IsOpen);

            // A new form connecting again shows that the closed port was let go.
            Form = NewForm();
            Connect();
        }
    }
}
