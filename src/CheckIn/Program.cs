/*
 * Starts the check-in terminal and routes card reads from serial door readers to member cards on
 * screen. Main builds the main window before connecting the readers, because a reader's data event
 * ends in ShowCard, which needs MainWindow. Each read becomes a CardEvent, and ShowCard creates a
 * MemberCard through the window and wires its notices to Notify, which logs them and shows them in
 * the main window. OpenDoor can unlock only doors whose port opened at start, as recorded in
 * m_Doors.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CheckIn
{
    static class Program
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Door number to its open reader; only ConnectDoor adds entries, and only after the port
        /// opened without an exception.
        /// </summary>
        static readonly Dictionary<int, COMPortCommunicator> m_Doors = new Dictionary<int, COMPortCommunicator>();

        internal static MainForm MainWindow { get; set; }

        [STAThread]
        static void Main()
        {
            RALVORIA.Logs.Logger.Setup("CheckIn");
            log.Info("CheckIn starting, log: " + RALVORIA.Logs.Logger.LogFullName);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MainWindow = new MainForm();
            ConnectDoor(1, Properties.Settings.Default.Port1);
            ConnectDoor(2, Properties.Settings.Default.Port2);
            Application.Run(MainWindow);
        }

        /// <summary>
        /// Opens a door's reader; a port that can't be opened is logged and its door stays unconnected.
        /// </summary>
        static void ConnectDoor(int door, string port)
        {
            // Exact, case-sensitive match; such a door gets no reader and no entry.
            if (port == "Disable") return;
            var reader = new COMPortCommunicator { Door = door };
            try
            {
                reader.COMPort.PortName = port;
                // The handler captures this reader, so ReadCard knows which door the line came
                // from.
                reader.OnDataReceived += (sender, e) => ReadCard(reader);
                reader.OpenComPort();
                m_Doors[door] = reader;
                log.Info(string.Format("Door {0} reader on {1}", door, port));
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Door {0}: can't open port {1}", door, port), ex);
            }
        }

        /// <summary>A reader sends one line per card.</summary>
        static void ReadCard(COMPortCommunicator reader)
        {
            try
            {
                // CardEvent trims surrounding spaces and line ends, so a blank line becomes a card
                // error card rather than a lookup.
                ShowCard(new CardEvent(reader.ReadLine(), reader.Door));
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Door {0}: card read failed", reader.Door), ex);
            }
        }

        /// <summary>Shows a member card for the card on the UI thread.</summary>
        internal static void ShowCard(CardEvent card)
        {
            MainWindow.InvokeIfRequired((f) =>
            {
                var memberCard = new MemberCard(card);
                // Subscribed before Show, so a notice the card raises while being shown already
                // reaches Notify.
                memberCard.OnNotifyEvent += Notify;
                memberCard.Show();
            });
        }

        /// <summary>
        /// Takes the message before the title; a card notifying ("Welcome, Ada!", "Card Action")
        /// logs and shows "Card Action: Welcome, Ada!".
        /// </summary>
        static void Notify(object sender, string message, string title)
        {
            log.Info(title + ": " + message);
            MainWindow.ShowNotice(title, message);
        }

        /// <summary>
        /// Unlocks a door by raising its reader port's DTR line for doorHold seconds, without blocking the UI.
        /// </summary>
        public static void OpenDoor(int doorHold, int door, string text)
        {
            log.Info(string.Format("Door {0} open: {1}", door, text));
            COMPortCommunicator reader;
            // A door that was disabled, failed to open, or whose port has since closed is logged
            // as a warning and left locked; the opening itself was still logged above.
            if (!m_Doors.TryGetValue(door, out reader) || !reader.IsComPortOpen)
            {
                log.Warn(string.Format("Door {0} is not connected", door));
                return;
            }
            reader.COMPort.DtrEnable = true;
            // The line drops after the delay without holding the caller; with the default DoorHold
            // of 5 that is about 5 seconds later.
            Task.Delay(TimeSpan.FromSeconds(doorHold)).ContinueWith((t) => reader.COMPort.DtrEnable = false);
        }
    }
}
