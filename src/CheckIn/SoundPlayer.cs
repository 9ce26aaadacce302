/*
 * Drives MCI with string commands under one fixed alias: it closes whatever that alias last held,
 * opens the file as mpegvideo and plays it without waiting. Because the alias is shared, a new
 * sound cuts off one still playing.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace CheckIn
{
    /// <summary>
    /// Plays an mp3 through the Windows multimedia library (MCI) and returns at once. Never throws:
    /// a failure is logged as a warning.
    /// </summary>
    public static class SoundPlayer
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        const string Alias = "CheckInSound";

        [DllImport("winmm.dll")]
        static extern int mciSendString(string command, StringBuilder returnValue, int returnLength, IntPtr hwndCallback);

        public static void Play(string file)
        {
            try
            {
                log.Info("Play sound: " + file);
                // Frees the alias so the open below does not fail; on the first call there is
                // nothing to close and that error is ignored.
                mciSendString("close " + Alias, null, 0, IntPtr.Zero);
                int error = mciSendString(string.Format("open \"{0}\" type mpegvideo alias {1}", Path.GetFullPath(file), Alias), null, 0, IntPtr.Zero);
                if (error == 0) error = mciSendString("play " + Alias, null, 0, IntPtr.Zero);
                if (error != 0) log.Warn(string.Format("Sound Player: MCI error {0} for {1}", error, file));
            }
            catch (Exception ex)
            {
                log.Warn("Sound Player", ex);
            }
        }
    }
}
