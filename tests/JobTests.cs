/*
 * Drives the main window against the gateway process. At start it must connect, ask for the
 * version and list both device types, yet stay unconnected to a gateway started with another base
 * ID. Find must list two switch actuators and build their panels.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ProComm.Tests
{
    /// <summary>
    /// One test a job of the main window, driven as a user drives it, against the gateway
    /// stand-in and its devices.
    /// </summary>
    [Collection("Window")]
    public class JobTests
    {
        [Fact]
        public void StartKeepsTheGatewayAnsweringTheDefaultBaseId()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Assert.True(Ui.WaitUntil(() => window.Connected));
                    Assert.Equal("Connected to " + gateway.Port + " USB DORVELIO", window.Get<Label>("bottomBarLabel").Text);
                    // The gateway prints an RX line for each request it receives.
                    Assert.True(gateway.WaitFor("RX CO_RD_VERSION"));
                    Assert.Equal(new[] { "Switch actuator", "Temperature sensor" }, window.Get<ComboBox>("deviceTypeBox").Items.Cast<string>());
                }
                // A second gateway, started with --base-id FFA00080, which the window must not
                // accept.
                using (var gateway = new Gateway("--base-id FFA00080"))
                using (var window = new MainWindow())
                {
                    Assert.True(gateway.WaitFor("RX GET_BASE_ID"));
                    // A second of message processing gives the window time to connect, which it
                    // must not do.
                    Ui.Pump(1);
                    Assert.False(window.Connected);
                    Assert.DoesNotContain("RX CO_RD_VERSION", gateway.Lines);
                }
            });
        }

        [Fact]
        public void FindListsEachActuatorAndBuildsItsPanels()
        {
            Ui.Run(() =>
            {
                using (var gateway = new Gateway())
                using (var window = new MainWindow())
                {
                    Ui.WaitUntil(() => window.Connected);
                    window.ChooseType("Switch actuator");
                    Assert.True(window.Find(2));
                    Assert.Equal(new[] { "01A00001", "01A00002" }, window.ListedIds);
                    Assert.Equal("Switch", window.Control<ComboBox>("mPanelDeviceConfiguration", "combo1").Text);
                    Assert.Equal("0", window.Control<TextBox>("mPanelDeviceConfiguration", "scaleBox2").Text);
                    Assert.True(Ui.WaitUntil(() => window.Panel("mPanelInbound").Controls["boundBox3"] != null));
                    // Exactly four inbound rows: boundBox3 exists and boundBox4 does not.
                    Assert.Null(window.Panel("mPanelInbound").Controls["boundBox4"]);
                    // Waits for the gateway to print that device 01A00003 is locked.
                    Assert.True(gateway.WaitFor("01A00003 LOCKED"));
                }
            });
        }
    }
}
