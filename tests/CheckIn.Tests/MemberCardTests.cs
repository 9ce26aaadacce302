/*
 * Drives the real check-in flow in-process: each test writes a member document into a temporary
 * folder, points MemberLookupUrl at it as a file URL, shows a card through Program.ShowCard or the
 * main window's Lookup button, and then reads the card's controls by name and the log lines
 * produced. No serial reader is opened, so every door is unconnected. The constructor resets
 * settings and reuses one main window for all tests; Dispose closes every card left open and
 * resets the settings again, so tests see neither each other's cards nor their setting changes.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CheckIn.Properties;
using RALVORIA.Logs;
using Xunit;

namespace CheckIn.Tests
{
    // Each test shows a member card the way the program does (Program.ShowCard, or the main window's
    // lookup), with MemberLookupUrl pointing at member documents that the test writes.
    public class MemberCardTests : IDisposable
    {
        /// <summary>
        /// Created once when the class is first used and shared by all tests; writing the same card
        /// again overwrites its file.
        /// </summary>
        static readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "checkin-members")).FullName;

        public MemberCardTests()
        {
            RalvoriaTests.SetupLog();
            Settings.Default.Reset();
            Settings.Default.MemberLookupUrl = new Uri(folder).AbsoluteUri + "/{0}.xml?door={1}";
            // Main never runs under test, so the window ShowCard relies on is made here once and
            // kept across tests.
            if (Program.MainWindow == null) Program.MainWindow = new MainForm();
            Program.MainWindow.Show();
        }

        public void Dispose()
        {
            // Copied first because closing a form removes it from OpenForms during the loop.
            foreach (var form in Application.OpenForms.OfType<MemberCard>().ToList()) form.Close();
            Settings.Default.Reset();
        }

        static void Member(string card, string elements)
        {
            // Every document gets a Site, so lblLocation can be checked in any test.
            File.WriteAllText(Path.Combine(folder, card + ".xml"), "<Member>" + elements + "<Site>Riverside Club</Site></Member>");
        }

        static MemberCard Show(CardEvent card)
        {
            Program.ShowCard(card);
            Pump(100);
            // The most recently opened card, which is the one just shown.
            return Application.OpenForms.OfType<MemberCard>().Last();
        }

        static void Pump(int milliseconds)
        {
            var watch = Stopwatch.StartNew();
            // Keeps the UI thread processing messages so card timers tick; Pump(2500) runs about
            // 125 rounds of 20 ms.
            while (watch.ElapsedMilliseconds < milliseconds) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; Single fails the test when the name is missing or
            // appears twice.
            return (T)form.Controls.Find(name, true).Single();
        }

        static string Log()
        {
            // Logger.ReadLog hands back only events not read before, so each call sees what
            // happened since the last one, as lines like "INFO Door 2 open: ...".
            return string.Join("\n", Logger.ReadLog().Select(e => e.Level + " " + e.Message));
        }

        [Fact]
        public void ActiveMemberIsShownLetInAndAnnounced()
        {
            Member("1001", "<MemberNo>A-1001</MemberNo><MemberName>Ada Lovelace</MemberName><MemberShipType>Family</MemberShipType>"
                + "<Status>Active</Status><StatusColor>LimeGreen</StatusColor><LastCheckIn>Never</LastCheckIn><Message>Welcome, Ada!</Message>"
                + "<Denied>no</Denied><DoorOpen>Ada Lovelace at door 2</DoorOpen><Ledger>Dues 45.00</Ledger><Ledger>Towel 3.50</Ledger>");

            // The leading space and trailing carriage return are trimmed by CardEvent, so 1001.xml
            // is fetched and lblBarCode shows the bare number.
            var card = Show(new CardEvent(" 1001\r", 2));

            var member = Find<GroupBox>(card, "groupBox1");
            Assert.Equal("[A-1001] Ada Lovelace", member.Text);
            Assert.Equal(Color.FromArgb(128, Color.LimeGreen), member.BackColor);
            Assert.Equal("Mbr Type: Family", Find<Label>(card, "lblMbrType").Text);
            Assert.Equal("Status: Active", Find<Label>(card, "lblMbrStatus").Text);
            Assert.Equal("Last Visit: Never", Find<Label>(card, "lblLastIn").Text);
            Assert.Equal("BarCode:1001", Find<Label>(card, "lblBarCode").Text);
            Assert.Equal("Welcome, Ada!", Find<Label>(card, "lblMessage").Text);
            Assert.Equal("Riverside Club", Find<Label>(card, "lblLocation").Text);
            Assert.Equal(new object[] { "Dues 45.00", "Towel 3.50" }, Find<ListBox>(card, "lbAccount").Items.Cast<object>());
            Assert.False(Find<FlowLayoutPanel>(card, "errLayoutPanel3").Visible);
            var countDown = Find<Label>(card, "lblCountDown");
            Assert.True(countDown.Visible);
            // MbrCardDuration is back at its default of 30; the range allows the countdown to have
            // ticked during the short pump.
            Assert.InRange(int.Parse(countDown.Text), 28, 30);

            var log = Log();
            Assert.Contains("INFO Door 2 open: Ada Lovelace at door 2", log);
            // No reader was opened, so OpenDoor logs the opening and then finds door 2
            // unconnected.
            Assert.Contains("WARN Door 2 is not connected", log);
            Assert.Contains("INFO Card Action: Welcome, Ada!", log);
            Assert.Equal("Card Action: Welcome, Ada!", Find<Label>(Program.MainWindow, "lblNotice").Text);
        }

        [Fact]
        public void RefusedMemberIsShownWithTheDoorShutAndTheStatusSound()
        {
            var sound = Path.Combine(folder, "refused.mp3");
            // An empty file is enough: the test only checks that playing was attempted, and
            // SoundPlayer logs that line before MCI is asked.
            File.WriteAllText(sound, "");
            Member("1002", "<MemberNo>B-1002</MemberNo><MemberName>Charles Babbage</MemberName><Status>Expired</Status><StatusColor>Red</StatusColor>"
                + "<StatusSound>" + sound + "</StatusSound><Denied>yes</Denied><DoorOpen>Charles Babbage at door 1</DoorOpen>");

            var card = Show(new CardEvent("1002", 1));

            Assert.Equal("[B-1002] Charles Babbage", Find<GroupBox>(card, "groupBox1").Text);
            var log = Log();
            Assert.Contains("INFO Play sound: " + sound, log);
            // Denied is "yes", so the door must not be opened.
            Assert.DoesNotContain("Door 1 open", log);
        }

        [Fact]
        public void CardNotOnFileShowsTheServersMessageAndPlaysTheErrorSound()
        {
            // A reply without MemberNo or MemberName, like the membership server's answer for a
            // card it does not know.
            Member("9999", "<Message>Card 9999 is not on file</Message>");

            var card = Show(new CardEvent("9999", 1));

            Assert.False(Find<GroupBox>(card, "groupBox1").Visible);
            Assert.True(Find<FlowLayoutPanel>(card, "errLayoutPanel3").Visible);
            Assert.Equal("Card 9999 is not on file", Find<Label>(card, "lblErrMessage").Text);
            var log = Log();
            Assert.Contains("INFO Card Error: Card 9999 is not on file", log);
            Assert.Contains("INFO Play sound: media/error.mp3", log);
        }

        [Fact]
        public void EmptyManualLookupIsACardError()
        {
            // With the box empty the read is a card error, and the card is read back without
            // pumping.
            Find<Button>(Program.MainWindow, "btnLookup").PerformClick();
            var card = Application.OpenForms.OfType<MemberCard>().Last();

            Assert.True(Find<FlowLayoutPanel>(card, "errLayoutPanel3").Visible);
            // Compared with CardEvent's own message so the wording is kept in one place.
            Assert.Equal(new CardEvent("", 1).ErrorMessage, Find<Label>(card, "lblErrMessage").Text);
            // A card error never reaches the server, so no lookup failure is logged.
            Assert.DoesNotContain("Member lookup failed", Log());
        }

        [Fact]
        public void UnreachableServerShowsCheckTheLogs()
        {
            // Port 9 on loopback is expected to refuse the connection, so MemberInfo catches the
            // failure and logs it.
            Settings.Default.MemberLookupUrl = "http://127.0.0.1:9/member?card={0}&door={1}";

            var card = Show(new CardEvent("1001", 1));

            Assert.Equal("Error Occurred, please check logs", Find<Label>(card, "lblErrMessage").Text);
            Assert.Contains("ERROR Member lookup failed for card 1001", Log());
        }

        [Fact]
        public void MemberUrlGoesToTheBrowserAndTheCardClosesSoon()
        {
            Member("1003", "<MemberNo>C-1003</MemberNo><MemberName>Grace Hopper</MemberName><MemberURL>http://localhost:8085/guest</MemberURL><Denied>no</Denied>");

            var card = Show(new CardEvent("1003", 1));

            Assert.Contains("WARN http://localhost:8085/guest", Log());
            Assert.False(card.IsDisposed);
            Pump(2500);   // the countdown would be 30 s
            Assert.True(card.IsDisposed);
        }

        [Fact]
        public void ManualLookupCardHasNoCountdownAndStays()
        {
            // An empty MemberURL element is read as an empty string, not null.
            Member("1001", "<MemberNo>A-1001</MemberNo><MemberName>Ada Lovelace</MemberName><MemberURL></MemberURL><Denied>no</Denied>");
            // One second would close a timed card well within the 2.5 s pump, so the card
            // surviving shows a manual lookup has no countdown.
            Settings.Default.MbrCardDuration = 1;
            var main = Program.MainWindow;
            Find<TextBox>(main, "txtCard").Text = "1001";

            Find<Button>(main, "btnLookup").PerformClick();
            var card = Application.OpenForms.OfType<MemberCard>().Last();
            Pump(2500);

            Assert.False(card.IsDisposed);
            Assert.Equal("[A-1001] Ada Lovelace", Find<GroupBox>(card, "groupBox1").Text);
            Assert.False(Find<Label>(card, "lblCountDown").Visible);
            // The Lookup click clears the typed number after showing the card.
            Assert.Equal("", Find<TextBox>(main, "txtCard").Text);
        }

        [Fact]
        public void CountdownClosesTheCard()
        {
            Member("1001", "<MemberNo>A-1001</MemberNo><MemberName>Ada Lovelace</MemberName>");
            // Two seconds against a 3.5 s pump leaves margin for timer delays.
            Settings.Default.MbrCardDuration = 2;

            var card = Show(new CardEvent("1001", 1));
            Pump(3500);

            Assert.True(card.IsDisposed);
        }

        [Fact]
        public void DoorButtonsOpenTheirDoorAndHideWhenDisabled()
        {
            Member("1001", "<Message>Card 1001 is not on file</Message>");
            Settings.Default.Port1 = "Disable";
            // COM2 is never opened here; the two port settings only decide which door buttons the
            // card shows.
            Settings.Default.Port2 = "COM2";

            var card = Show(new CardEvent("1001", 1));
            // Drains the events from showing the card so the assertion below sees only the click's
            // lines.
            Log();
            var door2 = Find<PictureBox>(card, "pbDoor2");
            // PictureBox has no PerformClick, so the protected OnClick is invoked through
            // reflection to raise Click.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(door2, new object[] { EventArgs.Empty });

            Assert.False(Find<PictureBox>(card, "pbDoor1").Visible);
            Assert.True(door2.Visible);
            Assert.Contains("INFO Door 2 open: Management Essentials", Log());
        }

        [Fact]
        public void GearOpensSettingsThatSaveAndCancel()
        {
            Member("1001", "<Message>Card 1001 is not on file</Message>");
            var card = Show(new CardEvent("1001", 1));
            int dialogs = 0;
            // A Windows Forms timer ticks on the UI thread, and the settings button's click does
            // not return until the dialog closes, so this timer edits and closes each dialog from
            // inside its message loop.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<TerminalForm>().FirstOrDefault();
                if (dialog == null) return;
                var settings = (Settings)Find<PropertyGrid>(dialog, "pgSettings").SelectedObject;
                // The first dialog sets 9 and saves; the second sets 7 and cancels.
                settings.DoorHold = ++dialogs == 1 ? 9 : 7;
                Find<Button>(dialog, dialogs == 1 ? "btnSave" : "btnCancel").PerformClick();
            };
            timer.Start();

            Find<Button>(card, "btnSettings").PerformClick();
            // Reload reads the saved store, so 9 here proves it was written, not just changed in
            // memory.
            Settings.Default.Reload();
            Assert.Equal(9, Settings.Default.DoorHold);

            Find<Button>(card, "btnSettings").PerformClick();
            timer.Stop();
            Assert.Equal(2, dialogs);
            // Cancel reloaded the saved 9, discarding the 7.
            Assert.Equal(9, Settings.Default.DoorHold);
        }
    }
}
