// Stand-in for the membership server that CheckIn asks for each card (Settings.MemberLookupUrl,
// default http://localhost:8085/member?card={0}&door={1}). It answers from a members data file
// (stubs/members.xml) with a <Member> document and keeps each card's last check-in while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace MemberServer
{
    class Program
    {
        static XElement members;
        static string dataFolder;
        static readonly Dictionary<string, DateTime> lastCheckIn = new Dictionary<string, DateTime>();

        // MemberServer.exe [members.xml] [http prefix]
        static void Main(string[] args)
        {
            var dataFile = Path.GetFullPath(args.Length > 0 ? args[0] : "members.xml");
            var prefix = args.Length > 1 ? args[1] : "http://localhost:8085/";
            members = XElement.Load(dataFile);
            dataFolder = Path.GetDirectoryName(dataFile);

            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Membership server stand-in on {0}, members from {1}", prefix, dataFile);
            while (true)
            {
                var context = listener.GetContext();
                var answer = Lookup(context.Request.QueryString["card"] ?? string.Empty, context.Request.QueryString["door"] ?? "1");
                Console.WriteLine("{0} {1}\n{2}", context.Request.HttpMethod, context.Request.Url, answer);
                var bytes = Encoding.UTF8.GetBytes(answer.ToString());
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        static XElement Lookup(string card, string door)
        {
            var site = new XElement("Site", (string)members.Attribute("Site"));
            var member = members.Elements("Member").FirstOrDefault(m => (string)m.Attribute("Card") == card);
            if (member == null)
                return new XElement("Member", site, new XElement("Message", string.Format("Card {0} is not on file, please see the front desk", card)));

            var name = (string)member.Attribute("Name");
            var expires = DateTime.Parse((string)member.Attribute("Expires"));
            var active = expires >= DateTime.Today;
            DateTime last;
            var answer = new XElement("Member",
                new XElement("MemberNo", (string)member.Attribute("MemberNo")),
                new XElement("MemberName", name),
                new XElement("MemberShipType", (string)member.Attribute("Type")),
                new XElement("Status", active ? "Active" : "Expired"),
                new XElement("StatusColor", active ? "LimeGreen" : "Red"),
                active ? null : new XElement("StatusSound", "media/error.mp3"),
                new XElement("LastCheckIn", lastCheckIn.TryGetValue(card, out last) ? last.ToString("g") : "Never"),
                new XElement("Message", active ? string.Format("Welcome, {0}!", name) : string.Format("Membership expired on {0:d}, please see the front desk", expires)),
                member.Attribute("Photo") == null ? null : new XElement("MemberImage", Path.Combine(dataFolder, (string)member.Attribute("Photo"))),
                member.Attribute("Url") == null ? null : new XElement("MemberURL", (string)member.Attribute("Url")),
                new XElement("Denied", active ? "no" : "yes"),
                new XElement("DoorOpen", string.Format("{0} at door {1}", name, door)),
                site,
                member.Elements("Ledger").Select(l => new XElement("Ledger", l.Value)));
            if (active) lastCheckIn[card] = DateTime.Now;
            return answer;
        }
    }
}
