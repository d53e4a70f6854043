// A stand-in for System.IO.Ports.SerialPort, compiled into the program only off Windows. Mono's own
// class cannot set ReceivedBytesThreshold, cannot open a pseudo-terminal and never raises
// DataReceived on Unix. This one opens PortName as a path (such as one end of socat's virtual
// cable), takes the line settings as given, and raises DataReceived from a thread of its own.
// It holds only the members that Mainform calls.
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.IO.Ports
{
    public class SerialPort
    {
        const int FIONREAD = 0x541B;

        [DllImport("libc")]
        static extern int ioctl(int fd, IntPtr request, out int count);

        FileStream stream;

        public SerialPort(IContainer container)
        {
        }

        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }
        public string PortName { get; set; }
        public int ReceivedBytesThreshold { get; set; }

        public event SerialDataReceivedEventHandler DataReceived;

        public bool IsOpen
        {
            get { return stream != null; }
        }

        public int BytesToRead
        {
            get
            {
                int count;
                ioctl(stream.SafeFileHandle.DangerousGetHandle().ToInt32(), (IntPtr)FIONREAD, out count);
                return count;
            }
        }

        public static string[] GetPortNames()
        {
            string[] names = Directory.GetFileSystemEntries(".", "COM*");
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = Path.GetFileName(names[i]);
            }
            return names;
        }

        public void Open()
        {
            FileStream opened = new FileStream(PortName, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            stream = opened;
            Thread watcher = new Thread(() =>
            {
                // Polls every 10 ms until this stream is closed. The event arguments are left null,
                // as their constructor is not public.
                while (stream == opened)
                {
                    try
                    {
                        if (BytesToRead >= ReceivedBytesThreshold && DataReceived != null)
                        {
                            DataReceived(this, null);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(10);
                }
            });
            watcher.IsBackground = true;
            watcher.Start();
        }

        public void Close()
        {
            FileStream closing = stream;
            stream = null;
            closing.Close();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return stream.Read(buffer, offset, count);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            stream.Write(buffer, offset, count);
            stream.Flush();
        }
    }
}
