using System;
using RALVORIA;
using RALVORIA.Logs;
using RALVORIA.Security;

namespace RALVORIA.Example
{
    // Sets up the log, logs a line and reads it back, encrypts and decrypts a string, and hashes it.
    class Program
    {
        static void Main(string[] args)
        {
            Logger.Setup("RALVORIA.Example");
            log4net.LogManager.GetLogger(typeof(Program)).Info("Hello from the example");
            foreach (var info in Logger.ReadLog())
                Console.WriteLine("log: {0} {1} {2} - {3}", info.TimeStamp, info.Level, info.Component, info.Message);
            Console.WriteLine("log file: " + Logger.LogFullName);

            var crypto = new Crypto();
            var secret = crypto.Encrypt("Member 1001", "Key12345", "Salt6789");
            Console.WriteLine("encrypted: " + secret);
            Console.WriteLine("decrypted: " + crypto.Decrypt(secret, "Key12345", "Salt6789"));

            Console.WriteLine("sha256(\"Member 1001\"): " + Utility.GetHashSha256("Member 1001"));
        }
    }
}
