// Stand-in for the decoder device (the real one cannot be had here), written from the client's
// calls: the console program, which reads the options into a DecoderDevice and runs it until Ctrl+C.
namespace Decoder
{
    using System;
    using System.Net;
    using System.Threading;

    public static class Program
    {
        public static int Main(string[] args)
        {
            DecoderDevice device = new DecoderDevice();
            try
            {
                for (int i = 0; i < args.Length; i += 2)
                {
                    string value = i + 1 < args.Length ? args[i + 1] : null;
                    if (value == null)
                        throw new ArgumentException("no value for " + args[i]);
                    switch (args[i])
                    {
                        case "--address": device.Address = IPAddress.Parse(value); break;
                        case "--host-name": device.HostName = value; break;
                        case "--mac": device.Mac = value; break;
                        case "--username": device.Username = value; break;
                        case "--password": device.Password = value; break;
                        case "--hdd": device.Hdd = bool.Parse(value); break;
                        case "--model": device.Model = value; break;
                        case "--data": device.DataDirectory = value; break;
                        default: throw new ArgumentException("unknown option " + args[i]);
                    }
                }
                device.Start();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message + "\nusage: Decoder.exe [--address 127.0.0.1] [--host-name NAME]"
                    + " [--mac HEX12] [--username admin] [--password \"\"] [--hdd true|false] [--model NAME] [--data DIR]");
                return 2;
            }
            Console.WriteLine("{0} \"{1}\" (MAC {2}, HDD {3}) on {4}: HTTP 80, SSDP 1900, files in {5}. Ctrl+C stops it.",
                device.Model, device.HostName, device.Mac, device.Hdd, device.Address, device.DataDirectory);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            device.Stop();
            Console.WriteLine("stopped");
            return 0;
        }
    }
}
