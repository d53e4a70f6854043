// A stand-in for the ultrasonic flow meter, so that every job of the program can be run where no
// meter is attached. It plays the meter on a path, such as the far end of socat's virtual cable,
// and speaks the protocol as Mainform writes and reads it: it integrates its flow into the forward
// or reverse volume, reports every 1/frequency s in active mode, and answers each command from its
// own state.
// Usage: mono Meter.exe PATH [DEVICE_ID [FLOW_L_PER_H [TEMPERATURE_C]]]
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace UFC_GUI.Meter
{
    static class Program
    {
        // The config from its A0 tag to the time bytes, laid out as in the config frame: default
        // flag, Q3/Q2/Q1 errors low byte first, frequency, start flow in tenths as digits low byte
        // first (5.0), direction and time.
        static readonly byte[] DefaultConfig = { 0xA0, 0x00, 0xA1, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0xA2, 0x01, 0xA3, 0x50, 0x00, 0x00, 0xA4, 0x00, 0x00, 0x00 };
        static readonly byte[] Version = { 0x00, 0x00, 0x01, 0x00 };

        static readonly object state = new object();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static FileStream port;
        static ulong deviceID = 1;
        static double flow = 100;
        static double temperature = 20;
        static double forward, reverse, integratedHours;
        static bool passive;
        static byte[] config = (byte[])DefaultConfig.Clone();

        static void Main(string[] args)
        {
            port = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            if (args.Length > 1) deviceID = ulong.Parse(args[1]);
            if (args.Length > 2) flow = double.Parse(args[2], CultureInfo.InvariantCulture);
            if (args.Length > 3) temperature = double.Parse(args[3], CultureInfo.InvariantCulture);

            Thread reports = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(1000 / config[10]);
                    lock (state) if (!passive) Send(Report(0x96));
                }
            });
            reports.IsBackground = true;
            reports.Start();

            List<byte> received = new List<byte>();
            byte[] chunk = new byte[64];
            int count;
            while ((count = port.Read(chunk, 0, chunk.Length)) > 0)
            {
                received.AddRange(chunk.Take(count));
                while (received.Count > 0)
                {
                    // A command starts FE FE 11; bytes before that are dropped.
                    if (received[0] != 0xFE || (received.Count > 1 && received[1] != 0xFE) || (received.Count > 2 && received[2] != 0x11))
                    {
                        received.RemoveAt(0);
                        continue;
                    }
                    int length = received.Count > 3 && received[3] == 0x60 ? 25 : 7;
                    if (received.Count < length) break;
                    byte[] command = received.Take(length).ToArray();
                    received.RemoveRange(0, length);
                    lock (state) Answer(command);
                }
            }
        }

        /// <summary>
        /// Carries out FE FE 11 opcode data sum 16, or the 25-byte config frame; one with a wrong
        /// checksum is ignored.
        /// </summary>
        static void Answer(byte[] command)
        {
            int sumAt = command.Length - 2;
            if ((byte)command.Skip(3).Take(sumAt - 3).Sum(b => b) != command[sumAt] || command[sumAt + 1] != 0x16) return;

            byte data = command[4];
            switch (command[3])
            {
                case 0x5A:
                    Integrate();
                    forward = 0;
                    reverse = 0;
                    break;
                case 0x5B:
                    if (data == 0xCB) Send(Report(0x32));
                    if (data == 0x0F) Send(Report(0x64));
                    break;
                case 0x5C:
                    passive = data == 0x01;
                    break;
                case 0x5D:
                    passive = false;
                    break;
                case 0x5E:
                    Send(Finish(new List<byte> { 0xE5 }.Concat(Version)));
                    break;
                case 0x60:
                    Configure(command);
                    break;
            }
        }

        /// <summary>
        /// A0 01 first restores the default config. Then each field is stored, except an error
        /// value of 4096 and a frequency or start flow of 0, which leave it as it is. The answer is
        /// E5 and the config from A0 on, with its checksum and 16.
        /// </summary>
        static void Configure(byte[] command)
        {
            if (command[5] == 0x01) config = (byte[])DefaultConfig.Clone();
            for (int at = 7; at < 13; at += 2)
            {
                if (command[at] + (command[at + 1] << 8) != 4096) Array.Copy(command, at, config, at - 4, 2);
            }
            if (command[14] != 0) config[10] = command[14];
            if (command[16] + command[17] + command[18] != 0) Array.Copy(command, 16, config, 12, 3);
            Array.Copy(command, 20, config, 16, 3);
            Send(Finish(new List<byte> { 0xE5 }.Concat(config)));
        }

        /// <summary>
        /// Report 0x96 has the ID and the reverse volume, 0x32 the ID, 0x64 neither. Values are
        /// decimal digits, two to a byte, low byte first.
        /// </summary>
        static byte[] Report(byte type)
        {
            Integrate();
            List<byte> report = new List<byte> { 0x3C, type };
            if (type != 0x64)
            {
                Digits(report, deviceID, 5);
                report.Add(0x00);
            }
            report.Add(0x0A);
            Digits(report, forward * 1000, 6);
            if (type == 0x96)
            {
                report.Add(0x0E);
                Digits(report, reverse * 1000, 6);
            }
            report.Add(0x0B);
            Digits(report, Math.Abs(flow) * 100, 4);
            report.Add(flow < 0 ? (byte)0x80 : (byte)0x00);
            if (type != 0x64)
            {
                // Amplitude 9999: no reading.
                report.Add(0x0C);
                Digits(report, 9999, 2);
            }
            report.Add(0x0D);
            Digits(report, temperature * 100, 3);
            // Status word 0: no fault.
            report.Add(0x00);
            report.Add(0x00);
            return Finish(report);
        }

        static void Integrate()
        {
            double hours = clock.Elapsed.TotalHours;
            double litres = flow * (hours - integratedHours);
            integratedHours = hours;
            if (litres > 0) forward += litres;
            else reverse -= litres;
        }

        static void Digits(List<byte> frame, double value, int bytes)
        {
            ulong number = (ulong)Math.Round(value);
            for (int i = 0; i < bytes; i++)
            {
                frame.Add((byte)(number % 10 + number / 10 % 10 * 16));
                number /= 100;
            }
        }

        static byte[] Finish(IEnumerable<byte> frame)
        {
            List<byte> whole = frame.ToList();
            whole.Add((byte)whole.Sum(b => b));
            whole.Add(0x16);
            return whole.ToArray();
        }

        static void Send(byte[] frame)
        {
            port.Write(frame, 0, frame.Length);
            port.Flush();
        }
    }
}
