/*
 * Fetches a member document for one card over HTTP, or any scheme WebClient reads such as the file
 * URLs the tests use, and copies its elements into read-only properties. A card error skips the
 * request. Any failure in the request or the parsing is logged and caught, so the lookup itself
 * never throws out of the constructor; it leaves IsValid false and the member properties unset.
 * Callers therefore check CardData.HasErrors and IsValid before reading the rest.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

namespace CheckIn
{
    /// <summary>
    /// A card looked up at the membership server (Settings.MemberLookupUrl, {0} the card, {1} the door).
    /// The server answers a &lt;Member&gt; document whose elements carry the properties of the same
    /// names; an absent element leaves its property null.
    /// </summary>
    public class MemberInfo
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Kept for every outcome, so a caller can still show the card number or its error when the
        /// lookup failed.
        /// </summary>
        public CardEvent CardData { get; private set; }
        /// <summary>True when the server answered with a member document.</summary>
        public bool IsValid { get; private set; }
        public string MemberNo { get; private set; }
        public string MemberName { get; private set; }
        public string MemberShipType { get; private set; }
        public string Status { get; private set; }
        public Color StatusColor { get; private set; }
        public string StatusSound { get; private set; }
        public string LastCheckIn { get; private set; }
        public string Message { get; private set; }
        public string MemberImage { get; private set; }
        public string MemberURL { get; private set; }
        public string Denied { get; private set; }
        public string DoorOpen { get; private set; }
        public string Site { get; private set; }
        public string[] Ledger { get; private set; }

        public MemberInfo(CardEvent card)
        {
            CardData = card;
            // A card with no number is never sent to the server; IsValid stays false and nothing
            // is logged.
            if (card.HasErrors) return;
            try
            {
                // The card is escaped before it fills {0}; with the default URL, card "A 1" at
                // door 2 gives ...card=A%201&door=2.
                var url = string.Format(Properties.Settings.Default.MemberLookupUrl, Uri.EscapeDataString(card.ID), card.Door);
                XElement member;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                    member = XElement.Parse(client.DownloadString(url));
                // A well-formed reply with another root becomes an exception here, so it is logged
                // and handled like an unreachable server.
                if (member.Name != "Member") throw new FormatException("Not a member document: " + member.Name);

                // The string cast gives null for an absent element and an empty string for an
                // empty one.
                MemberNo = (string)member.Element("MemberNo");
                MemberName = (string)member.Element("MemberName");
                MemberShipType = (string)member.Element("MemberShipType");
                Status = (string)member.Element("Status");
                // An absent colour becomes an empty name, which Color.FromName turns into an
                // unknown colour with all channels zero, so the result is black at half alpha.
                StatusColor = SemiTransparentColor((string)member.Element("StatusColor") ?? string.Empty);
                StatusSound = (string)member.Element("StatusSound");
                LastCheckIn = (string)member.Element("LastCheckIn");
                Message = (string)member.Element("Message");
                MemberImage = (string)member.Element("MemberImage");
                MemberURL = (string)member.Element("MemberURL");
                Denied = (string)member.Element("Denied");
                DoorOpen = (string)member.Element("DoorOpen");
                Site = (string)member.Element("Site");
                // Every Ledger element in document order; none gives an empty array, while a
                // skipped or failed lookup leaves Ledger null.
                Ledger = member.Elements("Ledger").Select(l => l.Value).ToArray();
                // Set last, so it is true only when every step above succeeded.
                IsValid = true;
            }
            catch (Exception ex)
            {
                log.Error("Member lookup failed for card " + card.ID, ex);
            }
        }

        /// <summary>The named colour with about half alpha.</summary>
        public Color SemiTransparentColor(string name)
        {
            // Alpha 128 of 255; "LimeGreen" gives LimeGreen at alpha 128, the value the tests
            // compare against.
            return Color.FromArgb(128, Color.FromName(name));
        }
    }
}
