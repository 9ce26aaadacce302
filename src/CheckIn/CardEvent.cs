namespace CheckIn
{
    /// <summary>
    /// One card read at a door: the line the door's reader sent, or the number staff typed in.
    /// A read with no card number in it is a card error.
    /// </summary>
    public class CardEvent
    {
        public string ID { get; private set; }
        public int Door { get; private set; }
        public bool ManualLookup { get; private set; }
        public bool HasErrors { get; private set; }
        public string ErrorMessage { get; private set; }

        public CardEvent(string read, int door, bool manualLookup = false)
        {
            ID = (read ?? string.Empty).Trim();
            Door = door;
            ManualLookup = manualLookup;
            HasErrors = ID.Length == 0;
            if (HasErrors) ErrorMessage = "Card read error: no card number, please swipe again";
        }
    }
}
