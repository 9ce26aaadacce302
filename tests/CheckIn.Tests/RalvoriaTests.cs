/*
 * Checks the RALVORIA library as CheckIn uses it: the log buffer and file, mail sent to an in-test
 * SMTP listener, string encryption, hashing, dynamic invocation, local data folders and license
 * lookup. The assembly attribute turns off parallel runs for every test class, since they share
 * the static log, Settings.Default, the main window and fixed files in the temp folder.
 * MemberCardTests calls SetupLog too, so both classes log through one setup.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using RALVORIA;
using RALVORIA.COMM.Security;
using RALVORIA.Email;
using RALVORIA.Logs;
using RALVORIA.Security;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CheckIn.Tests
{
    public class RalvoriaTests
    {
        /// <summary>
        /// Static so the log is set up only once however many test classes call SetupLog.
        /// </summary>
        static bool logReady;
        static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(RalvoriaTests));

        // The log is set up once a test run, as the program sets it up once a start.
        internal static void SetupLog()
        {
            if (!logReady) Logger.Setup("CheckIn.Tests");
            logReady = true;
            // Reading discards events already buffered, so the caller's next ReadLog sees only its
            // own.
            Logger.ReadLog();
        }

        [Fact]
        public void LogKeepsEventsFromTheDebugLevelUpAndWritesTheFile()
        {
            SetupLog();
            log.Info("info line");
            log.Debug("debug line");   // DebugLevel Info in App.config leaves this out

            var events = Logger.ReadLog();
            Assert.Equal(new[] { "info line" }, events.Select(e => e.Message));
            Assert.Equal("INFO", events[0].Level);
            Assert.Equal(typeof(RalvoriaTests).FullName, events[0].Component);
            // A second read is empty: ReadLog consumes what it returns.
            Assert.Empty(Logger.ReadLog());

            Assert.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Logger.LogFullName);
            var text = Logger.ReadAllText();
            // The file line has the level, two spaces, the logger's full name, a dash and the
            // message.
            Assert.Contains("INFO  CheckIn.Tests.RalvoriaTests - info line", text);
            Assert.DoesNotContain("debug line", text);
        }

        [Fact]
        public void MailWithAnExplicitServerCarriesSubjectBodyAndAttachment()
        {
            var attachment = Path.Combine(Path.GetTempPath(), "checkin-report.txt");
            File.WriteAllText(attachment, "report");
            var peer = new SmtpPeer();

            // Arguments here are recipient, sender, subject, body, attachment path, server, port,
            // an empty user and password, then false.
            SMTPMail.SendMail("to@test.example", "from@test.example", "Daily report", "See attached", attachment, "127.0.0.1", peer.Port, "", "", false);

            var mail = peer.Received();
            Assert.Contains("RCPT TO:<to@test.example>", mail);
            Assert.Contains("Subject: Daily report", mail);
            Assert.Contains("See attached", mail);
            Assert.Contains("checkin-report.txt", mail);
            // The attachment is sent base64-encoded, so the encoded bytes of "report" are searched
            // for.
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("report")), mail);
            // Nothing listens on port 9, so sending fails with an SmtpException that reaches the
            // caller.
            Assert.Throws<System.Net.Mail.SmtpException>(() => SMTPMail.SendMail("to@test.example", "from@test.example", "Daily report", "See attached", attachment, "127.0.0.1", 9, "", "", false));
        }

        [Fact]
        public void SupportMailTakesServerAndDecryptedPasswordFromSettingsOnDefaultPort()
        {
            var logCopy = Path.Combine(Path.GetTempPath(), "support.log");
            File.WriteAllText(logCopy, "log text");
            // The listener takes port 25, where the one-argument overload sends when no port is
            // configured.
            var peer = new SmtpPeer(25);   // App.config has no SMTPPORT

            SMTPMail.SendMail(logCopy);

            var mail = peer.Received();
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("checkin")), mail);
            // User and password are sent base64-encoded during SMTP authentication, so their
            // encoded forms are searched for.
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("s3cret")), mail);
            Assert.Contains("RCPT TO:<support@test.example>", mail);
            Assert.Contains("Subject: Support Log", mail);
            Assert.Contains("support.log", mail);
        }

        [Fact]
        public void CryptoRoundTripsAndRefusesKeysNotEightLong()
        {
            var crypto = new Crypto();
            // Key and salt are eight characters each.
            var secret = crypto.Encrypt("Member 1001", "Key12345", "Salt6789");
            Assert.NotEqual("Member 1001", secret);
            Assert.Equal("Member 1001", crypto.Decrypt(secret, "Key12345", "Salt6789"));
            // Non-ASCII text survives the round trip.
            Assert.Equal("Zoë Müller", crypto.Decrypt(crypto.Encrypt("Zoë Müller", "Key12345", "Salt6789"), "Key12345", "Salt6789"));
            Assert.Throws<ArgumentException>(() => crypto.Encrypt("x", "Key1234", "Salt6789"));
            // A seven-character key and a ten-character salt are both refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => crypto.Decrypt(secret, "Key12345", "Salt678901"));
        }

        /// <summary>
        /// A target for DynamicInvoker: Tick counts its calls.
        /// </summary>
        public class Counter
        {
            public int Calls;
            public void Tick() { Calls++; }
        }

        [Fact]
        public void UtilityHashesTitlesAndInvokesDynamically()
        {
            // The lowercase hex SHA-256 digest of "abc".
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", Utility.GetHashSha256("abc"));
            Assert.Equal("RALVORIA", Utility.AssemblyTitle);

            // With no instance given, DynamicInvoker creates one, calls Tick on it and returns it.
            var counter = (Counter)Utility.DynamicInvoker(typeof(Counter).Assembly.Location, typeof(Counter).FullName, "Tick", null);
            Assert.Equal(1, counter.Calls);
            // With an instance given, the same object comes back and is called again.
            Assert.Same(counter, Utility.DynamicInvoker(typeof(Counter).Assembly.Location, typeof(Counter).FullName, "Tick", counter));
            Assert.Equal(2, counter.Calls);
            // Assert.Throws needs exactly Exception, so an unknown method name raises the base
            // type, not a subclass.
            Assert.Throws<Exception>(() => Utility.DynamicInvoker(typeof(Counter).Assembly.Location, typeof(Counter).FullName, "Tock", counter));
        }

        [Fact]
        public void LocalStorageMakesFoldersAndCopiesTheDataFileOnce()
        {
            var data = LocalStorage.GetDataDirectory("CheckIn.Tests");
            Assert.True(Directory.Exists(data));
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CheckIn.Tests", "Data"), data);

            // A new name each run, so earlier runs' files cannot interfere.
            var source = Path.Combine(Path.GetTempPath(), "members-" + Guid.NewGuid() + ".dat");
            File.WriteAllText(source, "first");
            var copy = LocalStorage.InsureDataFilePath("CheckIn.Tests", source);
            File.WriteAllText(source, "second");
            // Rewriting the source and asking again returns the same path with the first content,
            // so the copy is made only once.
            Assert.Equal(copy, LocalStorage.InsureDataFilePath("CheckIn.Tests", source));
            Assert.Equal("first", File.ReadAllText(copy));
            // Removed so it does not linger after the test.
            File.Delete(copy);
        }

        [Fact]
        public void LicenseGivesTheAppEntryOnlyToItsKey()
        {
            Guid keyed = Guid.NewGuid(), open = Guid.NewGuid();
            var file = Path.Combine(Path.GetTempPath(), "licenses.txt");
            // Fields are separated by |: name, id, status and, for the keyed app, its key.
            File.WriteAllLines(file, new[] { "Keyed|" + keyed + "|Active|ABC-123", "Open|" + open + "|Active" });
            var uri = new Uri(file);

            Assert.Null(License.Get(uri, keyed, "wrong"));
            // A keyed entry is refused with a wrong key and with none.
            Assert.Null(License.Get(uri, keyed, null));
            Assert.Equal("Keyed", License.Get(uri, keyed, "ABC-123").AppName);
            // An entry without a key is returned for a null key, and HasKey reports false.
            var info = License.Get(uri, open, null);
            Assert.Equal("Open", info.AppName);
            Assert.False(info.HasKey);
            // An unknown id gives null whatever the key.
            Assert.Null(License.Get(uri, Guid.NewGuid(), "ABC-123"));
        }
    }
}
