/*
 * Sends email over SMTP, either through a host the caller names or to a support address and server
 * read from the application's appSettings. Each SendMail overload builds a MailMessage, gets an
 * SmtpClient from one of the two BuildClient methods, sends it, and disposes the message in a
 * finally block so attachment files are released even when sending throws. The parameterless
 * BuildClient reads host, credentials, port and SSL flag from configuration and then calls the
 * parameterized one.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Configuration;
using RALVORIA.Security;

namespace RALVORIA.Email
{
    public class SMTPMail
    {
        #region Support Classes

        /// <summary>
        /// Serializable holder of server settings; the constructor presets Support to a fixed
        /// address.
        /// </summary>
        [Serializable]
        public class MailServerInfo
        {
            public string Host { get; set; } 
            public string UserId { get; set; } 
            public string Password { get; set; }
            public string LicenseKey { get; set; }
            public string Support { get; set; }
            public int Port { get; set; }
            public bool IsHtml { get; set; }
            public bool IsSSL { get; set; }

            public MailServerInfo() 
            {
                Support = "support@vendor.example";
            }
        } 

        #endregion

        /// <summary>
        /// A null or empty user means no explicit credentials and the client tries default
        /// credentials; otherwise the user and password are sent as a NetworkCredential.
        /// </summary>
        private static SmtpClient BuildClient(string host, int port, string user, string pwd, bool useSSL = false)
        {
            SmtpClient smtp = new SmtpClient();
            smtp.Host = host;
            smtp.Port = port;
            if (String.IsNullOrEmpty(user))
                try { smtp.UseDefaultCredentials = true; } catch (NotImplementedException) { } // Mono has no default credentials: send without
            else
            {
                smtp.UseDefaultCredentials = false;
                smtp.Credentials = new System.Net.NetworkCredential(user, pwd);
            }
            smtp.DeliveryMethod = SmtpDeliveryMethod.Network;
            smtp.EnableSsl = useSSL;

            return smtp;
        }

        private static SmtpClient BuildClient()
        {
            string user = string.Empty;
            string pwd = string.Empty;
            int port;
            bool useSSL;

            //smtp host is required, all else is optional
            var host = ConfigurationManager.AppSettings["SMTPHost"];
            // SMTPHost is the only required setting; every other value falls back to a default
            // below.
            if (String.IsNullOrEmpty(host)) throw new Exception("SMTP Setting Not Found!");
            if (ConfigurationManager.AppSettings["SMTPUserName"] != null) user = ConfigurationManager.AppSettings["SMTPUserName"].Trim();
            if (ConfigurationManager.AppSettings["SMTPUserPWD"] != null) pwd = ConfigurationManager.AppSettings["SMTPUserPWD"].Trim();
            // When SMTPSecure is present it replaces any SMTPUserPWD: it is decrypted with
            // Crypto.Decrypt using SMTPLicenseKey split on '-', the first part as key and the
            // second as IV, so SMTPLicenseKey must then exist and those two parts must each be 8
            // characters, or Decrypt throws.
            if (ConfigurationManager.AppSettings["SMTPSecure"] != null)
            {
                RALVORIA.Security.Crypto cr = new RALVORIA.Security.Crypto();
                var keys = ConfigurationManager.AppSettings["SMTPLicenseKey"].Split('-');
                pwd = cr.Decrypt(ConfigurationManager.AppSettings["SMTPSecure"].Trim(), keys[0], keys[1]);
            }
            // A missing or non-numeric SMTPPORT gives port 25.
            if (!int.TryParse(ConfigurationManager.AppSettings["SMTPPORT"], out port)) port = 25;
            useSSL = false;
            // TryParse leaves useSSL false when SMTPSSL is missing or is not a boolean string.
            bool.TryParse(ConfigurationManager.AppSettings["SMTPSSL"], out useSSL);

            return BuildClient(host, port, user, pwd, useSSL);
        }

        /// <summary>
        /// Sends one message to a single recipient through the server given in the arguments rather
        /// than configuration; a null or empty attachmentFile sends without an attachment.
        /// </summary>
        public static void SendMail(string to, string from, string subject, string body, string attachmentFile, string host, int port, string user, string pwd, bool useHtml, bool useSSL=false)
        {
            MailMessage mail = new MailMessage();
           
            mail.From = new MailAddress(from);
            mail.To.Add(new MailAddress(to));
            mail.Subject = subject;
            mail.Body = body;
            if (!String.IsNullOrEmpty(attachmentFile)) mail.Attachments.Add(new System.Net.Mail.Attachment(attachmentFile));
            mail.IsBodyHtml = useHtml;

            try
            {
                using (var client = BuildClient(host, port, user, pwd, useSSL))
                    client.Send(mail);
            }
            finally
            {
                mail.Dispose();
            }
        }

        /// <summary>
        /// Mails the given files to the SMTPSupport address from configuration; a null or empty
        /// array sends the message with no attachment.
        /// </summary>
        public static void SendMail(string[] attachmentFiles)
        {
            MailMessage mail = new MailMessage();

            mail.From = new MailAddress("NoReply@vendor.example");
            mail.To.Add(new MailAddress(ConfigurationManager.AppSettings["SMTPSupport"]));
            mail.Subject = "Support Log";
            mail.Body = "Log Is Attached";

            if (attachmentFiles != null && attachmentFiles.Length > 0)
            {
                foreach (string file in attachmentFiles) mail.Attachments.Add(new System.Net.Mail.Attachment(file));
            }

            try
            {
                using (var client = BuildClient())
                    client.Send(mail);
            }
            finally
            {
                mail.Dispose();
            }
        }

        /// <summary>
        /// Single-file form of the support-log mail; a null or empty path sends only the body text.
        /// </summary>
        public static void SendMail(string attachmentFile)
        {
            MailMessage mail = new MailMessage();

            mail.From = new MailAddress("NoReply@vendor.example");
            mail.To.Add(new MailAddress(ConfigurationManager.AppSettings["SMTPSupport"]));
            mail.Subject = "Support Log";
            mail.Body = "Log Is Attached";
            if (!String.IsNullOrEmpty(attachmentFile)) mail.Attachments.Add(new System.Net.Mail.Attachment(attachmentFile));
            try
            {
                using (var client = BuildClient())
                    client.Send(mail);
            }
            finally
            {
                mail.Dispose();
            }
        }
        /// <summary>
        /// Lets the caller set the sender and body, uses its own subject, and adds the attachment
        /// without the empty-path check the other overloads make.
        /// </summary>
        public static void SendMail(string from, string body, string attachmentFile)
        {
            MailMessage mail = new MailMessage();

            mail.From = new MailAddress(from);
            mail.To.Add(new MailAddress(ConfigurationManager.AppSettings["SMTPSupport"]));
            mail.Subject = "Smart Farm Support Log";
            mail.Body = body;
            mail.Attachments.Add(new System.Net.Mail.Attachment(attachmentFile));

            try
            {
                using (var client = BuildClient())
                    client.Send(mail);
            }
            finally
            {
                mail.Dispose();
            }
        }
    }
}
