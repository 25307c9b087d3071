/*
 * Test base that points XDG_CONFIG_HOME at a fresh folder under the temp path, starts
 * DecoderDevice instances on loopback addresses when asked, and removes both in Dispose. xUnit
 * builds a new instance for each test and disposes it afterwards, so every test starts with an
 * empty configuration. Parallel runs are turned off for the assembly because the environment
 * variable is process-wide and several tests reuse the same loopback address.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using Decoder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LivetDecoderApp.Tests
{
    /// <summary>
    /// Gives each test its own empty application data folder (Mono reads it from XDG_CONFIG_HOME),
    /// and stops the decoder stand-ins that it started.
    /// </summary>
    public abstract class AppDataScope : IDisposable
    {
        /// <summary>
        /// A new GUID in "N" form (32 hex digits, no dashes) keeps each instance's folder distinct;
        /// the folder itself is not created here.
        /// </summary>
        protected readonly string AppData = Path.Combine(Path.GetTempPath(), "LivetDecoderApp.Tests", Guid.NewGuid().ToString("N"));
        private readonly List<DecoderDevice> _Decoders = new List<DecoderDevice>();

        protected AppDataScope()
        {
            // Set in the constructor, so it is in place before any test body builds an XmlConf.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        }

        protected DecoderDevice StartDecoder(string address, string password = "", bool hdd = true, string model = null)
        {
            var decoder = new DecoderDevice(IPAddress.Parse(address));
            decoder.Password = password;
            decoder.Hdd = hdd;
            // A null model keeps whatever default the device already has.
            decoder.Model = model ?? decoder.Model;
            // Device files sit inside the scope folder, so Dispose deletes them with it.
            decoder.DataDirectory = Path.Combine(AppData, "decoder-" + address);
            decoder.Log = null;
            decoder.Start();
            // Recorded so that Dispose stops it even when the test fails.
            _Decoders.Add(decoder);
            return decoder;
        }

        protected static void WaitFor(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 50 ms and fails the test once 15 seconds pass with the condition
                // still false.
                Assert.True(clock.Elapsed < TimeSpan.FromSeconds(15), "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            foreach (var decoder in _Decoders)
                decoder.Stop();
            // Checked first because the folder exists only if something wrote to it.
            if (Directory.Exists(AppData))
                Directory.Delete(AppData, true);
        }
    }
}
