/*
 * Shows one card scan as a small, timed window. The constructor only stores the CardEvent; Load
 * reads settings to choose a lifetime, then ProcessCard builds a MemberInfo under a timed lock and
 * hands it to BindData. BindData either fills the member panel and runs the member actions (sound,
 * door, web page) or shows an error panel with a sound, and both paths raise OnNotifyEvent. A
 * one-second timer counts down to m_DeathAt and then closes the form. ControlHelpers runs a
 * delegate on a control's own thread when the caller is on another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace CheckIn
{
    public partial class MemberCard : Form
    {
        public delegate void NotifyEvent(object sender, string message, string title);
        public event NotifyEvent OnNotifyEvent;
        CardEvent _card = null;
        MemberInfo m_MemberData = null;
        /// <summary>
        /// Card lifetime in seconds. A positive value closes the card after that many seconds, zero
        /// keeps it open with no countdown, and a negative value minimizes it and closes it after
        /// about a second.
        /// </summary>
        int m_duration = 30;
        /// <summary>
        /// Until Load sets a real deadline, this lies a year ahead, so a stray tick would not close
        /// the card.
        /// </summary>
        DateTime m_DeathAt = DateTime.Now.AddYears(1);
        Object memberLock = new Object();
        /// <summary>
        /// How long ProcessCard waits for memberLock. A TimeoutException from that block is logged
        /// as fatal and reported to listeners as a restart request.
        /// </summary>
        TimeSpan m_MemberLockTimeOut = new TimeSpan(0, 0, 3);

        Properties.Settings m_config = Properties.Settings.Default;
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        public MemberCard(CardEvent card)
        {
            log.Debug("MemberCard Start called from thread: " + Thread.CurrentThread.ManagedThreadId);
            _card = card;
            InitializeComponent();
        }
        private void MemberCard_Load(object sender, EventArgs e)
        {
            log.Debug("MemberCard On Thread: " + Thread.CurrentThread.ManagedThreadId);
            // With no card there is nothing to show, so the form closes at once.
            if (_card == null) { Close(); return; }
            TopMost = m_config.CardAlwaysOnTop;
            m_duration = m_config.MbrCardDuration;
            // Manual lookups never close on their own.
            if (_card.ManualLookup) m_duration = 0;
            lblMbrType.BackColor = Color.Transparent;
            lblMbrStatus.BackColor = Color.Transparent;
            lblLastIn.BackColor = Color.Transparent;
            lblBarCode.BackColor = Color.Transparent;
            lblMessage.BackColor = Color.Transparent;

            // This must run before the timer branch below, because DoMemberURL can set m_duration
            // to -1 while the card is processed. For example, a manual lookup with a member URL
            // starts at 0, ends at -1, and is minimized.
            ProcessCard(_card);
            if (m_duration > 0)
            {
                // With MbrCardDuration at 30, the label shows "30" and the deadline is set 30
                // seconds from now.
                lblCountDown.Text = string.Format("{0}", m_duration);
                m_DeathAt = DateTime.Now.AddSeconds(m_duration);
                m_KillFormTimer.Start();
            }
            else if (m_duration < 0)
            {
                WindowState = FormWindowState.Minimized;
                m_DeathAt = DateTime.Now.AddSeconds(1);
                m_KillFormTimer.Start();
            }
        }
        private void ProcessCard(CardEvent card)
        {
            log.Debug("Entering Process Card: " + Thread.CurrentThread.ManagedThreadId);
            try
            {
                // m_MemberData exists only inside this lock and is cleared right after BindData.
                // Anything that reads it must run within BindData's call chain.
                using (new TimedLock(memberLock, m_MemberLockTimeOut))
                {
                    m_MemberData = new MemberInfo(card);
                    BindData();
                    m_MemberData = null;
                    GC.Collect();
                    GC.WaitForPendingFinalizers();
                }
            }
            catch (System.TimeoutException tex)
            {
                log.Fatal("Deadly MEMBER Embrace!!!", tex);
                if (OnNotifyEvent != null) OnNotifyEvent(this, "Restart Application", "FATAL ERROR");
            }
            log.Debug("Process Card Complete: " + Thread.CurrentThread.ManagedThreadId);
        }

        /// <summary>
        /// BindData attaches this to pbMember.LoadCompleted; it runs the member actions again.
        /// </summary>
        private void pbMemberLoadCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            DoMemberActions();

        }
        private void BindData()
        {
            // A door icon is hidden when its port setting is the literal "Disable".
            pbDoor1.Visible = m_config.Port1 != "Disable";
            pbDoor2.Visible = m_config.Port2 != "Disable";
            lblCountDown.Visible = (m_duration > 0);

            if (!string.IsNullOrEmpty(m_config.LogoFile))
                pbSiteLogo.Image = Image.FromFile(m_config.LogoFile);
            lblDate.Text = DateTime.Now.ToString("g");
            lblLocation.Text = m_MemberData.Site;
            // The member panel is used only for valid data with no card errors and with a member
            // number or a URL. URL members skip the panel fields and go straight to the actions.
            if (m_MemberData.IsValid && !m_MemberData.CardData.HasErrors && (!string.IsNullOrEmpty(m_MemberData.MemberNo) || !string.IsNullOrEmpty(m_MemberData.MemberURL)))
            {
                if (string.IsNullOrEmpty(m_MemberData.MemberURL))
                {
                    groupBox1.Visible = true;
                    errLayoutPanel3.Visible = false;
                    groupBox1.BackColor = m_MemberData.StatusColor;
                    groupBox1.Text = string.Format("[{0}] {1}", m_MemberData.MemberNo, m_MemberData.MemberName);
                    Text = m_MemberData.MemberName;
                    lblMbrType.Text = "Mbr Type: " + m_MemberData.MemberShipType;
                    lblMbrStatus.Text = "Status: " + m_MemberData.Status;
                    lblLastIn.Text = "Last Visit: " + m_MemberData.LastCheckIn;
                    lblBarCode.Text = "BarCode:" + m_MemberData.CardData.ID;
                    lblMessage.Text = m_MemberData.Message;
                    pbMember.LoadCompleted += new System.ComponentModel.AsyncCompletedEventHandler(pbMemberLoadCompleted);
                    // Failures loading the photo or the ledger are swallowed. The default avatar
                    // or an empty list then stays on screen.
                    try
                    {
                        if (!string.IsNullOrEmpty(m_MemberData.MemberImage)) pbMember.Load(m_MemberData.MemberImage);
                    }
                    catch { }

                    try
                    {
                        lbAccount.Items.AddRange(m_MemberData.Ledger);
                    }
                    catch { }

                }
                // This runs for both panel and URL members, separately from the photo's
                // LoadCompleted handler.
                DoMemberActions();
                if (OnNotifyEvent != null) OnNotifyEvent(this, m_MemberData.Message, "Card Action");
            }
            else
            {
                groupBox1.Visible = false;
                errLayoutPanel3.Visible = true;
                // The error panel takes groupBox1's bounds, so it appears in place of the hidden
                // member panel.
                errLayoutPanel3.Size = groupBox1.Size;
                errLayoutPanel3.Location = groupBox1.Location;
                errLayoutPanel3.BackColor = m_MemberData.SemiTransparentColor(Color.DeepPink.Name);
                lblErrMessage.BackColor = Color.Transparent;

                // A card error message wins over the member message; if both are missing, a
                // generic text is shown.
                if (m_MemberData.CardData.HasErrors)
                    lblErrMessage.Text = m_MemberData.CardData.ErrorMessage;
                else
                    lblErrMessage.Text = (m_MemberData.Message != null) ? m_MemberData.Message : "Error Occurred, please check logs";

                if (OnNotifyEvent != null) OnNotifyEvent(this, lblErrMessage.Text, "Card Error");

                // Without a status sound, the default error file is played directly, with no
                // File.Exists check or catch, unlike PlaySound.
                if (m_MemberData.StatusSound == null) SoundPlayer.Play("media/error.mp3");
                else SoundPlayer.Play(m_MemberData.StatusSound);

            }
        }
        void DoMemberActions()
        {
            if (m_MemberData.StatusSound != null && File.Exists(m_MemberData.StatusSound))
                PlaySound(m_MemberData.StatusSound);
            // The door opens only when Denied is "no", in any letter case. A null Denied keeps it
            // shut.
            if (m_MemberData.Denied != null && m_MemberData.Denied.Equals("no", StringComparison.OrdinalIgnoreCase))
                Program.OpenDoor(m_config.DoorHold, m_MemberData.CardData.Door, m_MemberData.DoorOpen);
            // This comes last because DoMemberURL changes m_duration.
            if (!string.IsNullOrEmpty(m_MemberData.MemberURL))
                DoMemberURL(m_MemberData.MemberURL); // always last ..

        }
        void DoMemberURL(string tempUrl)
        {
            // A value of -1 makes Load minimize the card and close it after about a second,
            // leaving only the browser page.
            m_duration = -1; // to leave page open.
            Process p = new System.Diagnostics.Process();
            try
            {
                log.Warn(tempUrl);
                Uri uri;
                // Only absolute http or https addresses are handed to the shell. Anything else is
                // logged and dropped, and the finally block still disposes the Process.
                if (!Uri.TryCreate(tempUrl, UriKind.Absolute, out uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    log.Error("Member URL is not a web address: " + tempUrl);
                    return;
                }
                p.StartInfo.UseShellExecute = true;
                p.StartInfo.FileName = uri.AbsoluteUri;
                p.Start();
            }
            catch (Exception ex)
            {
                log.Error("Process Error", ex);
            }
            finally
            {
                p.Dispose();
            }
        }
        void PlaySound(string file)
        {
            try
            {
                // A playback failure is only logged, so a bad sound file cannot stop the door or
                // URL steps that follow.
                SoundPlayer.Play(file);
            }
            catch (Exception ex)
            {
                log.Warn("Sound Player", ex);
            }

        }
        private void lblCountDown_Click(object sender, EventArgs e)
        {
            // Stopping the timer leaves the card open until the user closes it.
            m_KillFormTimer.Stop();
            lblCountDown.Visible = false;
        }
        private void m_KillFormTimer_Tick(object sender, EventArgs e)
        {
            // Stopping the timer during the tick and restarting it afterwards, unless the tick closed
            // the card, keeps a slow tick from overlapping the next one.
            m_KillFormTimer.Stop();
            // With the deadline 30 seconds away and a tick 10 seconds in, keepAlive is about 20
            // and the label shows "20". Once it falls below 1, the card closes through
            // button1_Click.
            double keepAlive = (m_DeathAt - DateTime.Now).TotalSeconds;
            if (keepAlive < 1) lblCountDown.InvokeIfRequired((f) => { button1_Click(null, null); });
            lblCountDown.InvokeIfRequired((c) => c.Text = string.Format("{0}", (int)keepAlive));
            // Without the IsDisposed check, the timer would be restarted on a form that has
            // already closed.
            if (!IsDisposed) m_KillFormTimer.Start();
        }
        private void button1_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void btnSettings_Click(object sender, EventArgs e)
        {
            new TerminalForm().ShowDialog();
        }
        private void pbDoor1_Click(object sender, EventArgs e)
        {
            // Manual door buttons pass a fixed door number, 1 here and 2 below, instead of the
            // card's door.
            Program.OpenDoor(m_config.DoorHold, 1, "Management Essentials");
        }
        private void pbDoor2_Click(object sender, EventArgs e)
        {
            Program.OpenDoor(m_config.DoorHold, 2, "Management Essentials");
        }
        private void MemberCard_FormClosed(object sender, FormClosedEventArgs e)
        {
            log.Debug("Member Card Close: " + Thread.CurrentThread.ManagedThreadId);
        }
    }
    public static class ControlHelpers
    {
        /// <summary>
        /// Off the owning thread, the action runs synchronously through Invoke; otherwise it runs
        /// inline. Any exception, including one thrown by the action, is swallowed.
        /// </summary>
        public static void InvokeIfRequired<T>(this T control, Action<T> action) where T : System.ComponentModel.ISynchronizeInvoke
        {
            try
            {
                if (control.InvokeRequired)
                {
                    control.Invoke(new Action(() => action(control)), null);
                }
                else
                {
                    action(control);
                }
            }
            catch { }
        }
    }

}
