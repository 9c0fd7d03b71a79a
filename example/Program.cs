/*
 * Runs the landing analysis outside the host. It starts the plug-in on a broker the way the host
 * would, loads the runway data from the first argument's directory, and reads the second
 * argument's CSV into a queue of samples in file order. The analysis gets that queue and the
 * airports, and its result drives both the printed touchdown details and the JSON rating. No
 * broker event is raised here, so the plug-in's traffic list stays empty and takes no part in the
 * analysis.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;
using Vatsim.Vpilot.Plugins;
using VpDataProxy;

namespace Example
{
    /// <summary>
    /// Example.exe DATA_DIR SAMPLES_CSV: starts the plug-in as vPilot does, then analyses and
    /// rates the landing in SAMPLES_CSV (latitude,longitude,heading,ongnd,vspeed a line).
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            var broker = new Broker();
            var plugin = new VpDataProxyPlugin();
            plugin.Initialize(broker);
            Console.WriteLine("Plug-in: " + plugin.Name);

            var airports = LandingAnalyzer.ReadRwyJson(args[0]);
            var samples = new Queue<PlaneStatus>();
            // Each line needs at least five comma-separated fields; a shorter or blank line
            // throws, which ends the run before anything is analysed.
            foreach (var line in File.ReadAllLines(args[1]))
            {
                var f = line.Split(',');
                samples.Enqueue(new PlaneStatus
                {
                    latitude = double.Parse(f[0]),
                    longitude = double.Parse(f[1]),
                    heading = double.Parse(f[2]),
                    ongnd = bool.Parse(f[3]),
                    vspeed = double.Parse(f[4]),
                });
            }

            var status = LandingAnalyzer.AnalysisFlightData(samples, airports);
            if (status == null)
            {
                Console.WriteLine("No runway at the touchdown");
                return;
            }
            Console.WriteLine("Airport: {0}, runway: {1}", status.Icao, status.Rwy.Designator);
            // A bounce yields one entry per touchdown, in the order they happened.
            foreach (var td in status.Touchdowns)
            {
                Console.WriteLine("Touchdown: dist_from_thd {0:F1} m, x_offset {1:F1} m, vertical_speed {2} fpm",
                    td.dist_from_thd, td.x_offset, td.vertical_speed);
            }
            if (status.ThdStatus != null)
            {
                Console.WriteLine("Over the threshold: {0}, {1}, heading {2}, vertical_speed {3} fpm",
                    status.ThdStatus.latitude, status.ThdStatus.longitude, status.ThdStatus.heading, status.ThdStatus.vspeed);
            }

            var json = new MemoryStream();
            new DataContractJsonSerializer(typeof(LandingEval)).WriteObject(json, LandingAnalyzer.EvaluateTouchDown(status));
            Console.WriteLine(Encoding.UTF8.GetString(json.ToArray()));
        }
    }
}
