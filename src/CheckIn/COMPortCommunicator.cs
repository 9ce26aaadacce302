/*
 * Wraps one SerialPort so the rest of the program can open, close, read and write it, and passes
 * the port's data-received and pin-changed events on to its own subscribers. The constructor hooks
 * both port events. Each event is packed with its sender into a ComEvents object and handed to a
 * newly started thread, which invokes OnDataReceived or OnPinChanged. While the port is closed,
 * writes do nothing, byte and char reads return -1, and line or existing-data reads throw. Two
 * helpers convert between space-separated hex text and byte arrays.
 */
using System;
using System.Text;
using System.IO.Ports;
using System.Threading;

namespace CheckIn
{
    class COMPortCommunicator
    {
        public SerialPort COMPort { get { return comport; } }
        public CheckIn.Properties.Settings COMSettings { get { return CheckIn.Properties.Settings.Default; } }

        public bool IsComPortOpen { get { return comport.IsOpen; } }
        public string[] PortNames { get { return SerialPort.GetPortNames(); } }
        public int BytesToRead { get { return comport.BytesToRead; } }
        public int BytesToWrite { get { return comport.BytesToWrite; } }
        public int ReadTimeOut { get { return comport.ReadTimeout; } set { comport.ReadTimeout = value; } }
        public int WriteTimeOut { get { return comport.WriteTimeout; } set { comport.WriteTimeout = value; } }

        /// <summary>
        /// This is the single port that every member uses. Name, baud rate and the other settings
        /// are not set here, so callers set them through COMPort before calling OpenComPort.
        /// </summary>
        private SerialPort comport = new SerialPort();

        public event SerialDataReceivedEventHandler OnDataReceived = null;
        public event SerialPinChangedEventHandler OnPinChanged = null;
        public int Door { get; set; }

        /// <summary>
        /// Carries one event to the thread that raises it again. Only the field for that kind of
        /// event is set, and the other stays null.
        /// </summary>
        private class ComEvents
        {
            public object Sender;
            public SerialPinChangedEventArgs pinEvents;
            public SerialDataReceivedEventArgs dataEvents;

        }

        public COMPortCommunicator()
        {
            comport.DataReceived += new SerialDataReceivedEventHandler(comport_DataReceived);
            comport.PinChanged += new SerialPinChangedEventHandler(comport_PinChanged);
        }

        ~COMPortCommunicator()
        {
            comport.DataReceived -= new SerialDataReceivedEventHandler(comport_DataReceived);
            comport.PinChanged -= new SerialPinChangedEventHandler(comport_PinChanged);
        }

        void comport_PinChanged(object sender, SerialPinChangedEventArgs e)
        {
            ComEvents comPinChangeEvents = new ComEvents();

            comPinChangeEvents.dataEvents = null;
            comPinChangeEvents.Sender = sender;
            comPinChangeEvents.pinEvents = e;

            // Each pin change starts its own thread, so subscribers run concurrently, and two
            // quick changes can reach OnPinChanged in either order.
            Thread Pinchangedthread = new Thread(new ParameterizedThreadStart(invokePinChangedEvent));
            Pinchangedthread.Start(comPinChangeEvents);
        }

        // Set ComPort hand shake method
        public static System.IO.Ports.Handshake SetPortHandshake(Handshake defaultPortHandshake)
        {
            // Because this starts empty, the result is always the given handshake, turned into its
            // name and parsed back by Enum.Parse.
            var rawHandShake = "";
            if (rawHandShake == "")
            {
                rawHandShake = defaultPortHandshake.ToString();
            }
            return (Handshake)Enum.Parse(typeof(Handshake), rawHandShake);
        }

        private void invokePinChangedEvent(object cv)
        {
            // Copying the delegate first means a subscriber removed between the null check and the
            // call cannot cause a null invocation.
            var handler = OnPinChanged;
            if (handler != null)
            {
                handler.Invoke((cv as ComEvents).Sender, (cv as ComEvents).pinEvents);
            }
        }

        private void invokeDataReceivedEvent(object cv)
        {
            var handler = OnDataReceived;
            if (handler != null)
            {
                handler.Invoke((cv as ComEvents).Sender, (cv as ComEvents).dataEvents);
            }
        }

        void comport_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            ComEvents comDataEvents = new ComEvents();

            comDataEvents.dataEvents = e;
            comDataEvents.Sender = sender;
            comDataEvents.pinEvents = null;

            // This uses the same one-thread-per-event scheme as pin changes. Handlers must read
            // the data from the port themselves, because the event arguments carry only the event
            // type.
            Thread datathread = new Thread(new ParameterizedThreadStart(invokeDataReceivedEvent));
            datathread.Start(comDataEvents);
        }

        public void CloseComPort()
        {
            if (comport.IsOpen)
                comport.Close();
        }

        /// <summary>
        /// An already-open port is left as it is. Any failure from SerialPort.Open passes up to the
        /// caller.
        /// </summary>
        public void OpenComPort()
        {
            if (!comport.IsOpen)
            {
                comport.Open();
                SetPortHandshake(comport.Handshake);
            }
        }

        public void Write(string buffer)
        {
            if (comport.IsOpen)
                comport.Write(buffer);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (comport.IsOpen)
                comport.Write(buffer, offset, count);
        }

        public void WriteLine(string buffer)
        {
            if (comport.IsOpen)
                comport.WriteLine(buffer);
        }

        /// <summary>
        /// -1 stands for a closed port, which keeps it apart from the count SerialPort.Read returns
        /// when the port is open.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            if (comport.IsOpen)
                return comport.Read(buffer, offset, count);
            else
                return -1;
        }

        public int Read(char[] buffer, int offset, int count)
        {
            if (comport.IsOpen)
                return comport.Read(buffer, offset, count);
            else
                return -1;
        }

        /// <summary>
        /// Unlike Read, which returns -1, this read throws when the port is closed.
        /// </summary>
        public string ReadLine()
        {
            if (comport.IsOpen)
                return comport.ReadLine();
            else
                throw new Exception("Com port is in Closed state");
        }

        public string ReadExisting()
        {
            if (comport.IsOpen)
                return comport.ReadExisting();
            else
                throw new Exception("Com port is in closed state");
        }

        public byte[] HexStringToByteArray(string s)
        {
            // Spaces are removed first, then each pair of hex digits becomes one byte, so "0A 1B"
            // gives {0x0A, 0x1B}. A non-hex character makes Convert.ToByte throw.
            s = s.Replace(" ", "");

            byte[] buffer = null;

            if (s.Length % 2 == 0)
            {
                //Even String Length
                buffer = new byte[s.Length / 2];

                for (int i = 0; i < (s.Length); i += 2)
                    buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            }
            else
            {
                //Odd String Length
                buffer = new byte[(s.Length / 2) + 1];

                // A lone last digit becomes its own byte. For "ABC", the buffer has length 2; at
                // i=0, "AB" gives 0xAB, and at i=2, which equals s.Length-1, "C" gives 0x0C.
                for (int i = 0; i < (s.Length + 1); i += 2)
                {
                    if (i == s.Length - 1)
                        buffer[i / 2] = Convert.ToByte(s.Substring(i, 1), 16);
                    else
                        buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
                }
            }

            return buffer;
        }

        public string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);

            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));

            return sb.ToString().ToUpper();
        }
    }
}
